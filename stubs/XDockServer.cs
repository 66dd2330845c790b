// Stand-in for the shipment-tracking web service behind the proxies. One server state per data
// file, loaded once per process from the file the proxy URL names (resolved against the folder
// of this assembly, which is copied beside the program and the tests) and shared by every proxy
// built on that file. Every call reads or changes that state; faults come as client-fault
// SoapExceptions, as the real service sends them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Params;

namespace Elsazo.MatrixMobile.CF.ProxyObjects
{
	public class XDockServer
	{
		private class Package
		{
			public int Id;
			public string Label;
			public string Master;
		}

		private class Shipment
		{
			public int Id;
			public string Number;
			public DateTime ScheduledArrival;
			public string ArriveAt;
			public string UltimateDest;
			public string NextStop;
			public bool Received;
			public bool Consolidated;
			public string ConveyanceIdNumber;
			public List<Package> Packages = new List<Package>();
			public List<ShipmentReference> References = new List<ShipmentReference>();
		}

		private class UploadDocument
		{
			public int BusinessUnitId;
			public string LocationAlias;
			public EAIDocument Document;
		}

		private static readonly Dictionary<string, XDockServer> m_servers = new Dictionary<string, XDockServer>();

		private readonly XElement m_data;
		private readonly Dictionary<string, string> m_users = new Dictionary<string, string>();
		private readonly List<KeyValuePair<int, LocationContext>> m_locations = new List<KeyValuePair<int, LocationContext>>();
		private readonly List<Shipment> m_shipments = new List<Shipment>();
		private readonly List<Trip> m_trips = new List<Trip>();
		private readonly List<UploadDocument> m_uploads = new List<UploadDocument>();
		private readonly List<LabelAlertParams> m_alerts = new List<LabelAlertParams>();
		private readonly List<XDockUpdateContext> m_audit = new List<XDockUpdateContext>();

		/// <summary>
		/// The server for this data file, read on first use. A file that cannot be read throws.
		/// </summary>
		public static XDockServer Open(string url)
		{
			string path = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(XDockServer).Assembly.Location), url));
			lock (m_servers)
			{
				XDockServer server;
				if (!m_servers.TryGetValue(path, out server))
				{
					server = new XDockServer(XDocument.Load(path).Root);
					m_servers[path] = server;
				}
				return server;
			}
		}

		private XDockServer(XElement data)
		{
			m_data = data;
			foreach (XElement user in data.Elements("User"))
				m_users[(string)user.Attribute("Name")] = (string)user.Attribute("Password");

			foreach (XElement location in data.Elements("Location"))
			{
				m_locations.Add(new KeyValuePair<int, LocationContext>((int)location.Attribute("BusinessUnit"), new LocationContext
				{
					ENTITY_ID = (int)location.Attribute("EntityId"),
					LOCATION_ALIAS = (string)location.Attribute("Alias"),
					NAME = (string)location.Attribute("Name")
				}));
			}

			foreach (XElement element in data.Elements("Shipment"))
			{
				Shipment shipment = new Shipment
				{
					Id = (int)element.Attribute("Id"),
					Number = (string)element.Attribute("Number"),
					ScheduledArrival = DateTime.Today.AddDays((int)element.Attribute("ArriveDays")).AddHours(12),
					ArriveAt = (string)element.Attribute("ArriveAt"),
					UltimateDest = (string)element.Attribute("UltimateDest"),
					NextStop = (string)element.Attribute("NextStop"),
					Received = (bool?)element.Attribute("Received") ?? false
				};
				foreach (XElement package in element.Elements("Package"))
				{
					shipment.Packages.Add(new Package
					{
						Id = (int)package.Attribute("Id"),
						Label = (string)package.Attribute("Label"),
						Master = (string)package.Attribute("Master")
					});
				}
				m_shipments.Add(shipment);
			}

			foreach (XElement trip in data.Elements("Trip"))
			{
				m_trips.Add(new Trip
				{
					TRIP_INSTANCE_ID = (int)trip.Attribute("Id"),
					CONVEYANCE_ID_NUMBER = (string)trip.Attribute("Conveyance"),
					START_DATETIME = DateTime.Today.AddDays((int)trip.Attribute("StartDays")),
					EM_SHIPMENT_IDS = ((string)trip.Attribute("Shipments")).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray()
				});
			}
		}

		private static SoapException Fault(string format, params object[] args)
		{
			return new SoapException(string.Format(format, args), SoapException.ClientFaultCode);
		}

		#region Users, locations and settings

		public bool IsValidUser(string userName, string password)
		{
			string known;
			return userName != null && m_users.TryGetValue(userName, out known) && known == password;
		}

		public LocationContext FindLocation(int businessUnitId, string alias)
		{
			return m_locations.Where(l => l.Key == businessUnitId && l.Value.LOCATION_ALIAS == alias).Select(l => l.Value).FirstOrDefault();
		}

		public LocationContext GetLocation(int businessUnitId, string alias)
		{
			LocationContext location = FindLocation(businessUnitId, alias);
			if (location == null)
				throw Fault("Location {0} is not known for business unit {1}.", alias, businessUnitId);
			return location;
		}

		private LocationContext GetLocation(string alias)
		{
			return m_locations.Select(l => l.Value).First(l => l.LOCATION_ALIAS == alias);
		}

		private string GetAlias(int entityId)
		{
			LocationContext location = m_locations.Select(l => l.Value).FirstOrDefault(l => l.ENTITY_ID == entityId);
			if (location == null)
				throw Fault("Location entity {0} is not known.", entityId);
			return location.LOCATION_ALIAS;
		}

		private XElement GetBusinessUnit(int businessUnitId)
		{
			XElement businessUnit = m_data.Elements("BusinessUnit").FirstOrDefault(b => (int)b.Attribute("Id") == businessUnitId);
			if (businessUnit == null)
				throw Fault("Business unit {0} is not known.", businessUnitId);
			return businessUnit;
		}

		public CrossdockConfigDataDoc GetCrossdockConfig(int businessUnitId)
		{
			XElement businessUnit = GetBusinessUnit(businessUnitId);
			return new CrossdockConfigDataDoc
			{
				MobileXDockResponse = new MobileXDockResponse
				{
					MASTER_PREAMBLE = (string)businessUnit.Attribute("MasterPreamble"),
					ALLOW_AD_HOC_PACKAGES = (bool)businessUnit.Attribute("AllowAdHocPackages"),
					MIXED_MASTER_CONSOL = (string)businessUnit.Attribute("MixedMasterConsol"),
					PACKAGE_NOT_RECEIVED_VISIBILITY = (bool)businessUnit.Attribute("PackageNotReceivedVisibility"),
					PACKAGE_NOT_RECEIVED_VISIBILITY_VALUE_LIST = (string)businessUnit.Attribute("PackageNotReceivedValueList")
				}
			};
		}

		#endregion

		#region Shipments

		private Shipment GetShipment(int emShipmentId)
		{
			Shipment shipment = m_shipments.FirstOrDefault(s => s.Id == emShipmentId);
			if (shipment == null)
				throw Fault("Shipment {0} is not known.", emShipmentId);
			return shipment;
		}

		private IEnumerable<ShipmentLite> Rows(Shipment shipment)
		{
			LocationContext dest = GetLocation(shipment.UltimateDest);
			foreach (Package package in shipment.Packages)
			{
				yield return new ShipmentLite
				{
					EM_SHIPMENT_ID = shipment.Id,
					SHIPMENT_ID_NUMBER = shipment.Number,
					SHIPMENT_ID_NUMBERIsNull = shipment.Number == null,
					PACKAGE_ID = package.Id,
					PACKAGE_LABEL = package.Label,
					PACKAGE_LABELIsNull = package.Label == null,
					MASTER_LABEL = package.Master,
					MASTER_LABELIsNull = package.Master == null,
					ULTIMATE_DEST_ID = dest.ENTITY_ID,
					ULTIMATE_DEST_ALIAS = dest.LOCATION_ALIAS,
					ULTIMATE_DEST_NAME = dest.NAME
				};
			}
		}

		private ShipmentDocLite Document(int businessUnitId, IEnumerable<Shipment> shipments)
		{
			XElement businessUnit = GetBusinessUnit(businessUnitId);
			return new ShipmentDocLite
			{
				BUSINESS_UNIT_ID = businessUnitId,
				CUSTOMER_ID = (int)businessUnit.Attribute("CustomerId"),
				COST_CENTER = (string)businessUnit.Attribute("CostCenter"),
				ShipmentLite = shipments.SelectMany(Rows).ToArray(),
				NextIntEntity = new NextIntEntity[0],
				LocationContext = new LocationContext[0],
				NOT_RECEIVED_EMS_IDS = new int[0]
			};
		}

		private IEnumerable<Shipment> Arriving(int locationEntityId, DateTime begin, DateTime end)
		{
			string alias = GetAlias(locationEntityId);
			return m_shipments.Where(s => s.ArriveAt == alias && s.ScheduledArrival >= begin && s.ScheduledArrival <= end).ToList();
		}

		public ShipmentDocLite GetShipmentsToBeReceived(int businessUnitId, int locationEntityId, DateTime begin, DateTime end)
		{
			return Document(businessUnitId, Arriving(locationEntityId, begin, end).Where(s => !s.Received));
		}

		/// <summary>
		/// Marks every listed shipment received at the location and queues one upload document.
		/// Nothing changes when one of them is unknown or not expected there.
		/// </summary>
		public void ReceiveShipments(int businessUnitId, string locationAlias, ShipmentReceiptDoc receiptDoc)
		{
			List<Shipment> shipments = receiptDoc.SHIPMENT_RECEIPTS.Select(r => GetShipment(r.EM_SHIPMENT_ID)).ToList();
			Shipment elsewhere = shipments.FirstOrDefault(s => s.ArriveAt != locationAlias);
			if (elsewhere != null)
				throw Fault("Shipment {0} is not expected at {1}.", elsewhere.Number, locationAlias);

			for (int i = 0; i < shipments.Count; i++)
			{
				shipments[i].Received = true;
				if (receiptDoc.SHIPMENT_RECEIPTS[i].References != null)
					shipments[i].References.AddRange(receiptDoc.SHIPMENT_RECEIPTS[i].References);
			}
			m_uploads.Add(new UploadDocument
			{
				BusinessUnitId = businessUnitId,
				LocationAlias = locationAlias,
				Document = new EAIDocument
				{
					EAI_DOCUMENT_ID = m_uploads.Count + 1,
					CREATED_DATETIME = DateTime.Now,
					AUTHOR = receiptDoc.AUTHOR,
					SHIPMENT_COUNT = shipments.Count,
					STATUS = "QUEUED"
				}
			});
		}

		public EAIDocumentDoc GetReceiptUploadQueue(int businessUnitId, string locationAlias)
		{
			return new EAIDocumentDoc
			{
				EAIDocument = m_uploads.Where(u => u.BusinessUnitId == businessUnitId && u.LocationAlias == locationAlias).Select(u => u.Document).ToArray()
			};
		}

		/// <summary>
		/// The shipments received here and not consolidated; with showPackageNotReceived also those
		/// still expected here, listed in NOT_RECEIVED_EMS_IDS.
		/// </summary>
		public ShipmentDocLite GetShipmentsToBeConsolidated(int businessUnitId, int locationEntityId, DateTime begin, DateTime end, bool showPackageNotReceived)
		{
			List<Shipment> shipments = Arriving(locationEntityId, begin, end).Where(s => !s.Consolidated && (s.Received || showPackageNotReceived)).ToList();
			ShipmentDocLite doc = Document(businessUnitId, shipments);
			doc.NOT_RECEIVED_EMS_IDS = shipments.Where(s => !s.Received).Select(s => s.Id).ToArray();
			List<Shipment> withNextStop = shipments.Where(s => s.NextStop != null).ToList();
			doc.NextIntEntity = withNextStop.Select(s => new NextIntEntity { EM_SHIPMENT_ID = s.Id, NEXT_INT_ENTITY_ID = GetLocation(s.NextStop).ENTITY_ID }).ToArray();
			doc.LocationContext = withNextStop.Select(s => s.NextStop).Distinct().Select(GetLocation).ToArray();
			return doc;
		}

		/// <summary>
		/// All listed shipments must go on to one destination: the next stop where a shipment has
		/// one, else its ultimate destination.
		/// </summary>
		public void ConsolidateShipments(ShipmentConsolDoc consolDoc)
		{
			List<Shipment> shipments = consolDoc.SHIPMENT_CONSOLIDATIONS.Select(c => GetShipment(c.EM_SHIPMENT_ID)).ToList();
			List<string> destinations = shipments.Select(s => s.NextStop ?? s.UltimateDest).Distinct().OrderBy(d => d).ToList();
			if (destinations.Count > 1)
				throw Fault("The consol holds shipments for more than one destination: {0}.", string.Join(", ", destinations));

			for (int i = 0; i < shipments.Count; i++)
			{
				shipments[i].Consolidated = true;
				shipments[i].ConveyanceIdNumber = consolDoc.CONVEYANCE_ID_NUMBER;
				if (consolDoc.SHIPMENT_CONSOLIDATIONS[i].References != null)
					shipments[i].References.AddRange(consolDoc.SHIPMENT_CONSOLIDATIONS[i].References);
			}
		}

		/// <summary>
		/// Puts the listed packages on ctx's master, or with clear takes off those that are on it,
		/// and keeps an audit row.
		/// </summary>
		public void SetMasterLabel(XDockUpdateContext updateCtx, bool clear)
		{
			List<Package> packages = new List<Package>();
			foreach (int packageId in updateCtx.PACKAGE_IDS)
			{
				Package package = m_shipments.SelectMany(s => s.Packages).FirstOrDefault(p => p.Id == packageId);
				if (package == null)
					throw Fault("Package {0} is not known.", packageId);
				packages.Add(package);
			}
			foreach (Package package in packages)
			{
				if (!clear)
					package.Master = updateCtx.MASTER_LABEL;
				else if (package.Master == updateCtx.MASTER_LABEL)
					package.Master = null;
			}
			m_audit.Add(updateCtx);
		}

		public ShipmentDetailLite GetShipmentDetail(int? emShipmentId, int? packageId)
		{
			Shipment shipment;
			Package package = null;
			if (emShipmentId.HasValue)
			{
				shipment = GetShipment(emShipmentId.Value);
			}
			else
			{
				shipment = m_shipments.FirstOrDefault(s => s.Packages.Any(p => p.Id == packageId));
				if (shipment == null)
					throw Fault("Package {0} is not known.", packageId);
				package = shipment.Packages.First(p => p.Id == packageId);
			}
			LocationContext dest = GetLocation(shipment.UltimateDest);
			return new ShipmentDetailLite
			{
				EM_SHIPMENT_ID = shipment.Id,
				SHIPMENT_ID_NUMBER = shipment.Number,
				SCHED_ARRIVE_DATETIME = shipment.ScheduledArrival,
				ULTIMATE_DEST_ALIAS = dest.LOCATION_ALIAS,
				ULTIMATE_DEST_NAME = dest.NAME,
				NEXT_INT_ALIAS = shipment.NextStop,
				PACKAGE_COUNT = shipment.Packages.Count,
				PACKAGE_LABEL = package == null ? null : package.Label,
				MASTER_LABEL = package == null ? null : package.Master
			};
		}

		public MBLShipmentDoc GetShipmentsByLabel(int locationEntityId, string label, bool isMaster)
		{
			string alias = GetAlias(locationEntityId);
			return new MBLShipmentDoc
			{
				ShipmentLite = m_shipments.Where(s => s.ArriveAt == alias).SelectMany(Rows).Where(r => (isMaster ? r.MASTER_LABEL : r.PACKAGE_LABEL) == label).ToArray()
			};
		}

		#endregion

		#region Trips

		private Trip FindTrip(int tripId)
		{
			Trip trip = m_trips.FirstOrDefault(t => t.TRIP_INSTANCE_ID == tripId);
			if (trip == null)
				throw Fault("Trip {0} is not known.", tripId);
			return trip;
		}

		private static Trip Copy(Trip trip)
		{
			return new Trip
			{
				TRIP_INSTANCE_ID = trip.TRIP_INSTANCE_ID,
				CONVEYANCE_ID_NUMBER = trip.CONVEYANCE_ID_NUMBER,
				START_DATETIME = trip.START_DATETIME,
				EM_SHIPMENT_IDS = (int[])trip.EM_SHIPMENT_IDS.Clone()
			};
		}

		public Trip GetTrip(int tripId)
		{
			return Copy(FindTrip(tripId));
		}

		public Trip[] GetTrips(string conveyanceIdNumber, DateTime startDate, DateTime endDate)
		{
			return m_trips.Where(t => t.CONVEYANCE_ID_NUMBER == conveyanceIdNumber && t.START_DATETIME >= startDate && t.START_DATETIME <= endDate).Select(Copy).ToArray();
		}

		public void ChangeTrip(int tripInstanceId, int[] emShipmentIds, bool add)
		{
			Trip trip = FindTrip(tripInstanceId);
			foreach (int emShipmentId in emShipmentIds)
				GetShipment(emShipmentId);
			trip.EM_SHIPMENT_IDS = add ? trip.EM_SHIPMENT_IDS.Union(emShipmentIds).ToArray() : trip.EM_SHIPMENT_IDS.Except(emShipmentIds).ToArray();
		}

		#endregion

		/// <summary>
		/// Keeps the alert and returns every alert kept for that label, one line each.
		/// </summary>
		public string[] InsertLabelAlert(LabelAlertParams labelAlertParams)
		{
			m_alerts.Add(labelAlertParams);
			return m_alerts.Where(a => a.LABEL == labelAlertParams.LABEL)
				.Select(a => string.Format("{0} {1} {2} at entity {3} by {4} on {5}", a.LABEL, a.IS_MASTER_LABEL ? "master" : "package", a.APPLICATION_FUNCTION_TYPE_ID, a.ENTITY_ID, a.AUTHOR, a.HANDHELD_DEVICE_ID))
				.ToArray();
		}
	}
}
