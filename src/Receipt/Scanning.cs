// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
	public class Scanning : System.Windows.Forms.Form
	{
		public Scanning() { }
	}
}
