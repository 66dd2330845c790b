// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Consol
{
	public class OnDemandScanning : System.Windows.Forms.Form
	{
		public OnDemandScanning() { }
	}
}
