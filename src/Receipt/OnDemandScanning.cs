// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
	public class OnDemandScanning : System.Windows.Forms.Form
	{
		public OnDemandScanning() { }
	}
}
