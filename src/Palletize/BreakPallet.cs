// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Palletize
{
	public class BreakPallet : System.Windows.Forms.Form
	{
		public BreakPallet() { }
	}
}
