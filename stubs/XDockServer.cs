// Stand-in for the shipment-tracking web service: one in-process server state per data file.
using System;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Params;

namespace Elsazo.MatrixMobile.CF.ProxyObjects
{
	public class XDockServer
	{
		public static XDockServer Open(string url) { throw new NotImplementedException(); }
		public bool IsValidUser(string userName, string password) { throw new NotImplementedException(); }
		public LocationContext FindLocation(int businessUnitId, string alias) { throw new NotImplementedException(); }
		public LocationContext GetLocation(int businessUnitId, string alias) { throw new NotImplementedException(); }
		public CrossdockConfigDataDoc GetCrossdockConfig(int businessUnitId) { throw new NotImplementedException(); }
		public ShipmentDocLite GetShipmentsToBeReceived(int businessUnitId, int locationEntityId, DateTime begin, DateTime end) { throw new NotImplementedException(); }
		public void ReceiveShipments(int businessUnitId, string locationAlias, ShipmentReceiptDoc receiptDoc) { throw new NotImplementedException(); }
		public EAIDocumentDoc GetReceiptUploadQueue(int businessUnitId, string locationAlias) { throw new NotImplementedException(); }
		public ShipmentDocLite GetShipmentsToBeConsolidated(int businessUnitId, int locationEntityId, DateTime begin, DateTime end, bool showPackageNotReceived) { throw new NotImplementedException(); }
		public void ConsolidateShipments(ShipmentConsolDoc consolDoc) { throw new NotImplementedException(); }
		public void SetMasterLabel(XDockUpdateContext updateCtx, bool clear) { throw new NotImplementedException(); }
		public ShipmentDetailLite GetShipmentDetail(int? emShipmentId, int? packageId) { throw new NotImplementedException(); }
		public MBLShipmentDoc GetShipmentsByLabel(int locationEntityId, string label, bool isMaster) { throw new NotImplementedException(); }
		public Trip GetTrip(int tripId, int populationLevel) { throw new NotImplementedException(); }
		public Trip[] GetTrips(string conveyanceIdNumber, DateTime startDate, DateTime endDate) { throw new NotImplementedException(); }
		public void ChangeTrip(int tripInstanceId, int[] emShipmentIds, bool add) { throw new NotImplementedException(); }
		public string[] InsertLabelAlert(LabelAlertParams labelAlertParams) { throw new NotImplementedException(); }
	}
}
