namespace Elsazo.CF.MatrixMobileXDock.Consol {
	/// <summary>
	/// Consol scanning with the tree of the shipments not yet scanned.
	/// </summary>
	public class OnDemandScanning : Scanning {
		public OnDemandScanning()
			: base(true) {
		}
	}
}
