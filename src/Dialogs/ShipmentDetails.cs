// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Dialogs
{
	public class ShipmentDetails : System.Windows.Forms.Form
	{
		public ShipmentDetails(Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment) { }
	}
}
