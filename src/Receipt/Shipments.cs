// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
	public class Shipments : System.Windows.Forms.Form
	{
		public Shipments() { }
	}
}
