// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Palletize
{
	public class BuildPallet : System.Windows.Forms.Form
	{
		public BuildPallet() { }
	}
}
