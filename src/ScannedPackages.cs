namespace Elsazo.CF.MatrixMobileXDock
{
	/// <summary>
	/// One scanned (shipment id, package id) pair.
	/// </summary>
	public class ScannedPackages
	{
		public int EM_SHIPMENT_ID;
		public int EM_SHIPMENT_PACKAGE_ID;

		public ScannedPackages(int emShipmentId, int packageId)
		{
			EM_SHIPMENT_ID = emShipmentId;
			EM_SHIPMENT_PACKAGE_ID = packageId;
		}
	}
}
