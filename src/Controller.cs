/*
 * Static layer between the handheld screens and the back-end SOAP proxies: it turns each screen
 * action into one or two proxy calls and reports failures to the user. LoadProxys must run first,
 * since every other method reads the five static proxy fields it fills. Most methods follow the
 * same pattern: show the wait cursor, call a proxy, put the default cursor back, and on an
 * exception show the error and return false, null or int.MinValue. Many calls first look up the
 * location entity ID for the configured business unit and location alias, which costs an extra
 * round trip. GetConfig copies server settings into ConfigurationManager, where later calls such
 * as GetShipmentsToBeConsoled read them.
 */
using System;
using System.Net;
using System.Web;
using System.Xml.Serialization;
using System.Net.Security;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobileXDock.Consol;
using Elsazo.CF.MatrixMobileXDock;
using Elsazo.MatrixMobile.CF.ProxyObjects;
using Elsazo.MatrixMobile.CF.DomainObjects;
using Elsazo.MatrixMobile.CF.DomainObjects.Params;

namespace Elsazo.CF.MatrixMobileXDock
{
	/// <summary>
	/// Has no instance state. The proxy fields are static and shared by every screen, so a call to
	/// LoadProxys replaces them for all callers at once.
	/// </summary>
	public class Controller
	{
		/// <summary>
		/// Each proxy stays null until LoadProxys assigns it. A method called before that fails on
		/// a null reference, which most methods catch and show as an ordinary error.
		/// </summary>
		private static AuthenticationProxy m_AuthenticationProxy = null;
		private static DiagnosticProxy m_DiagsProxy = null;
		private static CommonProxy m_CommonProxy = null;
		private static ConfigurationProxy m_ConfigProxy = null;
		private static ShipmentTrackingProxy m_ShipmentTrackingProxy = null;

		/// <summary>
		/// Reads the current user, password, selected proxy configuration and timeout at the moment
		/// it is called. If any of these change later, it has to be called again for the proxies to
		/// use the new values.
		/// </summary>
		public static void LoadProxys()
		{
			//certificate checks
			ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy();

			//set credentials
			NetworkCredential credentials = new NetworkCredential(MatrixMobileXDock.CurrentUserName, MatrixMobileXDock.CurrentPassword);

			// RemoteHostTimeout is multiplied by 1000 for each proxy, so a setting of 30 is passed
			// as 30000.
			m_DiagsProxy = new DiagnosticProxy(
				ConfigurationManager.SelectedProxyConfiguration.DiagnosticProxyURL,
				ConfigurationManager.RemoteHostTimeout * 1000,
				credentials
			);

			m_CommonProxy = new CommonProxy(
				ConfigurationManager.SelectedProxyConfiguration.CommonProxyURL,
				ConfigurationManager.RemoteHostTimeout * 1000,
				credentials
			);

			m_ShipmentTrackingProxy = new ShipmentTrackingProxy(
				ConfigurationManager.SelectedProxyConfiguration.ShipmentTrackingProxyURL, 
				ConfigurationManager.RemoteHostTimeout * 1000, 
				credentials
			);

			m_ConfigProxy = new ConfigurationProxy(
				ConfigurationManager.SelectedProxyConfiguration.ConfigurationProxyURL, 
				ConfigurationManager.RemoteHostTimeout * 1000, 
				credentials
			);

			m_AuthenticationProxy = new AuthenticationProxy(
				ConfigurationManager.SelectedProxyConfiguration.AuthenticationProxyURL,
				ConfigurationManager.RemoteHostTimeout * 1000,
				credentials
			);
		}

		/// <summary>
		/// Any exception from Ping, including one caused by LoadProxys not having run, gives false
		/// with no message. The finally block always restores the default cursor, so a wait cursor
		/// the caller set is cleared even when WaitCursor is false.
		/// </summary>
		public static bool ServerStatus(bool WaitCursor)
		{
			if (WaitCursor)
				Cursor.Current = Cursors.WaitCursor;

			try
			{
				if (m_DiagsProxy.Ping())
					return true;
				else
					return false;      
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// The username and password are sent as call arguments. The proxy itself was built in
		/// LoadProxys with the stored current user's credentials.
		/// </summary>
		public static bool ValidateUser(string username, string password)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				bool valid = m_AuthenticationProxy.IsValidUser(username, password);
				return valid;
			}
			catch (WebException exc)
			{
				//Badlogin throws a 401 which the proxy egns up with an exception
				HttpWebResponse response = (HttpWebResponse)exc.Response; 
				// A rejected login comes back as a 401 WebException. It is treated as a plain
				// invalid login with no error shown. A null response (no HTTP answer at all) and
				// any other status are shown.
				if (response == null || response.StatusCode != HttpStatusCode.Unauthorized)
				{
					Utilities.ShowError(exc);
				}
				// Every WebException ends here as false, whether or not it was shown.
				return false;
			}
			catch (Exception e)
			{
				Utilities.ShowError(e);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		         
		/// <summary>
		/// A false result can mean either that the location was rejected or that the call failed.
		/// Reading BusinessUnitId.Value happens inside the try, so a failure there is also shown
		/// and reported as false.
		/// </summary>
		public static bool IsValidLocation(string locationAlias)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				bool valid = m_CommonProxy.IsValidLocationByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, locationAlias);
				return valid;
			}
			catch (Exception e)
			{
				Utilities.ShowError(e);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Has no finally block, so the cursor is reset separately on each path. With showError
		/// false a caller can probe a location silently, and null then marks the failure.
		/// </summary>
		public static string GetLocationName(string locationAlias, bool showError)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				string locationName = m_CommonProxy.GetLocationNameByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, locationAlias);
				Cursor.Current = Cursors.Default;
				return locationName;
			}
			catch (Exception e)
			{
				if (showError)
				{
					Utilities.ShowError(e);
				}
				Cursor.Current = Cursors.Default;
				return null;
			}
		}

		/// <summary>
		/// On failure it returns int.MinValue as a sentinel, so callers must test for that value
		/// rather than for 0 or a negative number.
		/// </summary>
		public static int GetLocationEntityId(string locationAlias)
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, locationAlias);
				Cursor.Current = Cursors.Default;
				return locationEntityId;
			}
			catch (Exception e)
			{
				Utilities.ShowError(e);
				Cursor.Current = Cursors.Default;
				return int.MinValue;
			}
		}

		public static ShipmentDocLite GetShipmentsToBeReceived(DateTime schedArriveDateBegin, DateTime schedArriveDateEnd)
		{
			// This local is fixed at false and passed through unchanged.
			Boolean checkConsolPickupEMSH = false;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				
				// The first round trip resolves the configured location alias to its entity ID. A
				// failure here skips the shipment query and ends in the catch.
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);

				ShipmentDocLite docLite = m_ShipmentTrackingProxy.GetShipmentsToBeReceivedByBusinessUnitLite(locationEntityId, schedArriveDateBegin, schedArriveDateEnd, ConfigurationManager.BusinessUnitId.Value,checkConsolPickupEMSH, true, ConfigurationManager.LocationAlias);
				return docLite;
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// True only means the proxy call returned without throwing.
		/// </summary>
		public static bool ReceiveFullShipments(ShipmentReceiptDoc receiptDoc)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				m_ShipmentTrackingProxy.ReceiveFullShipmentsAsync(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias, receiptDoc);          
			}
			catch (Exception e)
			{
				Utilities.ShowError(e);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return true;
		}

		/// <summary>
		/// Does not change the cursor and does not catch anything, so every proxy exception reaches
		/// the caller. This suits code that handles errors on its own.
		/// </summary>
		public static void ReceiveFullShipmentsNoErrorHandling(ShipmentReceiptDoc receiptDoc)
		{
			m_ShipmentTrackingProxy.ReceiveFullShipmentsAsync(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias, receiptDoc);
		}

		/// <summary>
		/// Returns null after a failure, which callers must tell apart from an empty document the
		/// server sends back.
		/// </summary>
		public static EAIDocumentDoc GetReceiptUploadDocuments()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				EAIDocumentDoc eaiDocDoc = m_ShipmentTrackingProxy.GetReceiptUploadQueue(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);
				return eaiDocDoc;
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Passes the context to the proxy unchanged and reports only whether an exception
		/// occurred.
		/// </summary>
		public static bool BreakPallet(XDockUpdateContext updateCtx)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				m_ShipmentTrackingProxy.DelPackageReferenceWithAudit(updateCtx);
			}
			catch (Exception e)
			{
				Utilities.ShowError(e);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return true;
		}

		/// <summary>
		/// Same shape as BreakPallet, calling the insert-or-update proxy method instead.
		/// </summary>
		public static bool BuildNewPallet(XDockUpdateContext updateCtx)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				m_ShipmentTrackingProxy.InsOrUpdatePackageReferenceWithAudit(updateCtx);
			}
			catch (Exception e)
			{
				Utilities.ShowError(e);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return true;
		}

		public static ShipmentDocLite GetShipmentsToBeConsoled(DateTime schedArriveDateBegin, DateTime schedArriveDateEnd)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);

				// This flag is stored by GetConfig. Until GetConfig has run, the query uses
				// whatever value ConfigurationManager already holds.
				bool showPackageNotReceived = ConfigurationManager.PackageNotReceivedVisibility;
				bool processWeb = false;

				ShipmentDocLite shipmentDocLite = m_ShipmentTrackingProxy.GetShipmentsToBeConsolidatedLite(
					locationEntityId, schedArriveDateBegin, schedArriveDateEnd, ConfigurationManager.BusinessUnitId.Value,"A",0,true, showPackageNotReceived, processWeb);

				return shipmentDocLite;
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Writes the looked-up entity ID into the caller's consolDoc before sending it,
		/// overwriting any earlier value. The change stays on the object even if the consolidation
		/// then fails.
		/// </summary>
		public static bool ConsolidateShipments(ShipmentConsolDoc consolDoc)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);
				consolDoc.LOCATION_ENTITY_ID = locationEntityId;
				m_ShipmentTrackingProxy.ConsolidateShipments(consolDoc);
			}
			catch (System.Web.Services.Protocols.SoapException ex)
			{
				// A client fault offers the Fix review of next destinations. Choosing No returns
				// false, and closing the Fix dialog, with OK or not, also returns false.
				if (ex.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
				{
					// The server's fault message is shown with the question appended, and Yes is
					// the default button.
					if (DialogResult.Yes == MessageBox.Show(ex.Message + "\nWould you like to review next destinations?"," Error Uploading ",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1))
					{
						// The "Fix" screen is shown modally and disposed by the using block once
						// it closes.
						using (Shipments fixShipments = new Shipments("Fix"))
						{
							fixShipments.ShowDialog();
						}
						return false;
					}
					else
					{
						return false;
					}
				}
				else
				{
					// Faults other than client faults get the standard error display and return
					// false.
					Utilities.ShowError(ex); 
					return false;
				}
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

			return true;
		}

		/// <summary>
		/// A direct wrapper with no location lookup and null on failure.
		/// GetShipmentDetailsByPackageId below follows the same pattern keyed by package ID.
		/// </summary>
		public static ShipmentDetailLite GetShipmentDetailsByShipmentId(int EMShipmentId)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				ShipmentDetailLite shipDetailLite = m_ShipmentTrackingProxy.GetShipmentDetailLiteByShipmentId(EMShipmentId);

				return shipDetailLite;
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		public static ShipmentDetailLite GetShipmentDetailsByPackageId(int PackageId)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				ShipmentDetailLite shipDetailLite = m_ShipmentTrackingProxy.GetShipmentDetailLiteByPackageId(PackageId);

				return shipDetailLite;
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// IsMaster is forwarded as given, and both trailing flags are fixed at false.
		/// </summary>
		public static MBLShipmentDoc GetShipmentByLabel(string PackageLabel, bool IsMaster)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);
				MBLShipmentDoc shipment = m_ShipmentTrackingProxy.GetDeliveryShipmentsByLabel(ConfigurationManager.BusinessUnitId.Value, locationEntityId, PackageLabel, IsMaster, false, false);

				return shipment;
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Sends the current user name and the device ID along with the shipment IDs. A SOAP fault
		/// is reported twice: first in a message box (only the message for a client fault, the full
		/// ToString text otherwise), then through Utilities.ShowError.
		/// </summary>
		public static bool RemoveShipmentFromTrip(int[] EMShipmentIds, int TripInstanceId)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);
				m_ShipmentTrackingProxy.RemoveShipmentsFromTrip(ConfigurationManager.BusinessUnitId.Value, locationEntityId, EMShipmentIds, TripInstanceId, true, MatrixMobileXDock.CurrentUserName, Utilities.GetDeviceId());
				// Every path returns inside the try or a catch, so nothing follows the finally
				// block.
				return true;
			}
			catch (System.Web.Services.Protocols.SoapException ex)
			{
				if (ex.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
				{
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				else
				{
					MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				Utilities.ShowError(ex);
				return false;
			}
			catch (Exception ex)
			{
				
				Utilities.ShowError(ex);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Mirrors RemoveShipmentFromTrip, including the double error display for SOAP faults, but
		/// calls the proxy's add operation.
		/// </summary>
		public static bool AddShipmentsToTrip(int[] EMShipmentIds, int TripInstanceId)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);
				m_ShipmentTrackingProxy.AddShipmentsToTrip(ConfigurationManager.BusinessUnitId.Value, locationEntityId, EMShipmentIds, TripInstanceId, true, MatrixMobileXDock.CurrentUserName, Utilities.GetDeviceId());
				return true;
			}
			catch (System.Web.Services.Protocols.SoapException ex)
			{
				if (ex.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
				{
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				else
				{
					MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				Utilities.ShowError(ex);
				return false;
			}
			catch (Exception ex)
			{
				
				Utilities.ShowError(ex);
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}


		}

		/// <summary>
		/// The first argument is a fixed 1033 rather than a value taken from the device. A non-SOAP
		/// exception is shown in a box titled "System Exception" before the standard error display.
		/// </summary>
		public static Trip GetTripByIdAndPopulationLevel(int TripId, int PopulationLevel)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				
				Trip trip = m_ShipmentTrackingProxy.GetTripByIdAndPopulationLevel(1033, ConfigurationManager.BusinessUnitId.Value , TripId, PopulationLevel);
				return trip;
			}
			catch (System.Web.Services.Protocols.SoapException ex)
			{
				if (ex.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
				{
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				else
				{
					MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				Utilities.ShowError(ex);
				return null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "System Exception", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Passes the current culture's LCID as the first argument, so what the server receives
		/// depends on the device's culture setting. Non-SOAP exceptions show their full ToString
		/// text and then the standard error display.
		/// </summary>
		public static Trip[] GetTripsByConveyanceIDNumberAndDate(string ConveyanceIdNumber, DateTime StartDate, DateTime EndDate)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Trip[] trips = m_ShipmentTrackingProxy.GetTripsByConveyanceIDNumberAndDate(System.Globalization.CultureInfo.CurrentCulture.LCID, ConfigurationManager.BusinessUnitId.Value, ConveyanceIdNumber, StartDate, EndDate); 
				return trips;
			}
			catch (System.Web.Services.Protocols.SoapException ex)
			{
				if (ex.Code == System.Web.Services.Protocols.SoapException.ClientFaultCode)
				{
					MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				else
				{
					MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				Utilities.ShowError(ex);
				return null;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				Utilities.ShowError(ex);
				return null;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}

		}

		/// <summary>
		/// Returns nothing, so a caller cannot tell whether the alert was stored. A failure is only
		/// shown to the user.
		/// </summary>
		public static void InsertLabelAlert(string label, bool isMasterLabel, int appFunction, DateTime fromDateTime, DateTime toDateTime)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);
				// The alert carries the location, business unit, current user and device ID, with
				// fromDateTime and toDateTime stored as DATE_1 and DATE_2.
				LabelAlertParams labelAlertParams = new LabelAlertParams();
				labelAlertParams.ENTITY_ID = locationEntityId;
				labelAlertParams.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
				labelAlertParams.AUTHOR = MatrixMobileXDock.CurrentUserName;
				labelAlertParams.HANDHELD_DEVICE_ID = Utilities.GetDeviceId();
				labelAlertParams.LABEL = label;
				labelAlertParams.IS_MASTER_LABEL = isMasterLabel;
				labelAlertParams.APPLICATION_FUNCTION_TYPE_ID = appFunction;
				labelAlertParams.DATE_1 = fromDateTime;
				labelAlertParams.DATE_2 = toDateTime;
				m_ShipmentTrackingProxy.InsertLabelAlert(labelAlertParams);
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Builds the same parameters as InsertLabelAlert but returns the server's string array.
		/// </summary>
		public static string[] InsertLabelAlertWithReturn(string label, bool isMasterLabel, int appFunction, DateTime fromDateTime, DateTime toDateTime)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int locationEntityId = m_CommonProxy.GetLocationEntityIdByBusinessUnitId(ConfigurationManager.BusinessUnitId.Value, ConfigurationManager.LocationAlias);
				LabelAlertParams labelAlertParams = new LabelAlertParams();
				labelAlertParams.ENTITY_ID = locationEntityId;
				labelAlertParams.BUSINESS_UNIT_ID = ConfigurationManager.BusinessUnitId.Value;
				labelAlertParams.AUTHOR = MatrixMobileXDock.CurrentUserName;
				labelAlertParams.HANDHELD_DEVICE_ID = Utilities.GetDeviceId();
				labelAlertParams.LABEL = label;
				labelAlertParams.IS_MASTER_LABEL = isMasterLabel;
				labelAlertParams.APPLICATION_FUNCTION_TYPE_ID = appFunction;
				labelAlertParams.DATE_1 = fromDateTime;
				labelAlertParams.DATE_2 = toDateTime;
				return m_ShipmentTrackingProxy.InsertLabelAlertWithReturn(labelAlertParams);
			}
			catch (Exception ex)
			{
				Utilities.ShowError(ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
            // Only reached after the catch has run, because the try block returns directly. Null
            // therefore always means a failure here.
            return null;
		}

		/// <summary>
		/// Besides returning the document, this copies settings into static ConfigurationManager
		/// fields that other methods read later. If the proxy returns null, or the document has no
		/// MobileXDockResponse, no setting is changed.
		/// </summary>
		public static CrossdockConfigDataDoc GetConfig()
		{
            Cursor.Current = Cursors.WaitCursor;

            CrossdockConfigDataDoc configDoc = new CrossdockConfigDataDoc();
            
            try
            {
                configDoc = m_ConfigProxy.GetCrossdockConfigDataDoc(1033, ConfigurationManager.BusinessUnitId.Value);
                if (configDoc != null)
                {
                    if (configDoc.MobileXDockResponse != null)
                    {

                        // Both branches store the server's value, so a missing preamble clears any
                        // preamble kept from an earlier call.
                        if (configDoc.MobileXDockResponse.MASTER_PREAMBLE != null)
                        {
                            ConfigurationManager.MasterPreamble = configDoc.MobileXDockResponse.MASTER_PREAMBLE;
                        }
                        else
                        {
                            ConfigurationManager.MasterPreamble = null;
                        }
                        ConfigurationManager.AllowAdHocPackages = configDoc.MobileXDockResponse.ALLOW_AD_HOC_PACKAGES;
                        // A missing value falls back to DENY.
                        if (configDoc.MobileXDockResponse.MIXED_MASTER_CONSOL != null)
                        {
                            // Parsing ignores case, so "deny" also maps to DENY. Text that matches
                            // no enum member throws, and the outer catch returns null. The
                            // preamble and ad hoc setting assigned before this line stay changed,
                            // while the fields after it keep their old values.
                            ConfigurationManager.MixedMasterConsol = (ConfigurationManager.MIXED_MASTER_CONSOL)Enum.Parse(typeof(ConfigurationManager.MIXED_MASTER_CONSOL), configDoc.MobileXDockResponse.MIXED_MASTER_CONSOL, true);
                        }
                        else
                        {
                            ConfigurationManager.MixedMasterConsol = ConfigurationManager.MIXED_MASTER_CONSOL.DENY;
                        }
                        ConfigurationManager.PackageNotReceivedVisibility = configDoc.MobileXDockResponse.PACKAGE_NOT_RECEIVED_VISIBILITY;

                        // The warning flags are recomputed from the value list only while
                        // visibility is on. When it is off, WarnOnScan and WarnOnUpload keep their
                        // previous values.
                        if (configDoc.MobileXDockResponse.PACKAGE_NOT_RECEIVED_VISIBILITY)
                        {
                            ConfigurationManager.WarnOnScan = configDoc.MobileXDockResponse.PACKAGE_NOT_RECEIVED_VISIBILITY_WARN_ON_SCAN(configDoc.MobileXDockResponse.PACKAGE_NOT_RECEIVED_VISIBILITY_VALUE_LIST);
                            ConfigurationManager.WarnOnUpload = configDoc.MobileXDockResponse.PACKAGE_NOT_RECEIVED_VISIBILITY_WARN_ON_UPLOAD(configDoc.MobileXDockResponse.PACKAGE_NOT_RECEIVED_VISIBILITY_VALUE_LIST);
                        }


                    }

                }
            }
            catch (Exception ex)
            {
                // Returns null on any failure, including one from the parse above, after part of
                // the settings may already have been updated.
                Utilities.ShowError(ex);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return configDoc;
		}
    }

	#region TrustAllCertificatePolicy 
	/// <summary>
	/// Accepts every server certificate, whatever problem the platform reports.
	/// </summary>
	public class TrustAllCertificatePolicy : ICertificatePolicy
	{
		public TrustAllCertificatePolicy()
		{
		}

		public bool CheckValidationResult(ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, WebRequest req, int problem)
		{
			return true;
		}
	}
	#endregion
}
