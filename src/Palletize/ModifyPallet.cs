// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Palletize
{
	public class ModifyPallet : System.Windows.Forms.Form
	{
		public ModifyPallet() { }
	}
}
