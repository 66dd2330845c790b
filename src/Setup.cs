// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock
{
	public class Setup : System.Windows.Forms.Form
	{
		public Setup() { }
	}
}
