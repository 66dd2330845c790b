// Stand-in for the maker's domain object library (Elsazo.MatrixMobile.CF.DomainObjects), which
// cannot be had. Only the members that the program and the stand-in service use are here.
using System;

namespace Elsazo.MatrixMobile.CF.DomainObjects
{
	/// <summary>One row per package of a downloaded shipment.</summary>
	public class ShipmentLite
	{
		public int EM_SHIPMENT_ID { get; set; }
		public string SHIPMENT_ID_NUMBER { get; set; }
		public bool SHIPMENT_ID_NUMBERIsNull { get; set; }
		public int PACKAGE_ID { get; set; }
		public string PACKAGE_LABEL { get; set; }
		public bool PACKAGE_LABELIsNull { get; set; }
		public string MASTER_LABEL { get; set; }
		public bool MASTER_LABELIsNull { get; set; }
		public int ULTIMATE_DEST_ID { get; set; }
		public string ULTIMATE_DEST_ALIAS { get; set; }
		public string ULTIMATE_DEST_NAME { get; set; }
		public int STOP_DETAIL_INSTANCE_ID { get; set; }
	}

	public class NextIntEntity
	{
		public int EM_SHIPMENT_ID { get; set; }
		public int NEXT_INT_ENTITY_ID { get; set; }
	}

	public class LocationContext
	{
		public int ENTITY_ID { get; set; }
		public string LOCATION_ALIAS { get; set; }
		public string NAME { get; set; }
	}

	public class ShipmentDocLite
	{
		public int BUSINESS_UNIT_ID { get; set; }
		public int CUSTOMER_ID { get; set; }
		public string COST_CENTER { get; set; }
		public ShipmentLite[] ShipmentLite { get; set; }
		public NextIntEntity[] NextIntEntity { get; set; }
		public LocationContext[] LocationContext { get; set; }
		public int[] NOT_RECEIVED_EMS_IDS { get; set; }
	}

	public class ShipmentReference
	{
		public int EM_SHIPMENT_ID { get; set; }
		public string REFERENCE_NUMBER { get; set; }
		public int REFERENCE_TYPE_ID { get; set; }
	}

	public class ShipmentPackageReference
	{
		public string REFERENCE_NUMBER { get; set; }
		public int REFERENCE_TYPE_ID { get; set; }
	}

	public class ShipmentPackage
	{
		public ShipmentPackageReference[] References { get; set; }
	}

	public class ShipmentConsolidation
	{
		public int BUSINESS_UNIT_ID { get; set; }
		public int CUSTOMER_ID { get; set; }
		public int EM_SHIPMENT_ID { get; set; }
		public string SHIPMENT_ID_NUMBER { get; set; }
		public ShipmentReference[] References { get; set; }
		public ShipmentPackage[] Packages { get; set; }
	}

	public class ShipmentConsolDoc
	{
		public string AUTHOR { get; set; }
		public string HANDHELD_EQUIPMENT_ID { get; set; }
		public int SOURCE_TYPE_ID { get; set; }
		public string CONVEYANCE_ID_NUMBER { get; set; }
		public DateTime CONSOLIDATION_DATETIME { get; set; }
		public int CONSOLIDATION_PROCEDURE_TYPE_ID { get; set; }
		public int LOCATION_ENTITY_ID { get; set; }
		public ShipmentConsolidation[] SHIPMENT_CONSOLIDATIONS { get; set; }
	}

	public class ShipmentReceipt
	{
		public int BUSINESS_UNIT_ID { get; set; }
		public int CUSTOMER_ID { get; set; }
		public string COST_CENTER_CODE { get; set; }
		public int STOP_DETAIL_INSTANCE_ID { get; set; }
		public int EM_SHIPMENT_ID { get; set; }
		public DateTime SHIPMENT_DATETIME { get; set; }
		public ShipmentReference[] References { get; set; }
	}

	public class ShipmentReceiptDoc
	{
		public string AUTHOR { get; set; }
		public string HANDHELD_EQUIPMENT_ID { get; set; }
		public int SOURCE_TYPE_ID { get; set; }
		public ShipmentReceipt[] SHIPMENT_RECEIPTS { get; set; }
	}

	/// <summary>One queued upload document.</summary>
	public class EAIDocument
	{
		public int EAI_DOCUMENT_ID { get; set; }
		public DateTime CREATED_DATETIME { get; set; }
		public string AUTHOR { get; set; }
		public int SHIPMENT_COUNT { get; set; }
		public string STATUS { get; set; }
	}

	public class EAIDocumentDoc
	{
		public EAIDocument[] EAIDocument { get; set; }
	}

	/// <summary>A pallet change: the packages put on or taken off a master label.</summary>
	public class XDockUpdateContext
	{
		public string MASTER_LABEL { get; set; }
		public int[] PACKAGE_IDS { get; set; }
		public int AUDIT_ACTION_TYPE_CODE { get; set; }
		public string AUTHOR { get; set; }
		public string HANDHELD_DEVICE_ID { get; set; }
	}

	public class ShipmentDetailLite
	{
		public int EM_SHIPMENT_ID { get; set; }
		public string SHIPMENT_ID_NUMBER { get; set; }
		public DateTime SCHED_ARRIVE_DATETIME { get; set; }
		public string ULTIMATE_DEST_ALIAS { get; set; }
		public string ULTIMATE_DEST_NAME { get; set; }
		public string NEXT_INT_ALIAS { get; set; }
		public int PACKAGE_COUNT { get; set; }
		public string PACKAGE_LABEL { get; set; }
		public string MASTER_LABEL { get; set; }
	}

	public class MBLShipmentDoc
	{
		public ShipmentLite[] ShipmentLite { get; set; }
	}

	public class Trip
	{
		public int TRIP_INSTANCE_ID { get; set; }
		public string CONVEYANCE_ID_NUMBER { get; set; }
		public DateTime START_DATETIME { get; set; }
		public int[] EM_SHIPMENT_IDS { get; set; }
	}

	/// <summary>The crossdock settings of a business unit.</summary>
	public class MobileXDockResponse
	{
		public string MASTER_PREAMBLE { get; set; }
		public bool ALLOW_AD_HOC_PACKAGES { get; set; }
		public string MIXED_MASTER_CONSOL { get; set; }
		public bool PACKAGE_NOT_RECEIVED_VISIBILITY { get; set; }
		public string PACKAGE_NOT_RECEIVED_VISIBILITY_VALUE_LIST { get; set; }

		public bool PACKAGE_NOT_RECEIVED_VISIBILITY_WARN_ON_SCAN(string valueList)
		{
			return Names(valueList, "WARN_ON_SCAN");
		}

		public bool PACKAGE_NOT_RECEIVED_VISIBILITY_WARN_ON_UPLOAD(string valueList)
		{
			return Names(valueList, "WARN_ON_UPLOAD");
		}

		private static bool Names(string valueList, string option)
		{
			if (valueList == null)
				return false;
			foreach (string value in valueList.Split(','))
			{
				if (value.Trim() == option)
					return true;
			}
			return false;
		}
	}

	public class CrossdockConfigDataDoc
	{
		public MobileXDockResponse MobileXDockResponse { get; set; }
	}
}

namespace Elsazo.MatrixMobile.CF.DomainObjects.Params
{
	public class LabelAlertParams
	{
		public int ENTITY_ID { get; set; }
		public int BUSINESS_UNIT_ID { get; set; }
		public string AUTHOR { get; set; }
		public string HANDHELD_DEVICE_ID { get; set; }
		public string LABEL { get; set; }
		public bool IS_MASTER_LABEL { get; set; }
		public int APPLICATION_FUNCTION_TYPE_ID { get; set; }
		public DateTime DATE_1 { get; set; }
		public DateTime DATE_2 { get; set; }
	}
}
