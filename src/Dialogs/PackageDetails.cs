// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Dialogs
{
	public class PackageDetails : System.Windows.Forms.Form
	{
		public PackageDetails(Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite package, bool receipt) { }
	}
}
