/*
 * Downloads a set of package rows for consolidation from the server, keeps them in one static
 * field, and shows counts derived from them: masters, mixed masters, distinct shipments, packages
 * and packages with no master. Get Shipments must run first; it fills the field and enables the
 * four pallet buttons, each of which opens a modal form and recounts when that form returns OK.
 * The public static helpers query and change the same rows, so they work only while the field is
 * set, which is between a download and the closing of the form, which resets it. Rows are grouped
 * by MASTER_LABEL for pallets and by EM_SHIPMENT_ID for shipments, and ULTIMATE_DEST_ID decides
 * whether a master is mixed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF;

namespace Elsazo.CF.MatrixMobileXDock.Palletize {
    public class Palletize : System.Windows.Forms.Form {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnGetShipments;
        private System.Windows.Forms.Button btnDepalletize;
        private System.Windows.Forms.Label lblTotalShipments;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnPalletize;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblTotalPackages;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.Button btnModifyPallet;
        private System.Windows.Forms.Button btnCombinePallet;
        private System.Windows.Forms.Label lblTotalMasters;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblLoosePackages;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.LinkLabel lblMixedMasters;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Timer timerCloseMessageBox;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shared by every instance and by all the static helpers below; null until
        /// btnGetShipments_Click downloads it and again after the form closes. Each element of
        /// ShipmentLite is one package row, so several rows can share one EM_SHIPMENT_ID or one
        /// MASTER_LABEL.
        /// </summary>
        private static Elsazo.MatrixMobile.CF.DomainObjects.ShipmentDocLite m_shipmentConsolDoc = null;

        public Palletize() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void Palletize_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Dropping the cached document makes the next Get Shipments press download again, and
            // static helpers that read it without a null check need that new download first.
            m_shipmentConsolDoc = null;
        }

        private void miExit_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// After a Yes answer it recomputes the labels from the cached document; the second button
        /// (No) is the default, so a stray Enter changes nothing.
        /// </summary>
        private void miClearScans_Click(object sender, System.EventArgs e) {
            if (MessageBox.Show("Are you sure you want to clear all scans?", "Clear Scans", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                UpdateDisplayCounts();
            }
        }

        private void btnGetShipments_Click(object sender, System.EventArgs e) {
            // ServerStatus(true) gates the whole download; with no connection nothing is fetched
            // and the count labels are left as they were.
            if (!Controller.ServerStatus(true)) {
                MessageBox.Show("No connection available!", "No Connection", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else {
                // Downloads only when nothing is cached, so repeated presses reuse the same rows,
                // including any local pallet changes made to them. The window is DownloadDays on
                // either side of now; for example, 3 gives now minus 3 days through now plus 3
                // days.
                if (m_shipmentConsolDoc == null) {
                    m_shipmentConsolDoc = Controller.GetShipmentsToBeConsoled(System.DateTime.Now.AddDays(-ConfigurationManager.DownloadDays), System.DateTime.Now.AddDays(ConfigurationManager.DownloadDays));
                }

                if (m_shipmentConsolDoc != null && m_shipmentConsolDoc.ShipmentLite != null && m_shipmentConsolDoc.ShipmentLite.Length > 0) {
                    this.btnPalletize.Enabled = true;
                    this.btnDepalletize.Enabled = true;
                    this.btnModifyPallet.Enabled = true;
                    this.btnCombinePallet.Enabled = true;
                    // Started before the blocking MessageBox.Show so that its tick, 5000 ms later
                    // per InitializeComponent, runs while the box captioned "Complete" is still
                    // open.
                    this.timerCloseMessageBox.Enabled = true;
                    MessageBox.Show("Download complete!\n\nThere were " + m_shipmentConsolDoc.ShipmentLite.Length.ToString() + " shipments downloaded!", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else {
                    MessageBox.Show("No shipments found!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                // Runs in both branches, so an empty result still refreshes the labels from
                // whatever document is cached.
                UpdateDisplayCounts();
            }
        }

        private void btnPalletize_Click(object sender, System.EventArgs e) {
            // A null document short-circuits the test before Length is read; the button also
            // starts disabled until a non-empty download.
            if (m_shipmentConsolDoc == null || m_shipmentConsolDoc.ShipmentLite.Length == 0) {
                MessageBox.Show("No shipments are available to build a pallet!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            } else {
                // The using block disposes the modal form once it closes; counts are recomputed
                // only for an OK result, and Cancel leaves the labels as they were.
                using (BuildPallet form = new BuildPallet()) {
                    if (form.ShowDialog() == DialogResult.OK) {
                        UpdateDisplayCounts();
                    }
                }    
            }
        }

        private void btnDepalletize_Click(object sender, System.EventArgs e) {
            if (m_shipmentConsolDoc == null || m_shipmentConsolDoc.ShipmentLite.Length == 0) {
                MessageBox.Show("No shipments are available to build a pallet!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            } else {
                // Same pattern as Build Pallet: modal form, disposed after use, with a recount
                // only on OK.
                using (BreakPallet form = new BreakPallet()) {
                    if (form.ShowDialog() == DialogResult.OK) {
                        UpdateDisplayCounts();
                    }
                }
            }
        }

        private void btnModifyPallet_Click(object sender, System.EventArgs e) {
            if (m_shipmentConsolDoc == null || m_shipmentConsolDoc.ShipmentLite.Length == 0) {
                MessageBox.Show("No shipments are available to modify a pallet!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            } else {
                using (ModifyPallet form = new ModifyPallet()) {
                    if (form.ShowDialog() == DialogResult.OK) {
                        UpdateDisplayCounts();
                    }
                }
            }
        }

        private void btnCombinePallet_Click(object sender, System.EventArgs e) {
            if (m_shipmentConsolDoc == null || m_shipmentConsolDoc.ShipmentLite.Length == 0) {
                MessageBox.Show("No shipments are available to combine a pallet!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            } else {
                using (CombinePallet form = new CombinePallet()) {
                    if (form.ShowDialog() == DialogResult.OK) {
                        UpdateDisplayCounts();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes every label from scratch by scanning the rows, so its cost grows with the row
        /// count; the wait cursor covers that scan. With no document only the masters, shipments
        /// and packages labels are blanked, while the mixed and loose labels keep their last text.
        /// </summary>
        private void UpdateDisplayCounts() {
            Cursor.Current = Cursors.WaitCursor;
            if (m_shipmentConsolDoc != null && m_shipmentConsolDoc.ShipmentLite != null) {
                lblTotalMasters.Text = GetTotalMasterCount().ToString();
                lblMixedMasters.Text = GetMixedMasterCount().ToString();
                lblTotalShipments.Text = GetAllShipmentsCount().ToString();
                lblTotalPackages.Text = GetTotalPackageCount().ToString();
                lblLoosePackages.Text = GetPackagesWithoutMaster().ToString();
            } else {
                lblTotalMasters.Text = "";
                lblTotalShipments.Text = "";
                lblTotalPackages.Text = "";
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns the total count of packages
        /// </summary>
        /// <returns></returns>
        public static int GetTotalPackageCount() {
            // Counts rows, not distinct PACKAGE_ID values, so one row is one package here; a
            // downloaded document is required.
            return m_shipmentConsolDoc.ShipmentLite.Count<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
        }

        /// <summary>
        /// Returns the total count of masters
        /// </summary>
        /// <returns></returns>
        public static int GetTotalMasterCount() {
            List<string> masters = GetMasters();
            return masters.Count;
        }

        /// <summary>
        /// Returns the total count of mixed masters
        /// </summary>
        /// <returns></returns>
        public static int GetMixedMasterCount() {
            int count = 0;
            List<string> masters = GetMasters();
            // For each distinct master it collects destination IDs and stops at the second
            // distinct one. For example, a master whose rows carry destinations 4, 4, 5 is counted
            // once the third row is reached, while one with 4, 4 is not counted.
            foreach (string master in masters) {
                bool bMixed = false;
                ArrayList destinationList = new ArrayList();
                List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> shipments = GetShipmentsForMaster(master);
                foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in shipments) {
                    if (!destinationList.Contains(shipment.ULTIMATE_DEST_ID)) {
                        destinationList.Add(shipment.ULTIMATE_DEST_ID);
                    }
                    // Checked after each add, so the scan of a master ends as soon as it is known
                    // to be mixed.
                    if (destinationList.Count > 1) {
                        bMixed = true;
                        break;
                    }
                }
                if (bMixed)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Returns a list of mixed masters
        /// </summary>
        /// <returns></returns>
        public static ArrayList GetMixedMasters() {
            // Applies the same rule as GetMixedMasterCount but returns the labels themselves, as
            // strings in an ArrayList, in the first-seen order that GetMasters gives.
            ArrayList masterList = new ArrayList();
            List<string> masters = GetMasters();
            foreach (string master in masters) {
                bool bMixed = false;
                ArrayList destinationList = new ArrayList();
                List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> shipments = GetShipmentsForMaster(master);
                foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in shipments) {
                    if (!destinationList.Contains(shipment.ULTIMATE_DEST_ID)) {
                        destinationList.Add(shipment.ULTIMATE_DEST_ID);
                    }
                    if (destinationList.Count > 1) {
                        bMixed = true;
                        break;
                    }
                }
                if (bMixed)
                    masterList.Add(master);
            }
            return masterList;
        }

        /// <summary>
        /// Returns the total count of packages without masters
        /// </summary>
        /// <returns></returns>
        public static int GetPackagesWithoutMaster() {
            int count = 0;
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                // Relies on the MASTER_LABELIsNull flag rather than the label text;
                // BuildLocalPallet and BreakLocalPallet set the flag and the label together.
                if (shipment.MASTER_LABELIsNull) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Keeps the first row met for each EM_SHIPMENT_ID, in array order, so the result holds one
        /// representative package row per shipment; an empty list comes back when nothing is
        /// downloaded.
        /// </summary>
        public static List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> GetAllShipments() {
            List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> shipments = new List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
            List<int> shipmentIds = new List<int>();
            if (m_shipmentConsolDoc != null) {
                foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                    if (!shipmentIds.Contains(shipment.EM_SHIPMENT_ID)) {
                        shipmentIds.Add(shipment.EM_SHIPMENT_ID);
                        shipments.Add(shipment);
                    }
                }
            }
            return shipments;
        }

        public static int GetAllShipmentsCount() {
            int count = 0;
            if (m_shipmentConsolDoc != null) {
                // Same distinct rule as GetAllShipments; for example, rows with shipment IDs 7, 7,
                // 9 give 2.
                count = m_shipmentConsolDoc.ShipmentLite.Select(s => s.EM_SHIPMENT_ID).Distinct().Count();
            }
            return count;
        }

        /// <summary>
        /// Returns a list of master lables
        /// </summary>
        /// <returns></returns>
        public static List<string> GetMasters() {
            List<string> masters = new List<string>();
            // Builds the distinct, non-null labels in first-seen order; rows flagged
            // MASTER_LABELIsNull are skipped whatever their label text.
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                if (!masters.Contains(shipment.MASTER_LABEL))
                    if (!shipment.MASTER_LABELIsNull) {
                        masters.Add(shipment.MASTER_LABEL);
                    }
            }
            return masters;
        }

        /// <summary>
        /// Returns a list of shipments for a passed master lablel
        /// </summary>
        /// <param name="MasterLabel"></param>
        /// <returns></returns>
        public static List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> GetPackagesForMaster(string MasterLabel) {
            List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> returnValues = new List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                // String == compares by value and is case-sensitive; passing null matches rows
                // whose MASTER_LABEL is null, such as those cleared by BreakLocalPallet.
                if (shipment.MASTER_LABEL == MasterLabel)
                    returnValues.Add(shipment);
            }
            return returnValues;
        }

        /// <summary>
        /// Returns a list of shipments for a passed master lablel
        /// </summary>
        /// <param name="MasterLabel"></param>
        /// <returns></returns>
        [Obsolete("Check to see if correct!")]
        public static List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> GetShipmentsForMaster(string MasterLabel) {
            List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> returnValues = new List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                // Filters exactly as GetPackagesForMaster does; GetMixedMasterCount and
                // GetMixedMasters call this one.
                if(shipment.MASTER_LABEL == MasterLabel)
                    returnValues.Add(shipment);
            }
            return returnValues;
        }

        /// <summary>
        /// Returns a list of shipments for a passed emshipmentId
        /// </summary>
        /// <param name="EMShipmentId"></param>
        /// <returns></returns>
        public static List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> GetPackagesForShipment(int EMShipmentId) {
            List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> returnValues = new List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite>();
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                // Returns every package row of one shipment; an ID with no rows yields an empty
                // list.
                if (shipment.EM_SHIPMENT_ID == EMShipmentId)
                    returnValues.Add(shipment);
            }
            return returnValues;
        }

        /// <summary>
        /// Returns the first row whose PACKAGE_LABEL equals the argument, or null when none does,
        /// so callers must check for null.
        /// </summary>
        public static Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite GetPackagebyPackageLabel(string PackageLabel) {
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                if (shipment.PACKAGE_LABEL == PackageLabel)
                    return shipment;
            }
            return null;
        }

        /// <summary>
        /// Determines if a passed master is mixed
        /// </summary>
        /// <param name="MasterLabel"></param>
        /// <returns></returns>
        public static bool IsMixedMaster(string MasterLabel) {
            // A master with no rows, or an unknown label, has no destinations and counts as not
            // mixed.
            List<int> destinations = GetDestinationEntitiesForMaster(MasterLabel);
            if (destinations.Count > 1)
                return true;
            return false;
        }

        /// <summary>
        /// Collects the distinct ULTIMATE_DEST_ID values of one master's rows in first-seen order.
        /// </summary>
        public static List<int> GetDestinationEntitiesForMaster(string MasterLabel) {
            List<int> destinations = new List<int>();
            List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> shipments = GetPackagesForMaster(MasterLabel);
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in shipments) {
                if (!destinations.Contains(shipment.ULTIMATE_DEST_ID))
                    destinations.Add(shipment.ULTIMATE_DEST_ID);
            }
            return destinations;
        }

        /// <summary>
        /// Determines if a list of packages are mixed
        /// </summary>
        /// <param name="shipments"></param>
        /// <returns></returns>
        public static bool IsMixedPackages(List<Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite> shipments) {
            // Same test as IsMixedMaster but applied to any list; an empty list or one with a
            // single destination returns false.
            List<int> destinations = new List<int>();
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in shipments) {
                if (!destinations.Contains(shipment.ULTIMATE_DEST_ID))
                    destinations.Add(shipment.ULTIMATE_DEST_ID);
            }
            if (destinations.Count > 1)
                return true;
            return false;
        }

        #region Event Handlers

        private void llMixedMasters_Click(object sender, EventArgs e) {
            if (m_shipmentConsolDoc == null)
                return;
            ArrayList masters = GetMixedMasters();
            // Starts as null, and concatenating onto null yields just the appended text, so the
            // first label needs no special case. For example, masters A and B give "A\nB\n".
            string sMasters = null;
            if (masters.Count == 0)
                sMasters = "There are no mixed masters.";
            else {
                foreach (string master in masters)
                    sMasters += (master + "\n");
            }
            MessageBox.Show(sMasters, "Mixed Masters", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }

        private void timerCloseMessageBox_Tick(object sender, EventArgs e) {
            // Passes the caption used by the download message box; disabling the timer right after
            // the first tick makes it fire once per download.
            Utilities.CloseMessageBox("Complete");
            timerCloseMessageBox.Enabled = false;
        }

        #endregion

        #region Support Methods

        /// <summary>
        /// Changes only the in-memory rows. Only rows currently on mstrLabel are touched, and of
        /// those only packages listed in packageIds lose their master; both the flag and the label
        /// are cleared so that GetMasters and GetPackagesWithoutMaster agree. A listed package that
        /// sits on another master is left unchanged.
        /// </summary>
        public static void BreakLocalPallet(int[] packageIds, string mstrLabel) {
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                if (shipment.MASTER_LABEL == mstrLabel) {
                    //Is the package passed a match?
                    for (int i = 0; i < packageIds.Length; i++) {
                        if (packageIds[i] == shipment.PACKAGE_ID) {
                            shipment.MASTER_LABELIsNull = true;
                            shipment.MASTER_LABEL = null;
                            // Stops searching packageIds once this row has matched, so duplicates
                            // in the array have no extra effect.
                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Assigns mstrLabel to every row whose PACKAGE_ID is listed, whatever master it had
        /// before, so this also moves packages between pallets; an empty array changes nothing.
        /// Unlike BreakLocalPallet there is no break, so each row is checked against the whole
        /// array.
        /// </summary>
        public static void BuildLocalPallet(int[] packageIds, string mstrLabel) {
            foreach (Elsazo.MatrixMobile.CF.DomainObjects.ShipmentLite shipment in m_shipmentConsolDoc.ShipmentLite) {
                for (int i = 0; i < packageIds.Length; i++) {
                    if (shipment.PACKAGE_ID == packageIds[i]) {
                        shipment.MASTER_LABEL = mstrLabel;
                        shipment.MASTER_LABELIsNull = false;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Designer components are released only on explicit disposal, while the base call
            // always runs.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Palletize));
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnGetShipments = new System.Windows.Forms.Button();
            this.btnDepalletize = new System.Windows.Forms.Button();
            this.lblTotalShipments = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnPalletize = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTotalPackages = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.btnModifyPallet = new System.Windows.Forms.Button();
            this.btnCombinePallet = new System.Windows.Forms.Button();
            this.lblTotalMasters = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblLoosePackages = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblMixedMasters = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.timerCloseMessageBox = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(89, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 63);
            this.label1.Text = "Matrix Mobile Palletize";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(65, 65);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // btnGetShipments
            // 
            this.btnGetShipments.Location = new System.Drawing.Point(68, 155);
            this.btnGetShipments.Name = "btnGetShipments";
            this.btnGetShipments.Size = new System.Drawing.Size(100, 29);
            this.btnGetShipments.TabIndex = 14;
            this.btnGetShipments.Text = "Get Shipments";
            this.btnGetShipments.Click += new System.EventHandler(this.btnGetShipments_Click);
            // 
            // btnDepalletize
            // 
            this.btnDepalletize.Enabled = false;
            this.btnDepalletize.Location = new System.Drawing.Point(125, 193);
            this.btnDepalletize.Name = "btnDepalletize";
            this.btnDepalletize.Size = new System.Drawing.Size(104, 29);
            this.btnDepalletize.TabIndex = 15;
            this.btnDepalletize.Text = "Break Pallet";
            this.btnDepalletize.Click += new System.EventHandler(this.btnDepalletize_Click);
            // 
            // lblTotalShipments
            // 
            this.lblTotalShipments.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblTotalShipments.Location = new System.Drawing.Point(107, 106);
            this.lblTotalShipments.Name = "lblTotalShipments";
            this.lblTotalShipments.Size = new System.Drawing.Size(57, 18);
            this.lblTotalShipments.Text = "0";
            this.lblTotalShipments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(14, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 20);
            this.label3.Text = "Shipments:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnPalletize
            // 
            this.btnPalletize.Enabled = false;
            this.btnPalletize.Location = new System.Drawing.Point(10, 193);
            this.btnPalletize.Name = "btnPalletize";
            this.btnPalletize.Size = new System.Drawing.Size(106, 29);
            this.btnPalletize.TabIndex = 18;
            this.btnPalletize.Text = "Build Pallet";
            this.btnPalletize.Click += new System.EventHandler(this.btnPalletize_Click);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(101, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 20);
            this.label2.Text = "Totals:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotalPackages
            // 
            this.lblTotalPackages.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblTotalPackages.Location = new System.Drawing.Point(107, 126);
            this.lblTotalPackages.Name = "lblTotalPackages";
            this.lblTotalPackages.Size = new System.Drawing.Size(57, 18);
            this.lblTotalPackages.Text = "0";
            this.lblTotalPackages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label13.Location = new System.Drawing.Point(14, 126);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(78, 20);
            this.label13.Text = "Packages:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.miExit);
            this.menuItem1.Text = "File";
            // 
            // miExit
            // 
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // btnModifyPallet
            // 
            this.btnModifyPallet.Enabled = false;
            this.btnModifyPallet.Location = new System.Drawing.Point(10, 231);
            this.btnModifyPallet.Name = "btnModifyPallet";
            this.btnModifyPallet.Size = new System.Drawing.Size(106, 29);
            this.btnModifyPallet.TabIndex = 19;
            this.btnModifyPallet.Text = "Modify Pallet";
            this.btnModifyPallet.Click += new System.EventHandler(this.btnModifyPallet_Click);
            // 
            // btnCombinePallet
            // 
            this.btnCombinePallet.Enabled = false;
            this.btnCombinePallet.Location = new System.Drawing.Point(125, 231);
            this.btnCombinePallet.Name = "btnCombinePallet";
            this.btnCombinePallet.Size = new System.Drawing.Size(104, 29);
            this.btnCombinePallet.TabIndex = 24;
            this.btnCombinePallet.Text = "Combine Pallets";
            this.btnCombinePallet.Click += new System.EventHandler(this.btnCombinePallet_Click);
            // 
            // lblTotalMasters
            // 
            this.lblTotalMasters.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblTotalMasters.Location = new System.Drawing.Point(107, 86);
            this.lblTotalMasters.Name = "lblTotalMasters";
            this.lblTotalMasters.Size = new System.Drawing.Size(57, 18);
            this.lblTotalMasters.Text = "0";
            this.lblTotalMasters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(14, 86);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 20);
            this.label5.Text = "Masters:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLoosePackages
            // 
            this.lblLoosePackages.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblLoosePackages.Location = new System.Drawing.Point(170, 125);
            this.lblLoosePackages.Name = "lblLoosePackages";
            this.lblLoosePackages.Size = new System.Drawing.Size(57, 18);
            this.lblLoosePackages.Text = "0";
            this.lblLoosePackages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(162, 106);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 20);
            this.label7.Text = "Loose:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMixedMasters
            // 
            this.lblMixedMasters.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblMixedMasters.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMixedMasters.Location = new System.Drawing.Point(170, 86);
            this.lblMixedMasters.Name = "lblMixedMasters";
            this.lblMixedMasters.Size = new System.Drawing.Size(57, 18);
            this.lblMixedMasters.TabIndex = 0;
            this.lblMixedMasters.Text = "0";
            this.lblMixedMasters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMixedMasters.Click += new System.EventHandler(this.llMixedMasters_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(165, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 20);
            this.label4.Text = "Mixed:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timerCloseMessageBox
            // 
            this.timerCloseMessageBox.Interval = 5000;
            this.timerCloseMessageBox.Tick += new System.EventHandler(this.timerCloseMessageBox_Tick);
            // 
            // Palletize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblMixedMasters);
            this.Controls.Add(this.lblLoosePackages);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblTotalMasters);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnCombinePallet);
            this.Controls.Add(this.lblTotalPackages);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnModifyPallet);
            this.Controls.Add(this.btnPalletize);
            this.Controls.Add(this.lblTotalShipments);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnDepalletize);
            this.Controls.Add(this.btnGetShipments);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "Palletize";
            this.Text = "Palletize";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Palletize_Closing);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
