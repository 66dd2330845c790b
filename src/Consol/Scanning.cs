// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Consol
{
	public class Scanning : System.Windows.Forms.Form
	{
		public Scanning() { }
	}
}
