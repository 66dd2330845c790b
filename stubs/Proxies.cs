// Stand-in for the maker's web service proxies (Elsazo.MatrixMobile.CF.ProxyObjects) and the
// shipment-tracking web service behind them. Each proxy keeps the real constructor; instead of
// SOAP it works in-process on the XDockServer state loaded from the data file that the URL names.
using System;
using System.Net;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Params;

namespace Elsazo.MatrixMobile.CF.ProxyObjects
{
	public abstract class StandInProxy
	{
		private readonly string m_url;

		protected StandInProxy(string url, int timeout, NetworkCredential credentials)
		{
			m_url = url;
		}

		/// <summary>The server state, read when first asked for, so a bad URL fails on the call.</summary>
		protected XDockServer Server
		{
			get { return XDockServer.Open(m_url); }
		}
	}

	public class DiagnosticProxy : StandInProxy
	{
		public DiagnosticProxy(string url, int timeout, NetworkCredential credentials) : base(url, timeout, credentials) { }

		public bool Ping()
		{
			return Server != null;
		}
	}

	public class AuthenticationProxy : StandInProxy
	{
		public AuthenticationProxy(string url, int timeout, NetworkCredential credentials) : base(url, timeout, credentials) { }

		public bool IsValidUser(string userName, string password)
		{
			return Server.IsValidUser(userName, password);
		}
	}

	public class CommonProxy : StandInProxy
	{
		public CommonProxy(string url, int timeout, NetworkCredential credentials) : base(url, timeout, credentials) { }

		public bool IsValidLocationByBusinessUnitId(int businessUnitId, string locationAlias)
		{
			return Server.FindLocation(businessUnitId, locationAlias) != null;
		}

		public string GetLocationNameByBusinessUnitId(int businessUnitId, string locationAlias)
		{
			return Server.GetLocation(businessUnitId, locationAlias).NAME;
		}

		public int GetLocationEntityIdByBusinessUnitId(int businessUnitId, string locationAlias)
		{
			return Server.GetLocation(businessUnitId, locationAlias).ENTITY_ID;
		}
	}

	public class ConfigurationProxy : StandInProxy
	{
		public ConfigurationProxy(string url, int timeout, NetworkCredential credentials) : base(url, timeout, credentials) { }

		public CrossdockConfigDataDoc GetCrossdockConfigDataDoc(int languageId, int businessUnitId)
		{
			return Server.GetCrossdockConfig(businessUnitId);
		}
	}

	public class ShipmentTrackingProxy : StandInProxy
	{
		public ShipmentTrackingProxy(string url, int timeout, NetworkCredential credentials) : base(url, timeout, credentials) { }

		public ShipmentDocLite GetShipmentsToBeReceivedByBusinessUnitLite(int locationEntityId, DateTime schedArriveDateBegin, DateTime schedArriveDateEnd, int businessUnitId, bool checkConsolPickupEMSH, bool lite, string locationAlias)
		{
			return Server.GetShipmentsToBeReceived(businessUnitId, locationEntityId, schedArriveDateBegin, schedArriveDateEnd);
		}

		public void ReceiveFullShipmentsAsync(int businessUnitId, string locationAlias, ShipmentReceiptDoc receiptDoc)
		{
			Server.ReceiveShipments(businessUnitId, locationAlias, receiptDoc);
		}

		public EAIDocumentDoc GetReceiptUploadQueue(int businessUnitId, string locationAlias)
		{
			return Server.GetReceiptUploadQueue(businessUnitId, locationAlias);
		}

		public ShipmentDocLite GetShipmentsToBeConsolidatedLite(int locationEntityId, DateTime schedArriveDateBegin, DateTime schedArriveDateEnd, int businessUnitId, string status, int tripId, bool lite, bool showPackageNotReceived, bool processWeb)
		{
			return Server.GetShipmentsToBeConsolidated(businessUnitId, locationEntityId, schedArriveDateBegin, schedArriveDateEnd, showPackageNotReceived);
		}

		public void ConsolidateShipments(ShipmentConsolDoc consolDoc)
		{
			Server.ConsolidateShipments(consolDoc);
		}

		public void InsOrUpdatePackageReferenceWithAudit(XDockUpdateContext updateCtx)
		{
			Server.SetMasterLabel(updateCtx, false);
		}

		public void DelPackageReferenceWithAudit(XDockUpdateContext updateCtx)
		{
			Server.SetMasterLabel(updateCtx, true);
		}

		public ShipmentDetailLite GetShipmentDetailLiteByShipmentId(int emShipmentId)
		{
			return Server.GetShipmentDetail(emShipmentId, null);
		}

		public ShipmentDetailLite GetShipmentDetailLiteByPackageId(int packageId)
		{
			return Server.GetShipmentDetail(null, packageId);
		}

		public MBLShipmentDoc GetDeliveryShipmentsByLabel(int businessUnitId, int locationEntityId, string label, bool isMaster, bool includeDelivered, bool includeHistory)
		{
			return Server.GetShipmentsByLabel(locationEntityId, label, isMaster);
		}

		public Trip GetTripByIdAndPopulationLevel(int languageId, int businessUnitId, int tripId, int populationLevel)
		{
			return Server.GetTrip(tripId);
		}

		public Trip[] GetTripsByConveyanceIDNumberAndDate(int languageId, int businessUnitId, string conveyanceIdNumber, DateTime startDate, DateTime endDate)
		{
			return Server.GetTrips(conveyanceIdNumber, startDate, endDate);
		}

		public void AddShipmentsToTrip(int businessUnitId, int locationEntityId, int[] emShipmentIds, int tripInstanceId, bool audit, string author, string deviceId)
		{
			Server.ChangeTrip(tripInstanceId, emShipmentIds, true);
		}

		public void RemoveShipmentsFromTrip(int businessUnitId, int locationEntityId, int[] emShipmentIds, int tripInstanceId, bool audit, string author, string deviceId)
		{
			Server.ChangeTrip(tripInstanceId, emShipmentIds, false);
		}

		public void InsertLabelAlert(LabelAlertParams labelAlertParams)
		{
			Server.InsertLabelAlert(labelAlertParams);
		}

		public string[] InsertLabelAlertWithReturn(LabelAlertParams labelAlertParams)
		{
			return Server.InsertLabelAlert(labelAlertParams);
		}
	}
}
