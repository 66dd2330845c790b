// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Palletize
{
	public class CombinePallet : System.Windows.Forms.Form
	{
		public CombinePallet() { }
	}
}
