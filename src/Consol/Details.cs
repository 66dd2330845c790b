// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Consol
{
	public class Details : System.Windows.Forms.Form
	{
		public Details() { }
	}
}
