/*
 * Drives a handheld receiving screen: it downloads the shipment rows due within a configured date
 * window, records every scan in static lists, and uploads completed shipments as one receipt
 * document. All scan state lives in static fields, so the public static query and scan methods
 * read and change the same lists whichever caller uses them, and the tree-building helpers colour
 * package nodes from that same state. Get Shipments must succeed before Scan, View and Upload are
 * enabled. Each scan dialog that returns OK triggers a recount, and a successful upload clears
 * every list and downloads again. Closing the form, once confirmed, empties all static state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using Elsazo.CF.MatrixMobileXDock.Receipt;

using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
    public partial class Receipt : Form
    {
        /// <summary>
        /// Downloaded document whose ShipmentLite array holds one row per package, which is how
        /// GetTotalPackageCount counts them, and every lookup below walks it. Null until a download
        /// fills it, and reset to null on Get Shipments and on close. Many static helpers read it
        /// without a null check, so they must only run once a download has filled it.
        /// </summary>
        private static Elsazo.MatrixMobile.CF.DomainObjects.ShipmentDocLite m_shipmentReceiptDoc = null;
        /// <summary>
        /// Master labels recorded by ReceiveMaster, each held once because ReceiveMaster checks
        /// Contains before adding. Its Count is the completed-masters figure on screen.
        /// </summary>
        private static System.Collections.ArrayList m_scannedMastersReceipt = new System.Collections.ArrayList();
        /// <summary>
        /// One entry per scanned (shipment id, package id) pair and the main record of progress.
        /// IsPackageReceived, IsShipmentReceived, the partial and complete lists and the green
        /// colouring in the trees all read it.
        /// </summary>
        private static List<ScannedPackages> m_scannedPackagesReceipt = new List<ScannedPackages>();
        /// <summary>
        /// Boxed shipment ids recorded by ReceiveShipment when the id matches no downloaded row.
        /// GetCompleteShipments reads these before looking at package scans.
        /// </summary>
        private static System.Collections.ArrayList m_scannedShipmentsReceipt = new System.Collections.ArrayList();
        /// <summary>
        /// Shipment ids already put into the receipt document during the current upload. It is
        /// cleared again whether the upload fails or succeeds.
        /// </summary>
        private static System.Collections.ArrayList m_uploadedShipmentsReceipt = new System.Collections.ArrayList();
        /// <summary>
        /// References added by ReceiveMaster, one per newly received package, and attached by
        /// shipment id to each ShipmentReceipt on upload. DeleteReference replaces this list with a
        /// copy rather than editing it, so code holding the old instance will not see the removal.
        /// </summary>
        private static List<ShipmentReference> m_shipRefs = new List<ShipmentReference>();
        
        public Receipt()
        {
            InitializeComponent();
        }

        #region Event Handlers
        private void Receipt_Load(object sender, EventArgs e)
        {
            // Restores the saved view mode as a menu checkmark. Any value other than MASTER,
            // including unknown ones, shows Shipment View as checked.
            switch (ConfigurationManager.ReceiptViewMode)
            {
                case ConfigurationManager.RECEIPT_VIEW_MODE.SHIPMENT:
                    miShipmentView.Checked = true;
                    break;
                case ConfigurationManager.RECEIPT_VIEW_MODE.MASTER:
                    miMasterView.Checked = true;
                    break;
                default:
                    miShipmentView.Checked = true;
                    break;
            }

            // Exactly one of the two scan-style items ends up checked. Anything but ONDEMAND
            // counts as Classic, which matches the branch btnScan_Click takes.
            if (ConfigurationManager.ReceiptScanStyle == ConfigurationManager.SCAN_STYLE.ONDEMAND)
            {
                miClassicScan.Checked = false;
                miOnDemandScan.Checked = true;
            }
            else
            {
                miClassicScan.Checked = true;
                miOnDemandScan.Checked = false;
            }

            // Copies the configured diagnostics flag into the diagnostics class before any
            // download runs.
            CF.Diagnostics.StatisticalDiagnostic.ShowDiagnostics = ConfigurationManager.ShowDiagnostics;
        }

        private void MatrixMobileReceipt_Closing(object sender, CancelEventArgs e)
        {
            // Unsaved package scans take priority over a merely downloaded list, so at most one of
            // the two warnings is shown. Yes is the default button, and answering No cancels the
            // close and leaves all state as it is.
            if (m_scannedPackagesReceipt.Count > 0)
            {
                if (MessageBox.Show("There are unsaved scans.\n\nAre you sure you want to exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (m_shipmentReceiptDoc != null && m_shipmentReceiptDoc.ShipmentLite != null && m_shipmentReceiptDoc.ShipmentLite.Length > 0)
            {
                if (MessageBox.Show("There are shipments pending scanning.\n\nAre you sure you want to exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // Static fields outlive this form instance, so they are emptied here. Without this
            // step the next Receipt form would start with the old download and scans.
            m_shipmentReceiptDoc = null;
            m_scannedMastersReceipt.Clear();
            m_scannedPackagesReceipt.Clear();
            m_scannedShipmentsReceipt.Clear();
            m_uploadedShipmentsReceipt.Clear();
            m_shipRefs.Clear();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            // Close raises Closing, so the unsaved-scan prompt still applies when leaving through
            // the menu.
            Close();
        }

        private void miClearScans_Click(object sender, EventArgs e)
        {
            // No is the default button here, so a stray Enter keeps the scans. The download itself
            // is kept; only the scan lists and references are emptied, and then the counts are
            // redrawn.
            if (MessageBox.Show("Are you sure you want to clear all scans?", "Clear Scans", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                m_scannedMastersReceipt.Clear();
                m_scannedPackagesReceipt.Clear();
                m_scannedShipmentsReceipt.Clear();
                m_uploadedShipmentsReceipt.Clear();
                m_shipRefs.Clear();

                UpdateDisplayCounts();
            }
        }

        private void miShipmentView_Click(object sender, EventArgs e)
        {
            miShipmentView.Checked = true;
            miMasterView.Checked = false;
            // The choice is saved at once so the next Receipt_Load restores it.
            // UpdateDisplayCounts disables both view items while any scans exist, so the mode
            // cannot change in the middle of scanning.
            ConfigurationManager.ReceiptViewMode = ConfigurationManager.RECEIPT_VIEW_MODE.SHIPMENT;
            ConfigurationManager.SaveConfig();
        }

        private void miMasterView_Click(object sender, EventArgs e)
        {
            miShipmentView.Checked = false;
            miMasterView.Checked = true;
            ConfigurationManager.ReceiptViewMode = ConfigurationManager.RECEIPT_VIEW_MODE.MASTER;
            ConfigurationManager.SaveConfig();
        }

        private void miUploadStatus_Click(object sender, EventArgs e)
        {
            // The dialog is shown modally and disposed by the using block. Its result is not acted
            // on.
            using (UploadStatus statusForm = new UploadStatus())
            {
                if (statusForm.ShowDialog() == DialogResult.OK)
                {
                }
            }
        }

        private void miClassicScan_Click(object sender, EventArgs e)
        {
            miOnDemandScan.Checked = false;
            miClassicScan.Checked = true;
            // Saved immediately. btnScan_Click reads the stored style on each press, so the next
            // scan uses it.
            ConfigurationManager.ReceiptScanStyle = ConfigurationManager.SCAN_STYLE.CLASSIC;
            ConfigurationManager.SaveConfig();
        }

        private void miOnDemand_Click(object sender, EventArgs e)
        {
            miOnDemandScan.Checked = true;
            miClassicScan.Checked = false;
            ConfigurationManager.ReceiptScanStyle = ConfigurationManager.SCAN_STYLE.ONDEMAND;
            ConfigurationManager.SaveConfig();
        }

        private void btnGetShipments_Click(object sender, EventArgs e)
        {
            // A new download would replace the rows the scans refer to, so it is refused while any
            // package or whole-shipment scan is pending.
            if (m_scannedPackagesReceipt.Count > 0 || m_scannedShipmentsReceipt.Count > 0)
            {
                MessageBox.Show("There are existing receipts that have not been processed!  Either receive the shipments or clear them.", "Existing Receipts", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            else if (!Controller.ServerStatus(true))
            {
                MessageBox.Show("No connection available!", "No Connection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            else
            {
                // The buttons are disabled first so that they stay disabled if the download comes
                // back empty. Only the success branch turns them on again.
                btnScan.Enabled = false;
                btnView.Enabled = false;
                btnUpload.Enabled = false;

                m_scannedMastersReceipt.Clear();
                m_scannedPackagesReceipt.Clear();
                m_scannedShipmentsReceipt.Clear();
                m_uploadedShipmentsReceipt.Clear();

                // The old document is dropped before the call, so if the call returns null the
                // screen shows blank counts rather than stale ones.
                m_shipmentReceiptDoc = null;
                CF.Diagnostics.StatisticalDiagnostic.AddDiagonisticTest("GetShipmentsToReceived");
                CF.Diagnostics.StatisticalDiagnostic.Start("GetShipmentsToReceived", null);

                // Requests a window centred on now. With DownloadDays of 3 the range runs from
                // three days ago to three days ahead.
                m_shipmentReceiptDoc = Controller.GetShipmentsToBeReceived(DateTime.Now.AddDays(-ConfigurationManager.DownloadDays), DateTime.Now.AddDays(ConfigurationManager.DownloadDays));

                CF.Diagnostics.StatisticalDiagnostic.End("GetShipmentsToReceived", null);
                CF.Diagnostics.StatisticalDiagnostic.DisplayDiagnostics("GetShipmentsToReceived");

                // A null document, a null array and an empty array are all treated as no
                // shipments.
                if (m_shipmentReceiptDoc != null && m_shipmentReceiptDoc.ShipmentLite != null && m_shipmentReceiptDoc.ShipmentLite.Length > 0)
                {
                    btnGetShipments.Enabled = true;
                    btnScan.Enabled = true;
                    btnView.Enabled = true;
                    btnUpload.Enabled = true;

                    UpdateDisplayCounts();

                    // The timer is started before the modal box opens. Its Interval is 5000 ms and
                    // its tick closes the box titled Complete, so the message dismisses itself if
                    // the user does not.
                    timerCloseMessageBox.Enabled = true;
                    // The number reported is the count of downloaded rows, which the screen shows
                    // as packages, not the distinct shipment count.
                    MessageBox.Show("Download complete!\n\nThere were " + m_shipmentReceiptDoc.ShipmentLite.Length.ToString() + " packages downloaded!", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    // Counts are redrawn here too, so the labels go blank after an empty download.
                    UpdateDisplayCounts();

                    MessageBox.Show("No shipments found!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // Refuses to open a scanner when no rows have been downloaded.
            if (m_shipmentReceiptDoc == null || m_shipmentReceiptDoc.ShipmentLite.Length == 0)
            {
                MessageBox.Show("No shipments are available to scan!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            else
            {
                // The stored scan style picks the dialog. Either kind triggers a recount only when
                // it returns OK, so a cancelled dialog leaves the labels unrefreshed.
                if (ConfigurationManager.ReceiptScanStyle == ConfigurationManager.SCAN_STYLE.ONDEMAND)
                {
                    using (OnDemandScanning form = new OnDemandScanning())
                    {
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            UpdateDisplayCounts();
                        }
                    }
                }
                else
                {
                    using (Scanning form = new Scanning())
                    {
                        if (form.ShowDialog() == DialogResult.OK)
                        {
                            UpdateDisplayCounts();
                        }
                    }
                }
            }
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            if (m_shipmentReceiptDoc == null || m_shipmentReceiptDoc.ShipmentLite.Length == 0)
            {
                MessageBox.Show("No shipments are available to view!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
            else
            {
                // Opens the shipment browser modally. Its result is not used, and the counts are
                // not redrawn afterwards.
                using (Shipments form = new Shipments())
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                    }
                }
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            // Partial shipments, those with at least one scanned package but not all, are never
            // uploaded, so the user must agree to send only the complete ones. No is the default
            // answer.
            List<ShipmentLite> partialShipments = GetPartialShipments();

            if (partialShipments.Count > 0)
            {
                if (MessageBox.Show("There are partial scanned shipments, do you want to continue uploading only the completed shipments?", "Continue Sending", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            // Computed after the prompt. See GetCompleteShipments for how whole-shipment scans
            // take precedence over package scans.
            List<ShipmentLite> completeShipments = GetCompleteShipments();

            // Checked before the server call so that an empty document is never sent.
            if (completeShipments.Count == 0)
            {
                MessageBox.Show("There are no shipment receipts to be processed!  Please receive some shipments to continue.", "No Receipts", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // The connection is tested only after the lists are settled, so a missing connection
            // leaves all scans in place.
            if (!Controller.ServerStatus(true))
            {
                MessageBox.Show("No connection available!", "No Connection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // The progress steps are fixed at 10, 20, 70 and 90 out of 100 and mark stages of the
            // upload.
            progressBarUpload.Value = 10;
            progressBarUpload.Maximum = 100;
            panelProgress.Visible = true;
            ShipmentReceiptDoc receiptDoc = new ShipmentReceiptDoc();

            // Document header: user name and device id identify the sender, and the source type is
            // a fixed number set on every upload.
            receiptDoc.AUTHOR = MatrixMobileXDock.CurrentUserName;
            receiptDoc.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
            receiptDoc.SOURCE_TYPE_ID = 100033;

            List<ShipmentReceipt> shipmentReceipts = new List<ShipmentReceipt>();

            foreach (ShipmentLite receivedShipment in completeShipments)
            {
                // This skip keeps each EM_SHIPMENT_ID to a single ShipmentReceipt in the document.
                if (m_uploadedShipmentsReceipt.Contains(receivedShipment.EM_SHIPMENT_ID))
                    continue;

                // Business unit, customer and cost centre come from the downloaded document, so
                // all receipts in one upload share them. The time stamp is the device clock at
                // upload.
                ShipmentReceipt re = new ShipmentReceipt
                {
                    BUSINESS_UNIT_ID = m_shipmentReceiptDoc.BUSINESS_UNIT_ID,
                    CUSTOMER_ID = m_shipmentReceiptDoc.CUSTOMER_ID,
                    COST_CENTER_CODE = m_shipmentReceiptDoc.COST_CENTER,
                    STOP_DETAIL_INSTANCE_ID = receivedShipment.STOP_DETAIL_INSTANCE_ID,
                    EM_SHIPMENT_ID = receivedShipment.EM_SHIPMENT_ID,
                    SHIPMENT_DATETIME = DateTime.Now,
                };

                // Attaches every stored reference for this shipment id, which come from
                // ReceiveMaster. A shipment with none gets an empty array.
                re.References = m_shipRefs
                    .Where(r => r.EM_SHIPMENT_ID == receivedShipment.EM_SHIPMENT_ID)
                    .ToArray();

                shipmentReceipts.Add(re);

                m_uploadedShipmentsReceipt.Add(receivedShipment.EM_SHIPMENT_ID);
            }

            receiptDoc.SHIPMENT_RECEIPTS = shipmentReceipts.ToArray();

            progressBarUpload.Value = 20;

            // Sends all receipts in one call, and the result is a single flag for the whole
            // document.
            if (!Controller.ReceiveFullShipments(receiptDoc))
            {
                // Nothing was received, so the scans stay for another upload.
                m_uploadedShipmentsReceipt.Clear();
                panelProgress.Visible = false;
                return;
            }

            progressBarUpload.Value = 70;

            // The number reported is the size of the complete list computed above.
            MessageBox.Show("Upload complete!\n\nThere were " + completeShipments.Count.ToString() + " shipments uploaded!", "Upload Complete", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

            // All scans are dropped after success, including packages of partial shipments the
            // user chose to leave out, so those must be scanned again after the new download.
            m_scannedMastersReceipt.Clear();
            m_scannedPackagesReceipt.Clear();
            m_scannedShipmentsReceipt.Clear();
            m_uploadedShipmentsReceipt.Clear();
            m_shipRefs.Clear();

            progressBarUpload.Value = 90;

            // Reloads the list with null arguments, which the handler does not read. Because the
            // lists were just emptied, its pending-receipt guard passes, but it still checks the
            // connection and may show its own messages while the progress panel is up.
            btnGetShipments_Click(null, null);

            panelProgress.Visible = false;
        }
        #endregion

        #region Private and Public Methods
        /// <summary>
        /// Recomputes every count label from the static state. Each Get call walks the downloaded
        /// rows again, and the wait cursor covers that work.
        /// </summary>
        private void UpdateDisplayCounts()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (m_shipmentReceiptDoc != null && m_shipmentReceiptDoc.ShipmentLite != null)
            {
                // Total shipments counts distinct ids because several rows can share one. Rows for
                // shipment 5 with packages 1 and 2, plus a row for shipment 6, give 2.
                lblTotalShipments.Text = GetAllShipments().Select(s => s.EM_SHIPMENT_ID).Distinct().Count().ToString();
                // Masters counts distinct non-null labels, while packages counts every row.
                lblTotalMasters.Text = GetTotalMasterCount().ToString();
                lblTotalPackages.Text = GetTotalPackageCount().ToString();

                lblPartialShipments.Text = GetPartialShipments().Count().ToString();
                // Completed shipments come from GetCompleteShipments, so while any whole-shipment
                // id is scanned the package-based fallback is not counted.
                lblCompleteShipments.Text = GetCompleteShipmentsCount().ToString();
                // Complete masters and complete packages are raw list sizes.
                lblCompleteMasters.Text = m_scannedMastersReceipt.Count.ToString();
                lblCompletePackages.Text = m_scannedPackagesReceipt.Count().ToString();

                // View-mode switching stays locked while any scan exists, until the scans are
                // cleared or uploaded.
                if (m_scannedMastersReceipt.Count > 0 || m_scannedPackagesReceipt.Count > 0 || m_scannedShipmentsReceipt.Count > 0)
                {
                    miMasterView.Enabled = false;
                    miShipmentView.Enabled = false;
                }
                else
                {
                    miMasterView.Enabled = true;
                    miShipmentView.Enabled = true;
                }
            }
            else
            {
                // Without a download every label is blank and both view modes can be chosen.
                lblTotalShipments.Text = "";
                lblTotalMasters.Text = "";
                lblTotalPackages.Text = "";

                lblPartialShipments.Text = "";
                lblCompleteShipments.Text = "";
                lblCompleteMasters.Text = "";
                lblCompletePackages.Text = "";

                miMasterView.Enabled = true;
                miShipmentView.Enabled = true;
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Requires a downloaded document; counts the distinct master labels across all rows.
        /// </summary>
        public static int GetTotalMasterCount()
        {
            List<string> masters = GetMasters();
            return masters.Count;
        }

        /// <summary>
        /// Counts rows, one per package, and requires a downloaded document.
        /// </summary>
        public static int GetTotalPackageCount()
        {
            return m_shipmentReceiptDoc.ShipmentLite.Count();
        }

        public static int GetCompleteShipmentsCount()
        {
            List<ShipmentLite> complete = GetCompleteShipments();
            return complete.Count;
        }

        public static List<ShipmentLite> GetAllShipments()
        {
            List<ShipmentLite> shipments = new List<ShipmentLite>();

            if (m_shipmentReceiptDoc != null && m_shipmentReceiptDoc.ShipmentLite != null)
            {
                // Copies the row array into a new list, so callers may change the list without
                // touching the document. The list is empty when nothing is downloaded.
                shipments = new List<ShipmentLite>(m_shipmentReceiptDoc.ShipmentLite);
            }

            return shipments;
        }

        /// <summary>
        /// Lists rows whose shipment has no scanned package at all. The result holds one entry per
        /// row, so a shipment with three package rows appears three times.
        /// </summary>
        public static List<ShipmentLite> GetNotScannedShipments()
        {
            List<ShipmentLite> orphanShipments = new List<ShipmentLite>();

            foreach (ShipmentLite shipment in GetAllShipments())
            {
                bool received = false;
                List<ShipmentLite> packages = GetPackagesForShipment(shipment.EM_SHIPMENT_ID);

                // When the id has rows, any one scanned package counts as touched. The
                // whole-shipment list is consulted only when the id has no rows.
                if (packages.Count > 0)
                {
                    foreach (ShipmentLite package in packages)
                    {
                        if (IsPackageReceived(shipment.EM_SHIPMENT_ID, package.PACKAGE_ID))
                        {
                            received = true;
                            break;
                        }
                    }
                }
                else
                {
                    if (m_scannedShipmentsReceipt.Contains(shipment.EM_SHIPMENT_ID))
                    {
                        received = true;
                    }
                }

                if (!received)
                {
                    orphanShipments.Add(shipment);
                }
            }

            return orphanShipments;
        }

        public static List<ShipmentLite> GetPartialShipments()
        {
            List<ShipmentLite> partialShipments = new List<ShipmentLite>();
            // Tracks ids already added so that each partial shipment appears once, however many of
            // its packages were scanned. Example: shipment 7 has packages 1, 2 and 3, and packages
            // 1 and 2 are scanned. Both scans point at 7, 7 is not fully received, and one row for
            // 7 is returned.
            List<int> emPartialIds = new List<int>();

            foreach (ScannedPackages package in m_scannedPackagesReceipt)
            {
                if (!IsShipmentReceived(package.EM_SHIPMENT_ID))
                {
                    if (!emPartialIds.Contains(package.EM_SHIPMENT_ID))
                    {
                        emPartialIds.Add(package.EM_SHIPMENT_ID);
                        // GetShipmentsById returns the first row for the id, which stands for the
                        // whole shipment. It is null if the scan's id is not in the download.
                        partialShipments.Add(GetShipmentsById(package.EM_SHIPMENT_ID));
                    }
                }

            }

            return partialShipments;
        }

        /// <summary>
        /// Complete shipments come from whole-shipment scans first. Only when none of those match a
        /// downloaded row does it fall back to the shipments whose packages are all scanned.
        /// </summary>
        public static List<ShipmentLite> GetCompleteShipments()
        {
            List<ShipmentLite> completeShipments = new List<ShipmentLite>();
            List<ShipmentLite> all_shipments = GetAllShipments();

            // Ids in the whole-shipment list that match no downloaded row are dropped here. For
            // ids that do match, the first row with that id is used.
            foreach (int shipment_id in m_scannedShipmentsReceipt)
            {
                ShipmentLite shipment = all_shipments.Find(item => item.EM_SHIPMENT_ID == shipment_id);
                if (shipment != null)
                {
                    completeShipments.Add(shipment);
                }
            }

            // The fallback lists each fully scanned shipment once, however many of its packages
            // were scanned.
            if (completeShipments.Count == 0)
            {
                // Example: shipment 7 with packages 1 and 2 both scanned gives two scan entries.
                // The first adds the row for 7, and the second finds that row already in the list.
                // If package 2 were missing, IsShipmentReceived would fail and 7 would be left
                // out.
                foreach (ScannedPackages package in m_scannedPackagesReceipt)
                {
                    ShipmentLite shipment = all_shipments.Find(item => item.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);

                    if (shipment != null && IsShipmentReceived(shipment.EM_SHIPMENT_ID) && !completeShipments.Contains(shipment))
                    {
                        completeShipments.Add(shipment);
                    }
                }

            }

            return completeShipments;
        }

        public static List<string> GetMasters()
        {
            // Rows with no master are skipped; the labels are sorted, then duplicates are removed.
            IEnumerable<string> masters = m_shipmentReceiptDoc.ShipmentLite
                .Where(p => !p.MASTER_LABELIsNull)
                .OrderBy(p => p.MASTER_LABEL)
                .Select(p => p.MASTER_LABEL)
                .Distinct();

            return masters.ToList<string>();
        }

        public static List<string> getMastersFromScannedShipments()
        {
            // Same as GetMasters but over the complete shipments only, so it follows the
            // precedence rules of GetCompleteShipments.
            List<ShipmentLite> completed = GetCompleteShipments();


            var mastersA = from p in completed
                           where !p.MASTER_LABELIsNull
                           orderby p.MASTER_LABEL
                           select p.MASTER_LABEL;

            //Get distinct master labels
            var mastersB = mastersA.Distinct();

            //Return them as a list
            return mastersB.ToList<string>();
        }

        public static List<int> GetDestinationEntitiesForMaster(string MasterLabel)
        {
            // Distinct destination ids across every row that carries the master label.
            var ultimate = from p in GetShipmentsForMaster(MasterLabel)
                           orderby p.ULTIMATE_DEST_ID
                           select p.ULTIMATE_DEST_ID;

            var dest = ultimate.Distinct();

            return dest.ToList<int>();
        }

        public static bool IsMixedMaster(string MasterLabel)
        {
            List<int> destIds = GetDestinationEntitiesForMaster(MasterLabel);

            // A master is mixed when its rows point at more than one destination. Destinations 4,
            // 4 and 9 give two distinct ids, so the result is true.
            if (destIds.Count > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static string GetDestinationNameForMaster(string MasterLabel)
        {
            List<ShipmentLite> shipments = GetShipmentsForMaster(MasterLabel);
    
            if (shipments.Count > 0)
            {
                // Uses the first row's destination, even when the master is mixed. Returns N/A
                // when the label matches no row.
                ShipmentLite shipment = shipments[0];
                return (shipment.ULTIMATE_DEST_ALIAS + " - " + shipment.ULTIMATE_DEST_NAME);
            }
            else
            {
                return "N/A";
            }
        }

        public static ShipmentLite GetShipmentsById(int EMShipmentId)
        {
            // Returns the first row with the id, or null. Requires a downloaded document.
            foreach (ShipmentLite shipment in m_shipmentReceiptDoc.ShipmentLite)
            {
                if (shipment.EM_SHIPMENT_ID == EMShipmentId)
                {
                    return shipment;
                }
            }
            return null;
        }

        public static List<ShipmentLite> GetShipmentsForMaster(string MasterLabel)
        {
            List<ShipmentLite> shipments = new List<ShipmentLite>();

            foreach (ShipmentLite shipment in m_shipmentReceiptDoc.ShipmentLite)
            {
                // Labels match by exact, case-sensitive string equality.
                if (shipment.MASTER_LABEL == MasterLabel)
                {
                    shipments.Add(shipment);
                }
            }

            return shipments;
        }

        public static List<int> GetDestinations()
        {
            // Every row's destination id, sorted and then de-duplicated.
            var dests = from p in m_shipmentReceiptDoc.ShipmentLite
                        orderby p.ULTIMATE_DEST_ID
                        select p.ULTIMATE_DEST_ID;

            var destinations = dests.Distinct();

            return destinations.ToList<int>();
        }

        public static List<ShipmentLite> GetShipmentsForDestination(int DestinationID)
        {
            List<ShipmentLite> destinations = new List<ShipmentLite>();

            foreach (ShipmentLite shipment in m_shipmentReceiptDoc.ShipmentLite)
            {
                if (shipment.ULTIMATE_DEST_ID == DestinationID)
                {
                    destinations.Add(shipment);
                }
            }

            return destinations;
        }

        public static List<ShipmentLite> GetPackagesForShipment(int EMShipmentId)
        {
            List<ShipmentLite> packages = new List<ShipmentLite>();

            // The rows sharing the shipment id are that shipment's packages. The list is empty
            // when the id is not in the download.
            foreach (ShipmentLite package in m_shipmentReceiptDoc.ShipmentLite)
            {
                if (package.EM_SHIPMENT_ID == EMShipmentId)
                {
                    packages.Add(package);
                }
            }

            return packages;
        }

        public static List<ShipmentLite> GetPackagesForMaster(string MasterLabel)
        {
            IEnumerable<ShipmentLite> packages;
            // Get master packages only.
            packages = m_shipmentReceiptDoc.ShipmentLite.Where(p => p.MASTER_LABEL == MasterLabel);

            return packages.ToList<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
        }

        public static List<ShipmentLite> GetPackagesNonMaster()
        {
            IEnumerable<ShipmentLite> packages;
            // Get loose packages only.
            packages = m_shipmentReceiptDoc.ShipmentLite.Where(p => p.MASTER_LABELIsNull == true);

            return packages.ToList<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
        }

        public static List<ShipmentLite> GetScannedPackagesNonMaster()
        {
            IEnumerable<ShipmentLite> packages;
            // Get loose packages only.
            packages = GetCompleteShipments().Where(p => p.MASTER_LABELIsNull == true);

            return packages.ToList<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
        }

        public static Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite GetShipmentByPackageNumber(string PackageNumber)
        {
            Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite result = null;

            // Tries three keys in order for each row before moving to the next row: package label,
            // then shipment id number, then package id as text. The first row matching any key
            // wins. If row A's shipment id number equals the scan and a later row B's package
            // label does too, A is returned.
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite package in m_shipmentReceiptDoc.ShipmentLite)
            {
                if (!package.PACKAGE_LABELIsNull && PackageNumber == package.PACKAGE_LABEL)
                {
                    result = package;
                    break;
                }
                else if (!package.SHIPMENT_ID_NUMBERIsNull && PackageNumber == package.SHIPMENT_ID_NUMBER)
                {
                    result = package;
                    break;
                }
                else if (PackageNumber == package.PACKAGE_ID.ToString())
                {
                    result = package;
                    break;
                }
                
            }

            // Null when no row matches any key.
            return result;
        }

        /// <summary>
        /// Adds a scanned entry for every package of the shipment not yet scanned. Shipments with
        /// no package rows are recorded by id instead.
        /// </summary>
        public static void ReceiveShipment(int EMShipmentId)
        {
            List<ShipmentLite> packages = GetPackagesForShipment(EMShipmentId);

            if (packages.Count > 0)
            {
                foreach (ShipmentLite package in packages)
                {
                    // The IsPackageReceived check keeps a repeated ReceiveShipment from adding
                    // duplicate entries. No references are written here, unlike in ReceiveMaster.
                    if (!IsPackageReceived(EMShipmentId, package.PACKAGE_ID))
                        m_scannedPackagesReceipt.Add(new ScannedPackages(EMShipmentId, package.PACKAGE_ID));
                }
            }
            else
            {
                // Added without a duplicate check, so receiving the same unmatched id twice stores
                // it twice.
                m_scannedShipmentsReceipt.Add(EMShipmentId);
            }
        }

        public static bool IsShipmentReceived(int EMShipmentId)
        {
            List<ShipmentLite> packages = GetPackagesForShipment(EMShipmentId);

            // Starts true, so an id with no rows counts as fully received. Example: for shipment 7
            // with packages 1 and 2 and only (7,1) scanned, the loop returns false at package 2.
            bool fullyReceived = true;
            foreach (ShipmentLite package in packages)
            {
                if (!IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                {
                    fullyReceived = false;
                    break;
                }
            }
            return fullyReceived;
        }

        public static void ClearReceivedShipment(int EMShipmentId)
        {
            // Removes every scanned package of the shipment and any reference ReceiveMaster wrote
            // for it, then drops the id from the whole-shipment list. ArrayList.Remove takes out
            // only the first occurrence of the id.
            List<ShipmentLite> packages = GetPackagesForShipment(EMShipmentId);

            if (packages.Count > 0)
            {
                foreach (ShipmentLite package in packages)
                {
                    if (IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                    {
                        ClearReceivedPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
                        DeleteReference(package);
                    }
                }
            }

            m_scannedShipmentsReceipt.Remove(EMShipmentId);
        }

        public static void ReceivePackage(int EMShipmentId, int EMShipmentPackageId)
        {
            // Adds without checking for an existing entry. Callers such as ReceiveMaster check
            // IsPackageReceived first.
            m_scannedPackagesReceipt.Add(new ScannedPackages(EMShipmentId, EMShipmentPackageId));
        }

        public static bool IsPackageReceived(int EMShipmentId, int EMShipmentPackageId)
        {
            // Linear scan of all scanned entries. Many helpers call it once per package row, so
            // the cost grows with rows times scans.
            foreach (ScannedPackages scannedPackage in m_scannedPackagesReceipt)
            {
                if (scannedPackage.EM_SHIPMENT_ID == EMShipmentId && scannedPackage.EM_SHIPMENT_PACKAGE_ID == EMShipmentPackageId)
                {
                    return true;
                }
            }
            return false;
        }

        public static void ClearReceivedPackage(int EMShipmentId, int EMShipmentPackageId)
        {
            // Walks backward so that removing an entry does not shift the indexes still to be
            // visited. Every matching entry is removed, not just the first.
            for (int i = m_scannedPackagesReceipt.Count - 1; i >= 0; --i)
            {
                if (m_scannedPackagesReceipt[i].EM_SHIPMENT_ID == EMShipmentId && m_scannedPackagesReceipt[i].EM_SHIPMENT_PACKAGE_ID == EMShipmentPackageId)
                {
                    m_scannedPackagesReceipt.Remove(m_scannedPackagesReceipt[i]);
                }
            }
        }

        public static bool IsMasterReceived(string MasterLabel)
        {
            // A master counts as received only once ReceiveMaster has recorded its label, however
            // many of its packages are scanned.
            if (m_scannedMastersReceipt.Contains(MasterLabel))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void ReceiveMaster(string MasterLabel)
        {
            //! Receive all packages. It is possible that only one package was scanned by the clerk in order to 
            //! SET the master.  The user might not have scanned all the rest of the packages under this master.

            List<ShipmentLite> packages = GetPackagesForMaster(MasterLabel);
            // Every unscanned package under the label is received and gets a reference. Packages
            // already scanned are left alone, so repeating the call adds nothing.
            if (packages.Count > 0)
            {
                foreach (ShipmentLite package in packages)
                {
                    if (!IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                    {
                        ReceivePackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
                        AddReference(package);
                    }
                }
            }

            // The label is added once, even if ReceiveMaster runs again.
            if (!m_scannedMastersReceipt.Contains(MasterLabel))
            {
                m_scannedMastersReceipt.Add(MasterLabel);
            }
        }

        public static void ClearReceivedMaster(string MasterLabel)
        {
            List<ShipmentLite> packages = GetPackagesForMaster(MasterLabel);
            if (packages.Count > 0)
            {
                foreach (ShipmentLite package in packages)
                {
                    // Reverses ReceiveMaster: it clears each scanned package under the label and
                    // its reference, including packages that were scanned one by one before the
                    // master was set.
                    if (IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                    {
                        ClearReceivedPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
                        DeleteReference(package);
                    }
                }
            }

            m_scannedMastersReceipt.Remove(MasterLabel);
        }

        public static void AddReference(Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite package)
        {
            ShipmentReference shipRef = new ShipmentReference();

            shipRef.EM_SHIPMENT_ID = package.EM_SHIPMENT_ID;
            // The text comes from ReferenceNumber, so DeleteReference can find this entry again by
            // rebuilding the same string.
            shipRef.REFERENCE_NUMBER = ReferenceNumber(package);
            shipRef.REFERENCE_TYPE_ID = 100718;

            m_shipRefs.Add(shipRef);
        }

        private static string ReferenceNumber(ShipmentLite package)
        {
            // The trailing space is part of the text, so DeleteReference only matches strings
            // built by this same method.
            return string.Format("Package {0} received for Master {1} ", package.PACKAGE_LABEL, package.MASTER_LABEL);
        }

        /// <summary>
        /// Removes the reference written for this package. Nothing happens when none exists.
        /// </summary>
        public static void DeleteReference(Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite package)
        {
            ShipmentReference refPackage;
            List<ShipmentReference> references;

            string referenceNumber = ReferenceNumber(package);
            // Matches on shipment id plus the rebuilt text and takes the first hit, so one call
            // removes at most one reference.
            refPackage = m_shipRefs.FirstOrDefault(r => r.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID && r.REFERENCE_NUMBER == referenceNumber);

            if (refPackage != null)
            {
                // Removes the reference from a fresh copy, then points the field at the copy.
                references = new List<ShipmentReference>();
                references.AddRange(m_shipRefs);
                references.Remove(refPackage);
                m_shipRefs = references;
            }
           
        }


        /// <summary>
        /// Builds one tree branch labelled with the list size. Each row in the list becomes a
        /// shipment node, and under it go all rows sharing its shipment id. Each row is stored in
        /// its node's Tag so it can be read back from a selected node. Scanned packages show green,
        /// the others black.
        /// </summary>
        public static void DisplayShipments(TreeView tvShipments, string nodeDescription, List<ShipmentLite> shipments, bool expanded)
        {
            //! Insert Shipments
            TreeNode root = new TreeNode(nodeDescription + " (" + shipments.Count.ToString() + "):");

            foreach (ShipmentLite shipment in shipments)
            {
                TreeNode child = new TreeNode("SID: " + shipment.SHIPMENT_ID_NUMBER);
                child.Tag = shipment;

                List<ShipmentLite> packages = GetPackagesForShipment(shipment.EM_SHIPMENT_ID);

                foreach (ShipmentLite package in packages)
                {
                    TreeNode grandChild;

                    if (package.PACKAGE_LABELIsNull)
                    {
                        grandChild = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
                    }
                    else
                    {
                        grandChild = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
                    }

                    grandChild.Tag = package;

                    if (IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                    {
                        grandChild.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        grandChild.ForeColor = System.Drawing.Color.Black;
                    }

                    child.Nodes.Add(grandChild);
                }

                root.Nodes.Add(child);
            }

            tvShipments.Nodes.Add(root);
            // Only this new root is expanded, and only when asked.
            if (expanded) 
            { 
                root.Expand(); 
            }
        }

        /// <summary>
        /// Fills nodes supplied by the caller: one child per master holding its package rows, then
        /// the loose rows placed directly under rootLoose. Node colours follow IsPackageReceived,
        /// as in DisplayShipments.
        /// </summary>
        public static void DisplayMasters(TreeView tvShipments, TreeNode root, List<string> masters, TreeNode rootLoose, List<ShipmentLite> loosePackages)
        {
            //! Insert Masters
            foreach (string m in masters)
            {
                List<ShipmentLite> packages = GetPackagesForMaster(m);

                TreeNode child = new TreeNode("Master: " + m + " (" + packages.Count.ToString() + ")");
                child.Tag = m;

                foreach (ShipmentLite package in packages)
                {
                    TreeNode grandChild;

                    if (package.PACKAGE_LABELIsNull)
                    {
                        grandChild = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
                    }
                    else
                    {
                        grandChild = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
                    }

                    grandChild.Tag = package;

                    if (IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                    {
                        grandChild.ForeColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        grandChild.ForeColor = System.Drawing.Color.Black;
                    }

                    child.Nodes.Add(grandChild);
                }

                Utilities.HighLightTreeNodeValidated(child);

                root.Nodes.Add(child);
            }

            foreach (ShipmentLite package in loosePackages)
            {
                TreeNode grandChild;

                if (package.PACKAGE_LABELIsNull)
                {
                    grandChild = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
                }
                else
                {
                    grandChild = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
                }

                grandChild.Tag = package;

                if (IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                {
                    grandChild.ForeColor = System.Drawing.Color.Green;
                }
                else
                {
                    grandChild.ForeColor = System.Drawing.Color.Black;
                }

                rootLoose.Nodes.Add(grandChild);
            }

            tvShipments.Nodes.Add(root);
            tvShipments.Nodes.Add(rootLoose);
            // Expands whichever node is first in the tree, which is root only when the tree was
            // empty before this call.
            tvShipments.Nodes[0].Expand();
        }

        /// <summary>
        /// Builds destination, shipment and package levels under a root supplied by the caller.
        /// </summary>
        public static void DisplayDestinations(TreeView tvShipments, TreeNode root, List<int> destinations)
        {
            foreach (int d in destinations)
            {
                List<ShipmentLite> shipments = GetShipmentsForDestination(d);

                string ultAlias = null;
                string ultName = null;

                // The alias and name come from the last row for the destination, in array order.
                foreach (ShipmentLite shipment in shipments)
                {
                    if (shipment.ULTIMATE_DEST_ID == d)
                    {
                        ultAlias = shipment.ULTIMATE_DEST_ALIAS.ToString();
                        ultName = shipment.ULTIMATE_DEST_NAME.ToString();
                    }
                }

                TreeNode child = new TreeNode("Dest: " + ultAlias + " - " + ultName);
                child.Tag = d;

                foreach (ShipmentLite shipment in shipments)
                {
                    TreeNode grandChild = new TreeNode("SID: " + shipment.SHIPMENT_ID_NUMBER);
                    grandChild.Tag = shipment;

                    List<ShipmentLite> packages = GetPackagesForShipment(shipment.EM_SHIPMENT_ID);

                    foreach (ShipmentLite package in packages)
                    {
                        TreeNode grandGrandChild;
                        if (package.PACKAGE_LABELIsNull)
                        {
                            grandGrandChild = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
                        }
                        else
                        {
                            grandGrandChild = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
                        }

                        grandGrandChild.Tag = package;

                        if (IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID))
                        {
                            grandGrandChild.ForeColor = System.Drawing.Color.Green;
                        }
                        else
                        {
                            grandGrandChild.ForeColor = System.Drawing.Color.Black;
                        }

                        grandChild.Nodes.Add(grandGrandChild);
                    }

                    child.Nodes.Add(grandChild);
                }

                root.Nodes.Add(child);
            }

            tvShipments.Nodes.Add(root);
            // As in DisplayMasters, the first node in the tree is expanded.
            tvShipments.Nodes[0].Expand();
        }
        #endregion

        private void timerCloseMessageBox_Tick(object sender, EventArgs e)
        {
            // Closes the download message box by its title. The timer is then turned off, so it
            // fires once per download.
            Utilities.CloseMessageBox("Complete");
            timerCloseMessageBox.Enabled = false;
        }
    }
}
