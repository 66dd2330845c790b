// PLACEHOLDER: replaced by the real screen.
namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
	public class UploadStatus : System.Windows.Forms.Form
	{
		public UploadStatus() { }
	}
}
