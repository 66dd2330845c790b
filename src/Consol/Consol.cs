/*
 * Runs a form that downloads a set of shipment rows to be consolidated, records which masters,
 * packages and whole shipments the user scans, shows counts and tree views of that progress, and
 * uploads the result as one consolidation document. All scan state lives in static fields. The
 * form and the static helpers, which the scanning and viewing forms can call, share that state, so
 * it outlives any one form instance. It is reset only by clearing scans, downloading, a successful
 * upload or closing the form. Get Shipments must run first: it fills m_shipmentConsolDoc and the
 * next-destination id list, and most static helpers read that document without a null check.
 * Scanning a master marks each of its package rows and records one reference per package, and
 * upload sends every shipment that has scans together with those references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsazo.CF.Diagnostics;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Consol {
	/// <summary>
	/// Holds one consolidation session. The instance methods drive the buttons and menus, while the
	/// static members keep and query the shared scan state, so other forms can work on the same
	/// session.
	/// </summary>
	public class Consol : System.Windows.Forms.Form {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button btnGetShipments;
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Label lblTotalShipments;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnScan;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblPartialShipments;
		private System.Windows.Forms.Label lblCompleteShipments;
		private System.Windows.Forms.Label lblCompleteMasters;
		private System.Windows.Forms.Label lblTotalMasters;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label lblCompletePackages;
		private System.Windows.Forms.Label lblTotalPackages;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miMisc;
		private MenuItem miClearScans;
		private Timer timerCloseMessageBox;
		private MenuItem menuItem2;
		private MenuItem miClassicScan;
		private MenuItem miOnDemandScan;
		/// <summary>
		/// The downloaded document, null until Get Shipments succeeds and again after the form
		/// closes. Each ShipmentLite row is one package, so a shipment appears once per package,
		/// and a row may carry a master label that groups packages.
		/// </summary>
		private static ShipmentDocLite m_shipmentConsolDoc = null;
		/// <summary>
		/// Scanned master labels as strings; ConsolMaster adds each label only once.
		/// </summary>
		private static ArrayList m_scannedMastersConsol = new ArrayList();
		/// <summary>
		/// This holds one entry per scanned (shipment id, package id) pair. ConsolPackage adds
		/// entries without checking for repeats.
		/// </summary>
		private static List<ScannedPackages> m_scannedPackagesConsol = new List<ScannedPackages>();
		/// <summary>
		/// Scanned whole-shipment ids, stored as boxed ints, so Contains and Remove compare the
		/// boxed values. ConsolShipment adds an id here without checking whether it is already
		/// present.
		/// </summary>
		private static ArrayList m_scannedShipmentsConsol = new ArrayList();
		/// <summary>
		/// These references are built per package when a master is scanned and sent with their
		/// shipment on upload. They are emptied with the scans.
		/// </summary>
		private static List<ShipmentReference> m_shipRefs = new List<ShipmentReference>();
		/// <summary>
		/// Sent as the conveyance id on upload. Clearing, downloading and a successful upload reset
		/// it to an empty string; closing the form sets it to null.
		/// </summary>
		public static String ConveyanceId = "";
		/// <summary>
		/// Holds the id of every shipment that has a NextIntEntity row, and an id repeats when a
		/// shipment has several such rows. LoadNextDestEMShipIds fills it after a download. The
		/// tree views and the RemoveMaster methods use it to split shipments into a
		/// next-destination group and an ultimate-destination group.
		/// </summary>
		private static List<int> m_nextDestShipId = new List<int>();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Sent as the consolidation time on upload; within this class it is only read.
		/// </summary>
		public static DateTime ConsolDateTime = new DateTime();
		#region Shipment Retrieval Diagnostic Code
		private static long m_GetAllShipments = 0;
		private static long m_GetNotScannedShipments = 0;
		private static long m_GetPartialScannedShipments = 0;
		private static long m_GetCompleteShipments = 0;
		#endregion

		/// <summary>
		/// Builds the controls and then ticks the scan-style menu item that matches the saved
		/// configuration. Any style other than ONDEMAND shows Classic as checked.
		/// </summary>
		public Consol() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if (ConfigurationManager.ConsolScanStyle == ConfigurationManager.SCAN_STYLE.ONDEMAND) {
				this.miClassicScan.Checked = false;
				this.miOnDemandScan.Checked = true;
			}
			else {
				this.miClassicScan.Checked = true;
				this.miOnDemandScan.Checked = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Consol));
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnGetShipments = new System.Windows.Forms.Button();
			this.btnUpload = new System.Windows.Forms.Button();
			this.lblTotalShipments = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnScan = new System.Windows.Forms.Button();
			this.btnView = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lblPartialShipments = new System.Windows.Forms.Label();
			this.lblCompleteShipments = new System.Windows.Forms.Label();
			this.lblCompleteMasters = new System.Windows.Forms.Label();
			this.lblTotalMasters = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lblCompletePackages = new System.Windows.Forms.Label();
			this.lblTotalPackages = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miMisc = new System.Windows.Forms.MenuItem();
			this.miClearScans = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.miClassicScan = new MenuItem();
			this.miOnDemandScan = new MenuItem();
			this.timerCloseMessageBox = new Timer();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(89, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(142, 63);
			this.label1.Text = "Matrix Mobile Consol";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(10, 6);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(65, 65);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// btnGetShipments
			// 
			this.btnGetShipments.Location = new System.Drawing.Point(12, 188);
			this.btnGetShipments.Name = "btnGetShipments";
			this.btnGetShipments.Size = new System.Drawing.Size(100, 36);
			this.btnGetShipments.TabIndex = 14;
			this.btnGetShipments.Text = "Get Shipments";
			this.btnGetShipments.Click += new System.EventHandler(this.btnGetShipments_Click);
			// 
			// btnUpload
			// 
			this.btnUpload.Enabled = false;
			this.btnUpload.Location = new System.Drawing.Point(128, 228);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.Size = new System.Drawing.Size(100, 36);
			this.btnUpload.TabIndex = 15;
			this.btnUpload.Text = "Upload";
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// lblTotalShipments
			// 
			this.lblTotalShipments.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblTotalShipments.Location = new System.Drawing.Point(89, 141);
			this.lblTotalShipments.Name = "lblTotalShipments";
			this.lblTotalShipments.Size = new System.Drawing.Size(44, 18);
			this.lblTotalShipments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTotalShipments.Visible = false;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(0, 141);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(78, 20);
			this.label3.Text = "Shipments:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label3.Visible = false;
			// 
			// btnScan
			// 
			this.btnScan.Enabled = false;
			this.btnScan.Location = new System.Drawing.Point(128, 188);
			this.btnScan.Name = "btnScan";
			this.btnScan.Size = new System.Drawing.Size(100, 36);
			this.btnScan.TabIndex = 18;
			this.btnScan.Text = "Scan";
			this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
			// 
			// btnView
			// 
			this.btnView.Enabled = false;
			this.btnView.Location = new System.Drawing.Point(12, 228);
			this.btnView.Name = "btnView";
			this.btnView.Size = new System.Drawing.Size(100, 36);
			this.btnView.TabIndex = 19;
			this.btnView.Text = "View";
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(85, 71);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 20);
			this.label2.Text = "Total:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label5.Location = new System.Drawing.Point(179, 71);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(54, 20);
			this.label5.Text = "Partial:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label5.Visible = false;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label7.Location = new System.Drawing.Point(133, 71);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(50, 20);
			this.label7.Text = "Cmplt:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPartialShipments
			// 
			this.lblPartialShipments.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblPartialShipments.Location = new System.Drawing.Point(189, 141);
			this.lblPartialShipments.Name = "lblPartialShipments";
			this.lblPartialShipments.Size = new System.Drawing.Size(44, 18);
			this.lblPartialShipments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblPartialShipments.Visible = false;
			// 
			// lblCompleteShipments
			// 
			this.lblCompleteShipments.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblCompleteShipments.Location = new System.Drawing.Point(139, 141);
			this.lblCompleteShipments.Name = "lblCompleteShipments";
			this.lblCompleteShipments.Size = new System.Drawing.Size(44, 18);
			this.lblCompleteShipments.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCompleteShipments.Visible = false;
			// 
			// lblCompleteMasters
			// 
			this.lblCompleteMasters.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblCompleteMasters.Location = new System.Drawing.Point(139, 95);
			this.lblCompleteMasters.Name = "lblCompleteMasters";
			this.lblCompleteMasters.Size = new System.Drawing.Size(44, 18);
			this.lblCompleteMasters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTotalMasters
			// 
			this.lblTotalMasters.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblTotalMasters.Location = new System.Drawing.Point(89, 95);
			this.lblTotalMasters.Name = "lblTotalMasters";
			this.lblTotalMasters.Size = new System.Drawing.Size(44, 18);
			this.lblTotalMasters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label9.Location = new System.Drawing.Point(0, 95);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(78, 20);
			this.label9.Text = "Masters:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCompletePackages
			// 
			this.lblCompletePackages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblCompletePackages.Location = new System.Drawing.Point(139, 120);
			this.lblCompletePackages.Name = "lblCompletePackages";
			this.lblCompletePackages.Size = new System.Drawing.Size(44, 18);
			this.lblCompletePackages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTotalPackages
			// 
			this.lblTotalPackages.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblTotalPackages.Location = new System.Drawing.Point(89, 120);
			this.lblTotalPackages.Name = "lblTotalPackages";
			this.lblTotalPackages.Size = new System.Drawing.Size(44, 18);
			this.lblTotalPackages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label13.Location = new System.Drawing.Point(0, 120);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(78, 20);
			this.label13.Text = "Packages:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.menuItem1);
			this.mainMenu.MenuItems.Add(this.miMisc);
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
			// miMisc
			// 
			this.miMisc.MenuItems.Add(this.miClearScans);
			this.miMisc.MenuItems.Add(this.menuItem2);
			this.miMisc.Text = "Misc";
			// 
			// miClearScans
			// 
			this.miClearScans.Text = "Clear Scans";
			this.miClearScans.Click += new System.EventHandler(this.miClearScans_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.miClassicScan);
			this.menuItem2.MenuItems.Add(this.miOnDemandScan);
			this.menuItem2.Text = "Scan Style";
			// 
			// miClassicScan
			// 
			this.miClassicScan.Text = "Classic";
			this.miClassicScan.Click += new System.EventHandler(this.miClassicScan_Click);
			// 
			// miOnDemandScan
			// 
			this.miOnDemandScan.Text = "On Demand";
			this.miOnDemandScan.Click += new System.EventHandler(this.miOnDemandScan_Click);
			// 
			// timerCloseMessageBox
			// 
			this.timerCloseMessageBox.Interval = 5000;
			this.timerCloseMessageBox.Tick += new System.EventHandler(this.timerCloseMessageBox_Tick);
			// 
			// Consol
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.lblCompletePackages);
			this.Controls.Add(this.lblTotalPackages);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.lblCompleteMasters);
			this.Controls.Add(this.lblTotalMasters);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lblCompleteShipments);
			this.Controls.Add(this.lblPartialShipments);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnView);
			this.Controls.Add(this.btnScan);
			this.Controls.Add(this.lblTotalShipments);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnUpload);
			this.Controls.Add(this.btnGetShipments);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "Consol";
			this.Text = "Consol";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MatrixMobileConsol_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		#region General Methods
		/// <summary>
		/// Asks for confirmation while work is pending; a No answer cancels the close and keeps all
		/// state. Because the fields are static, the form clears them itself, otherwise they would
		/// carry over into the next Consol form.
		/// </summary>
		private void MatrixMobileConsol_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			// Scanned packages are checked first, so only one of the two questions is ever asked.
			if (m_scannedPackagesConsol.Count > 0) {
				if (MessageBox.Show("There are unsaved scans.\n\nAre you sure you want to exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
					e.Cancel = true;
					return;
				}
			}
			else if (m_shipmentConsolDoc != null && m_shipmentConsolDoc.ShipmentLite != null && m_shipmentConsolDoc.ShipmentLite.Length > 0) {
				if (MessageBox.Show("There are shipments pending scanning.\n\nAre you sure you want to exit?", "Exit", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
					e.Cancel = true;
					return;
				}
			}
			// The next-destination id list is not cleared here; the next successful download
			// rebuilds it.
			m_shipmentConsolDoc = null;
			m_scannedMastersConsol.Clear();
			m_scannedPackagesConsol.Clear();
			m_scannedShipmentsConsol.Clear();
			m_shipRefs.Clear();
			ConveyanceId = null;
		}
		private void miExit_Click(object sender, System.EventArgs e) {
			Close();
		}

		/// <summary>
		/// The default button is No. Clears every scan and reference but keeps the downloaded
		/// document, so the same shipments can be scanned again from the start.
		/// </summary>
		private void miClearScans_Click(object sender, EventArgs e) {
			if (MessageBox.Show("Are you sure you want to clear all scans?", "Clear Scans", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
				m_scannedMastersConsol.Clear();
				m_scannedPackagesConsol.Clear();
				m_scannedShipmentsConsol.Clear();
				m_shipRefs.Clear();
				ConveyanceId = "";
				UpdateDisplayCounts();
			}
		}

		/// <summary>
		/// Refuses to download while scans exist, so a new download never silently throws them
		/// away. After a successful upload this handler is called again, and by then the lists are
		/// empty, so it goes straight to the download.
		/// </summary>
		private void btnGetShipments_Click(object sender, System.EventArgs e) {
			if (m_scannedPackagesConsol.Count > 0 || m_scannedShipmentsConsol.Count > 0) {
				MessageBox.Show("There are existing consols that have not been processed!  Either consols the shipments or clear them.", "Existing Consols", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else if (Controller.ServerStatus(true) == false) {
				MessageBox.Show("No connection available!", "No Connection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else {
				// The buttons are turned off before the download, so they stay off when it returns
				// no shipments.
				this.btnScan.Enabled = false;
				this.btnView.Enabled = false;
				this.btnUpload.Enabled = false;

				// Old scans and references are dropped before the new document arrives, so none of
				// them can point at rows from an earlier download.
				m_scannedMastersConsol.Clear();
				m_scannedPackagesConsol.Clear();
				m_scannedShipmentsConsol.Clear();
				m_shipRefs.Clear();
				m_shipmentConsolDoc = null;

				StatisticalDiagnostic.StartDiagonisticTest("GetShipmentsToBeConsoled", null);
				// The window runs from DownloadDays before now to DownloadDays after now. With
				// DownloadDays set to 3 and the button pressed at noon on day 10, the request
				// covers noon on day 7 to noon on day 13.
				m_shipmentConsolDoc = Controller.GetShipmentsToBeConsoled(DateTime.Now.AddDays(ConfigurationManager.DownloadDays * -1), DateTime.Now.AddDays(ConfigurationManager.DownloadDays));
				StatisticalDiagnostic.End("GetShipmentsToBeConsoled", null);
				StatisticalDiagnostic.DisplayDiagnostics("GetShipmentsToBeConsoled");

				// A null document, a null row array and an empty row array all take the No
				// Shipments branch, which blanks the counts.
				if (m_shipmentConsolDoc != null && m_shipmentConsolDoc.ShipmentLite != null && m_shipmentConsolDoc.ShipmentLite.Length > 0) {
					this.btnGetShipments.Enabled = true;
					this.btnScan.Enabled = true;
					this.btnView.Enabled = true;
					this.btnUpload.Enabled = true;

					ConveyanceId = "";
					UpdateDisplayCounts();

					// Must come after the document is assigned, because it reads the document's
					// NextIntEntity rows; the tree views and the RemoveMaster methods depend on
					// its result.
					LoadNextDestEMShipIds();

					// The timer is started before the message box, because MessageBox.Show blocks
					// until the box closes. After 5000 ms the tick closes the box titled Complete
					// without the user pressing OK.
					this.timerCloseMessageBox.Enabled = true;
					MessageBox.Show("Download complete!\n\nThere were " + m_shipmentConsolDoc.ShipmentLite.Length.ToString() + " shipments downloaded!", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

				}
				else {
					UpdateDisplayCounts();
					MessageBox.Show("No shipments found!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Opens the scanning form for the configured style. The counts are refreshed only when
		/// that form returns OK, so a cancelled scan leaves the labels as they were.
		/// </summary>
		private void btnScan_Click(object sender, System.EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			if (m_shipmentConsolDoc == null || m_shipmentConsolDoc.ShipmentLite.Length == 0) {
				MessageBox.Show("No shipments are available to scan!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else {
				if (ConfigurationManager.ConsolScanStyle == ConfigurationManager.SCAN_STYLE.ONDEMAND) {
					using (OnDemandScanning frm = new OnDemandScanning()) {
						if (frm.ShowDialog() == DialogResult.OK) {
							UpdateDisplayCounts();
						}
					}
				}
				else {
					using (Scanning frm = new Scanning()) {
						if (frm.ShowDialog() == DialogResult.OK) {
							UpdateDisplayCounts();
						}
					}
				}
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the Shipments form over the current document; this handler does not change the
		/// scan state.
		/// </summary>
		private void btnView_Click(object sender, EventArgs e) {
			if (m_shipmentConsolDoc == null || m_shipmentConsolDoc.ShipmentLite.Length == 0) {
				MessageBox.Show("No shipments are available to view!", "No Shipments", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else {
				using (Shipments frm = new Shipments(null)) {
					if (frm.ShowDialog() == DialogResult.OK) {

					}
				}

			}
		}

		/// <summary>
		/// Builds one ShipmentConsolDoc from the listed shipments and sends it. The Details dialog
		/// must return OK before anything else happens; cancelling it, losing the connection or
		/// answering No to a warning leaves every scan in place.
		/// </summary>
		private void btnUpload_Click(object sender, System.EventArgs e) {
			// Each shipment with a scanned package is listed once, so a partly scanned shipment is
			// included.
			List<ShipmentLite> consolShipments = GetCompleteShipments();
			if (consolShipments.Count == 0) {
				MessageBox.Show("There are no shipment consols to be processed!  Please consol some shipments to continue.", "No Consols", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			}
			else {
				using (Details frm = new Details()) {
					if (frm.ShowDialog() != DialogResult.OK) {
						return;
					}
				}
				// The connection is checked only after the Details dialog closes, so the dialog
				// can be filled in while offline.
				if (Controller.ServerStatus(true) == false) {
					MessageBox.Show("No connection available!", "No Connection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
				else {
					List<ShipmentConsolidation> shipments = new List<ShipmentConsolidation>();
					ShipmentConsolDoc consol = new ShipmentConsolDoc();

					consol.AUTHOR = MatrixMobileXDock.CurrentUserName;
					consol.HANDHELD_EQUIPMENT_ID = Utilities.GetDeviceId();
					consol.SOURCE_TYPE_ID = 100033; // Hard Coded for 'Handheld'.
					consol.CONVEYANCE_ID_NUMBER = ConveyanceId;
					consol.CONSOLIDATION_DATETIME = Consol.ConsolDateTime;
					// Hardcoded for Piece Mode
					consol.CONSOLIDATION_PROCEDURE_TYPE_ID = 100007;

					#region Shipments

					// Each ShipmentConsolidation takes the business unit and customer from the
					// document, takes its ids from the shipment's row, and takes its references
					// from m_shipRefs.
					foreach (ShipmentLite consolShipment in consolShipments) {
						ShipmentConsolidation shipment = new ShipmentConsolidation();

						shipment.BUSINESS_UNIT_ID = Consol.m_shipmentConsolDoc.BUSINESS_UNIT_ID;
						shipment.CUSTOMER_ID = Consol.m_shipmentConsolDoc.CUSTOMER_ID;
						shipment.EM_SHIPMENT_ID = consolShipment.EM_SHIPMENT_ID;
						shipment.SHIPMENT_ID_NUMBER = consolShipment.SHIPMENT_ID_NUMBER;
						// Only ConsolMaster records references, so a shipment whose packages were
						// all scanned singly goes up with an empty array.
						shipment.References = m_shipRefs.Where(r => r.EM_SHIPMENT_ID == consolShipment.EM_SHIPMENT_ID).ToArray();

						// The question comes for each listed shipment whose id is in the
						// not-received list. With WarnOnUpload on and three such shipments, the
						// user may have to answer Yes up to three times. A No returns before
						// anything is sent.
						if (ConfigurationManager.WarnOnUpload == true && m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS != null && m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Contains(consolShipment.EM_SHIPMENT_ID)) {
							if (MessageBox.Show("Consol contains shipments which have not been received at this location.\nPlease see the Non-Received Shipment view for a complete list.\n\nDo you want to continue?", "Continue", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
								return;
							}
						}

						shipments.Add(shipment);
					}

					#endregion

					consol.SHIPMENT_CONSOLIDATIONS = shipments.ToArray();

					// On success the scans are cleared and the download runs again, which also
					// refreshes the counts and the buttons. On failure the scans are kept for
					// another try and only the counts are redrawn.
					if (Controller.ConsolidateShipments(consol)) {
						MessageBox.Show("Upload complete!\n\nThere were " + consolShipments.Count.ToString() + " shipments uploaded!", "Upload Complete", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
						m_scannedMastersConsol.Clear();
						m_scannedPackagesConsol.Clear();
						m_scannedShipmentsConsol.Clear();
						m_shipRefs.Clear();
						ConveyanceId = "";
						// The handler never reads its arguments, so null is passed for both.
						btnGetShipments_Click(null, null);
					}
					else {
						UpdateDisplayCounts();
					}
				}
			}
		}
		#endregion

		#region Display Methods
		/// <summary>
		/// Fills the count labels from the document and the scan lists. Each step is timed as a
		/// StatisticalDiagnostic sub-test and the timings are shown at the end. With no document
		/// loaded, every label is blanked instead.
		/// </summary>
		private void UpdateDisplayCounts() {
			Cursor.Current = Cursors.WaitCursor;
			StatisticalDiagnostic.StartDiagonisticTest("UpdateDisplayCounts", null);
			if (m_shipmentConsolDoc != null && m_shipmentConsolDoc.ShipmentLite != null) {
				#region Shipment Display Info
				StatisticalDiagnostic.StartSubDiagnostic("UpdateDisplayCounts", "GetAllShipments");
				// Each row of the document is one package, so distinct shipment ids are counted.
				// The shipment labels are hidden but still filled.
				this.lblTotalShipments.Text = GetAllShipments().Select(s => s.EM_SHIPMENT_ID).Distinct().Count().ToString();
				StatisticalDiagnostic.End("UpdateDisplayCounts", "GetAllShipments");
				StatisticalDiagnostic.StartSubDiagnostic("UpdateDisplayCounts", "GetTotalMasterCount");
				// This is the number of distinct non-null master labels across all rows.
				this.lblTotalMasters.Text = Consol.GetTotalMasterCount().ToString();
				StatisticalDiagnostic.End("UpdateDisplayCounts", "GetTotalMasterCount");
				StatisticalDiagnostic.StartSubDiagnostic("UpdateDisplayCounts", "GetTotalPackageCount");
				// Counts rows, so this is the number of packages.
				this.lblTotalPackages.Text = Consol.GetTotalPackageCount().ToString();
				StatisticalDiagnostic.End("UpdateDisplayCounts", "GetTotalPackageCount");

				StatisticalDiagnostic.StartSubDiagnostic("UpdateDisplayCounts", "GetPartialShipments");
				// Shipments with at least one scanned package but not all of them, each counted
				// once.
				this.lblPartialShipments.Text = GetPartialShipments().Count().ToString();
				StatisticalDiagnostic.End("UpdateDisplayCounts", "GetPartialShipments");
				StatisticalDiagnostic.StartSubDiagnostic("UpdateDisplayCounts", "GetCompleteShipmentsCount");
				// Uses the same list that an upload would send.
				this.lblCompleteShipments.Text = GetCompleteShipmentsCount().ToString();
				StatisticalDiagnostic.End("UpdateDisplayCounts", "GetCompleteShipmentsCount");

				// The scanned masters are counted by label. The packages are counted by entry, so
				// a package recorded twice through ConsolPackage counts twice.
				this.lblCompleteMasters.Text = m_scannedMastersConsol.Count.ToString();
				this.lblCompletePackages.Text = m_scannedPackagesConsol.Count().ToString();
				#endregion

				StatisticalDiagnostic.DisplayDiagnostics("UpdateDisplayCounts");
			}
			else {
				this.lblTotalShipments.Text = "";
				this.lblTotalMasters.Text = "";
				this.lblTotalPackages.Text = "";
				this.lblPartialShipments.Text = "";
				this.lblCompleteShipments.Text = "";
				this.lblCompleteMasters.Text = "";
				this.lblCompletePackages.Text = "";
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Counts the distinct non-null master labels in the loaded document; it needs a document
		/// to be loaded.
		/// </summary>
		public static int GetTotalMasterCount() {
			List<string> masters = GetMasters();
			return masters.Count;

		}
		/// <summary>
		/// Needs a loaded document; the result is the number of rows, one per package.
		/// </summary>
		public static int GetTotalPackageCount() {
			return m_shipmentConsolDoc.ShipmentLite.Count();
		}

		public static int GetCompleteShipmentsCount() {
			List<ShipmentLite> shipments = GetCompleteShipments();
			return shipments.Count;
		}
		#endregion

		#region View Methods

		/// <summary>
		/// Returns a new list of the document rows, or an empty list when nothing is loaded.
		/// Callers may add to or remove from it without touching the document array, but the row
		/// objects themselves are shared.
		/// </summary>
		public static List<ShipmentLite> GetAllShipments() {
			List<ShipmentLite> shipments = new List<ShipmentLite>();
			if (m_shipmentConsolDoc != null && m_shipmentConsolDoc.ShipmentLite != null) {
				shipments = new List<ShipmentLite>(m_shipmentConsolDoc.ShipmentLite);
			}
			return shipments;
		}

		/// <summary>
		/// Keeps a row when no package of its shipment has been scanned; one scanned package is
		/// enough to drop every row of that shipment. Because the input holds one row per package,
		/// a shipment with three unscanned packages appears three times.
		/// </summary>
		public static List<ShipmentLite> GetNotScannedShipments() {
			List<ShipmentLite> notScanned = new List<ShipmentLite>();
			foreach (ShipmentLite shipment in GetAllShipments()) {
				bool found = false;

				#region Packaged Shipments
				// The list always includes the row being checked, since that row carries the same
				// shipment id.
				List<ShipmentLite> packages = GetPackagesForShipment(shipment.EM_SHIPMENT_ID);
				if (packages.Count > 0) {
					foreach (ShipmentLite package in packages) {
						if (IsPackageConsoled(shipment.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
							found = true;
							break;
						}
					}
				}
				#endregion

				#region Non-Packaged Shipments

				else {
					if (m_scannedShipmentsConsol.Contains(shipment.EM_SHIPMENT_ID)) {
						found = true;
					}
				}

				#endregion

				if (found == false) {
					notScanned.Add(shipment);
				}
			}
			return notScanned;
		}

		/// <summary>
		/// Walks the scanned package entries and, once per shipment id, adds the first document row
		/// of each shipment that is not fully scanned. Example: shipment 7 has packages 1 and 2 and
		/// only package 1 is scanned. IsShipmentConsoled(7) is false, so one row for 7 is added,
		/// even if package 1 was recorded twice.
		/// </summary>
		public static List<ShipmentLite> GetPartialShipments() {
			List<ShipmentLite> retList = new List<ShipmentLite>();
			List<int> shipIds = new List<int>();
			foreach (ScannedPackages package in m_scannedPackagesConsol) {
				if (!IsShipmentConsoled(package.EM_SHIPMENT_ID) && !shipIds.Contains(package.EM_SHIPMENT_ID)) {
					shipIds.Add(package.EM_SHIPMENT_ID);
					retList.Add(GetShipmentsById(package.EM_SHIPMENT_ID));
				}
			}
			return retList;
		}

		/// <summary>
		/// Returns the first row of each shipment that has scans. Whole-shipment ids are tried
		/// first, and the package entries are used only when that pass matched no row. Scanned ids
		/// with no row in the document are skipped.
		/// </summary>
		public static List<ShipmentLite> GetCompleteShipments() {
			List<ShipmentLite> retList = new List<ShipmentLite>();
			List<ShipmentLite> shipments = GetAllShipments();
			//First by Shipment
			foreach (int shipment_id in m_scannedShipmentsConsol) {
				ShipmentLite retShip = shipments.Find(item => item.EM_SHIPMENT_ID == shipment_id);
				if (retShip != null) {
					retList.Add(retShip);
				}
			}
			//Then by Package
			if (retList.Count == 0) {
				foreach (ScannedPackages package in m_scannedPackagesConsol) {
					ShipmentLite retShip = shipments.Find(item => item.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);
					// Find always returns the same first row for a given id, so the Contains check
					// keeps each shipment to one entry in this pass. The whole-shipment pass above
					// has no such check.
					if (retShip != null && !retList.Contains(retShip)) {
						retList.Add(retShip);
					}
				}
			}
			return retList;
		}
		#endregion

		#region Consol Counts

		#region Next Destination

		/// <summary>
		/// True when any NextIntEntity row pairs this shipment with this entity id; a shipment may
		/// have several such rows.
		/// </summary>
		private static bool IsShipmentForNextDestination(int EMShipmentId, int DestinationEntityId) {
			return m_shipmentConsolDoc.NextIntEntity.Any(n => n.EM_SHIPMENT_ID == EMShipmentId && n.NEXT_INT_ENTITY_ID == DestinationEntityId);
		}

		/// <summary>
		/// Rebuilds the id list from the current document. It needs NextIntEntity to be non-null,
		/// and it keeps one entry per NextIntEntity row.
		/// </summary>
		private void LoadNextDestEMShipIds() {
			m_nextDestShipId.Clear();
			foreach (NextIntEntity ni in m_shipmentConsolDoc.NextIntEntity) {
				m_nextDestShipId.Add(ni.EM_SHIPMENT_ID);
			}
		}

		#endregion

		/// <summary>
		/// Distinct master labels of the rows that have one, ordered by label; unlabelled rows are
		/// left out.
		/// </summary>
		public static List<string> GetMasters() {
			IEnumerable<string> masterLabels = m_shipmentConsolDoc.ShipmentLite.Where(p => p.MASTER_LABELIsNull == false).OrderBy(p => p.MASTER_LABEL).Select(p => p.MASTER_LABEL).Distinct();
			return masterLabels.ToList();
		}
		/// <summary>
		/// Collects the distinct REFERENCE_NUMBER values of package references with type 100463
		/// across all given consolidations, in the order they are first found.
		/// </summary>
		public static ArrayList GetMastersForShipments(List<ShipmentConsolidation> shipments) {
			ArrayList masters = new ArrayList();
			foreach (ShipmentConsolidation shipment in shipments) {
				foreach (ShipmentPackage p in shipment.Packages) {
					foreach (ShipmentPackageReference r in p.References) {
						if (r.REFERENCE_TYPE_ID == 100463) { // Hardcoded for contained
							if (masters.Contains(r.REFERENCE_NUMBER) == false) {
								masters.Add(r.REFERENCE_NUMBER);
							}
						}
					}
				}
			}
			return masters;
		}

		/// <summary>
		/// Distinct non-null master labels of the given rows, in the order they are first found.
		/// </summary>
		public static List<string> GetMastersFromShipments(List<ShipmentLite> shipments) {
			List<string> masters = new List<string>();
			foreach (ShipmentLite shipment in shipments) {
				if (shipment.MASTER_LABELIsNull == false && masters.Contains(shipment.MASTER_LABEL) == false) {
					masters.Add(shipment.MASTER_LABEL);
				}
			}
			return masters;
		}

		/// <summary>
		/// Reads every document row whose ULTIMATE_DEST_ID equals the id and returns each non-null
		/// label once, in document order.
		/// </summary>
		public static List<string> GetMastersForDestinationEntityIdShipments(int DestinationEntityId, List<ShipmentLite> shipments) {
			List<string> labels = new List<string>();
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (shipment.ULTIMATE_DEST_ID == DestinationEntityId) {
					if (shipment.MASTER_LABELIsNull == false && labels.Contains(shipment.MASTER_LABEL) == false) {
						labels.Add(shipment.MASTER_LABEL);
					}
				}
			}
			return labels;
		}

		/// <summary>
		/// Keeps a shipment's label when that label has been scanned and the shipment has a
		/// NextIntEntity row. The match is on shipment id only, so the destination filter comes
		/// from the list of shipments passed in.
		/// </summary>
		public static List<string> GetScanMastersForNextDestinationEntityIdShipments(int DestinationEntityId, List<ShipmentLite> shipments) {
			List<string> labels = new List<string>();
			foreach (ShipmentLite shipment in shipments) {
                foreach (string label in Consol.m_scannedMastersConsol) {
					if (label == shipment.MASTER_LABEL) {
                        foreach (NextIntEntity dest in m_shipmentConsolDoc.NextIntEntity) {
                            if (shipment.EM_SHIPMENT_ID == dest.EM_SHIPMENT_ID) {
                                if (shipment.MASTER_LABELIsNull == false && labels.Contains(shipment.MASTER_LABEL) == false) {
                                    labels.Add(shipment.MASTER_LABEL);
                                }
                            }
                        }
					}
				}
			}
			return labels;
		}

		/// <summary>
		/// Keeps each scanned label once, taken from the given rows whose ultimate destination
		/// equals the id.
		/// </summary>
		public static List<string> GetScanMastersForDestinationEntityIdShipments(int DestinationEntityId, List<ShipmentLite> shipments) {
			List<string> labels = new List<string>();
			foreach (ShipmentLite shipment in shipments) {
				foreach (string label in Consol.m_scannedMastersConsol) {
					if (shipment.MASTER_LABEL == label) {
						if (shipment.ULTIMATE_DEST_ID == DestinationEntityId) {
							if (shipment.MASTER_LABELIsNull == false && labels.Contains(shipment.MASTER_LABEL) == false) {
								labels.Add(shipment.MASTER_LABEL);
							}
						}
					}
				}
			}
			return labels;
		}

		/// <summary>
		/// Returns rows, so a fully scanned shipment with two packages bound for this destination
		/// contributes two entries.
		/// </summary>
		public static List<ShipmentLite> GetScanShipmentsForNextDestinationEntityId(int DestinationEntity) {
			List<ShipmentLite> shipments = new List<ShipmentLite>();
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				// Only fully scanned shipments bound for this next destination are returned.
				if (IsShipmentConsoled(shipment.EM_SHIPMENT_ID)) {
					if (IsShipmentForNextDestination(shipment.EM_SHIPMENT_ID, DestinationEntity)) {
						shipments.Add(shipment);
					}
				}
			}
			return shipments;
		}

		/// <summary>
		/// Returns every row for the ultimate destination whose shipment has all of its packages
		/// scanned.
		/// </summary>
		public static List<ShipmentLite> GetScanShipmentsForDestinationEntityId(int DestinationEntity) {
			List<ShipmentLite> shipments = new List<ShipmentLite>();
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (shipment.ULTIMATE_DEST_ID == DestinationEntity) {
					if (IsShipmentConsoled(shipment.EM_SHIPMENT_ID)) {
						shipments.Add(shipment);
					}
				}
			}
			return shipments;
		}

		/// <summary>
		/// For each NextIntEntity row with this entity id, walks every document row. It keeps rows
		/// of that shipment that are scanned and have no master label.
		/// </summary>
		public static List<ShipmentLite> GetScanPackagesWithoutMasterNextDestination(int DestinationEntity) {
			List<ShipmentLite> packages = new List<ShipmentLite>();
			foreach (NextIntEntity dest in m_shipmentConsolDoc.NextIntEntity) {
				//Get all shipments for the nextdestination
				if (dest.NEXT_INT_ENTITY_ID == DestinationEntity) {
					foreach (ShipmentLite package in Consol.m_shipmentConsolDoc.ShipmentLite) {
						if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID) && dest.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID && package.MASTER_LABELIsNull == true) {
							packages.Add(package);
						}
					}
				}
			}
			return packages;
		}


		/// <summary>
		/// Scanned rows without a master label whose ultimate destination equals the id, in
		/// document order.
		/// </summary>
		public static List<ShipmentLite> GetScanPackagesWithoutMasterDestination(int DestinationEntity) {
			List<ShipmentLite> packages = new List<ShipmentLite>();
			foreach (ShipmentLite package in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
					if (package.ULTIMATE_DEST_ID == DestinationEntity) {
						if (package.MASTER_LABELIsNull == true) {
							packages.Add(package);
						}
					}
				}
			}
			return packages;
		}


		/// <summary>
		/// Gathers the rows of scanned shipments and of scanned packages, leaving out shipments
		/// that have a next destination. Returns the ultimate destination ids of those rows, each
		/// once, after ordering by that id. Repeated rows from repeated scans disappear in the
		/// Distinct step.
		/// </summary>
		public static List<int> GetScanDestinationEntities() {
			List<ShipmentLite> distinctDestShips = new List<ShipmentLite>();
			List<ShipmentLite> allShips = GetAllShipments();
			foreach (int shipment_id in m_scannedShipmentsConsol) {
				ShipmentLite retShip = allShips.Find(item => item.EM_SHIPMENT_ID == shipment_id);
				if (retShip != null && !m_nextDestShipId.Contains(retShip.EM_SHIPMENT_ID)) {
					distinctDestShips.Add(retShip);
				}
			}
			foreach (ScannedPackages package in m_scannedPackagesConsol) {
				ShipmentLite retShip = allShips.Find(item => item.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID);
				if (retShip != null && !m_nextDestShipId.Contains(retShip.EM_SHIPMENT_ID)) {
					distinctDestShips.Add(retShip);
				}
			}

			IEnumerable<int> distinctDestIds = distinctDestShips.OrderBy(p => p.ULTIMATE_DEST_ID).Select(p => p.ULTIMATE_DEST_ID).Distinct();
			return distinctDestIds.ToList();
		}

		/// <summary>
		/// A NextIntEntity row is added once for a whole-shipment scan and once for each scanned
		/// package of its shipment, so repeats are normal. The Distinct step reduces them to one id
		/// per next destination.
		/// </summary>
		public static List<int> GetScanNextDestinationEntities() {
			List<NextIntEntity> distinctNextDest = new List<NextIntEntity>();

			foreach (NextIntEntity dest in m_shipmentConsolDoc.NextIntEntity) {
				if (m_scannedShipmentsConsol.Contains(dest.EM_SHIPMENT_ID)) {
					distinctNextDest.Add(dest);
				}

				foreach (ScannedPackages package in m_scannedPackagesConsol) {
					if (package.EM_SHIPMENT_ID == dest.EM_SHIPMENT_ID) {
						distinctNextDest.Add(dest);
					}
				}
			}

			if (distinctNextDest != null) {
				IEnumerable<int> distinctNextDestIds = distinctNextDest.OrderBy(p => p.NEXT_INT_ENTITY_ID).Select(p => p.NEXT_INT_ENTITY_ID).Distinct();
				return distinctNextDestIds.ToList();
			}
			else
				return null;
		}

		public static int GetScannedMasterCount() {
			return Consol.m_scannedMastersConsol.Count;
		}

		public static int GetScannedShipmentCount() {
			return Consol.m_scannedShipmentsConsol.Count;
		}

		/// <summary>
		/// Counts entries, so a package recorded twice counts twice.
		/// </summary>
		public static int GetScannedPackageCount() {
			return Consol.m_scannedPackagesConsol.Count;
		}

		/// <summary>
		/// Copies NOT_RECEIVED_EMS_IDS into a new list, which is empty when the array is null or
		/// empty. It needs a loaded document.
		/// </summary>
		public static List<int> GetShipmentsNotReceived() {
			List<int> listShipmentsNotReceived = new List<int>();

			if (Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS != null && Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Count() > 0) {
				for (int i = 0; i < Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Count(); i++) {

					listShipmentsNotReceived.Add(Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS[i]);
				}
			}

			return listShipmentsNotReceived;
		}

		/// <summary>
		/// Walks every document row and returns, once each and in document order, the non-null
		/// labels of shipments bound for this next destination.
		/// </summary>
		public static List<string> GetMastersForNextDestinationEntityIdShipments(int DestinationEntityId, List<ShipmentLite> shipments) {
			List<string> labels = new List<string>();
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {

				if (IsShipmentForNextDestination(shipment.EM_SHIPMENT_ID, DestinationEntityId)) {
					if (shipment.MASTER_LABELIsNull == false && labels.Contains(shipment.MASTER_LABEL) == false) {
						labels.Add(shipment.MASTER_LABEL);
					}
				}
			}
			return labels;
		}

		/// <summary>
		/// Ultimate destination ids of the rows whose shipment has no next destination. This way a
		/// shipment routed through a next destination is grouped only under that next destination.
		/// </summary>
		public static List<int> GetUltDestinationEntities() {
			List<ShipmentLite> nonNextDestShips = new List<ShipmentLite>();

			//Get list of shipmentids that are not for nextDest
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (!m_nextDestShipId.Contains(shipment.EM_SHIPMENT_ID)) {
					nonNextDestShips.Add(shipment);
				}

			}

			//Get Distincts

			IEnumerable<int> alldestinations = nonNextDestShips.OrderBy(p => p.ULTIMATE_DEST_ID).Select(p => p.ULTIMATE_DEST_ID).Distinct();
			return alldestinations.ToList();

		}

		// this method will get all NextDestinations
		public static List<int> GetNextDestinationEntities() {
			if (Consol.m_shipmentConsolDoc.NextIntEntity != null) {
				IEnumerable<int> destinations =
				Consol.m_shipmentConsolDoc.NextIntEntity
					.OrderBy(p => p.NEXT_INT_ENTITY_ID)
					.Select(p => p.NEXT_INT_ENTITY_ID)
					.Distinct();

				return destinations.ToList();
			}
			else
				return null;
		}

		// all shipments for a NextDest
		public static List<ShipmentLite> GetShipmentsForNextDestinationEntityId(int DestinationEntityId) {
			List<ShipmentLite> shipments = new List<ShipmentLite>();

			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (IsShipmentForNextDestination(shipment.EM_SHIPMENT_ID, DestinationEntityId)) {
					shipments.Add(shipment);
				}
			}
			return shipments;
		}


		/// <summary>
		/// Like GetScanPackagesWithoutMasterNextDestination, but without the scanned check, so both
		/// scanned and unscanned rows without a master label are returned.
		/// </summary>
		public static List<ShipmentLite> GetPackagesWithoutMasterNextDestination(int DestinationEntity) {
			List<ShipmentLite> packages = new List<ShipmentLite>();
			foreach (NextIntEntity dest in m_shipmentConsolDoc.NextIntEntity) {
				//Get all shipments for the nextdestination
				if (dest.NEXT_INT_ENTITY_ID == DestinationEntity) {
					foreach (ShipmentLite package in Consol.m_shipmentConsolDoc.ShipmentLite) {
						if (dest.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID && package.MASTER_LABELIsNull == true) {
							packages.Add(package);
						}
					}
				}
			}

			return packages;
		}


		/// <summary>
		/// Distinct ultimate destination ids of the master's rows, in the order they are first
		/// found; an unknown label gives an empty list.
		/// </summary>
		public static List<int> GetDestinationEntitiesForMaster(String MasterLabel) {
			List<int> destIds = new List<int>();
			List<ShipmentLite> shipments = GetShipmentsForMaster(MasterLabel);
			foreach (ShipmentLite shipment in shipments) {
				if (destIds.Contains(shipment.ULTIMATE_DEST_ID) == false) {
					destIds.Add(shipment.ULTIMATE_DEST_ID);
				}
			}
			return destIds;
		}
		/// <summary>
		/// True when the master's rows go to two or more ultimate destinations. An unknown label
		/// has none and gives false.
		/// </summary>
		public static bool IsMixedMaster(String MasterLabel) {
			List<int> destIds = GetDestinationEntitiesForMaster(MasterLabel);
			if (destIds.Count > 1) {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Names the destination of the master's first row only, as alias, a dash and name; an
		/// unknown label gives N/A.
		/// </summary>
		public static String GetDestinationNameForMaster(String MasterLabel) {
			List<ShipmentLite> shipments = GetShipmentsForMaster(MasterLabel);
			if (shipments.Count > 0) {
				ShipmentLite shipment = shipments[0];
				return shipment.ULTIMATE_DEST_ALIAS + " - " + shipment.ULTIMATE_DEST_NAME;
			}
			return "N/A";
		}
		/// <summary>
		/// Returns the first row with this shipment id, or null when there is none.
		/// </summary>
		public static ShipmentLite GetShipmentsById(int EMShipmentId) {
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (shipment.EM_SHIPMENT_ID == EMShipmentId) {
					return shipment;
				}
			}
			return null;
		}
		public static List<ShipmentLite> GetShipmentsForMaster(String MasterLabel) {
			List<ShipmentLite> shipments = new List<ShipmentLite>();
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (shipment.MASTER_LABEL == MasterLabel) {
					shipments.Add(shipment);
				}
			}
			return shipments;
		}


		/// <summary>
		/// Keeps each consolidation at most once. The found flag ends both inner loops at the first
		/// reference of type 100463 that carries this label.
		/// </summary>
		public static List<ShipmentConsolidation> GetShipmentsForMaster(String MasterLabel, List<ShipmentConsolidation> Shipments) {
			List<ShipmentConsolidation> shipments = new List<ShipmentConsolidation>();
			foreach (ShipmentConsolidation shipment in Shipments) {
				bool found = false;
				foreach (ShipmentPackage package in shipment.Packages) {
					foreach (ShipmentPackageReference reference in package.References) {
						if (reference.REFERENCE_TYPE_ID == 100463 && reference.REFERENCE_NUMBER == MasterLabel) {
							shipments.Add(shipment);
							found = true;
							break;
						}
					}
					if (found) {
						break;
					}
				}
			}
			return shipments;
		}

		/// <summary>
		/// Every distinct ultimate destination id in the document, ordered by id.
		/// </summary>
		public static List<int> GetDestinationEntities() {
			IEnumerable<int> destinations = Consol.m_shipmentConsolDoc.ShipmentLite.OrderBy(p => p.ULTIMATE_DEST_ID).Select(p => p.ULTIMATE_DEST_ID).Distinct();
			return destinations.ToList();
		}
		/// <summary>
		/// Groups the rows by ULTIMATE_DEST_ID and collects the aliases of each group, adding an
		/// alias only when it is new. Each group is then keyed by its sorted aliases joined with a
		/// comma and space, followed by a dash and the group's name. Example: entity 5 with aliases
		/// B and A and name X becomes the key "A, B - X" mapped to 5. The SortedList keeps the keys
		/// in order.
		/// </summary>
		public static SortedList<string, int> GetDestinationEntitiesForShipments(List<ShipmentLite> shipments) {
			List<DestinationObject> destinations = new List<DestinationObject>();
			SortedList<string, int> retlist = new SortedList<string, int>();

			foreach (ShipmentLite shipment in shipments) {
				bool found = false;
				foreach (DestinationObject destin in destinations) {
					if (destin.EntityId == shipment.ULTIMATE_DEST_ID) {
						found = true;
						if (destin.Aliases.Contains(shipment.ULTIMATE_DEST_ALIAS) == false) {
							destin.Aliases.Add(shipment.ULTIMATE_DEST_ALIAS);
						}
						break;
					}
				}
				if (found == false) {
					destinations.Add(new DestinationObject(shipment.ULTIMATE_DEST_ID, shipment.ULTIMATE_DEST_NAME, shipment.ULTIMATE_DEST_ALIAS));
				}
			}
			foreach (DestinationObject destin in destinations) {
				destin.Aliases.Sort();
				String aliases = String.Empty;
				foreach (String alias in destin.Aliases) {
					// An empty first alias leaves the text empty, so the next alias starts it
					// without a separator.
					if (String.IsNullOrEmpty(aliases)) {
						aliases = alias;
					}
					else {
						aliases += ", " + alias;
					}
				}
				// When two entities build the same key, only the first is kept and the second
				// entity is left out of the result.
				if (!retlist.ContainsKey(aliases + " - " + destin.Name))
					retlist.Add(aliases + " - " + destin.Name, destin.EntityId);
			}
			return retlist;
		}

		public static List<ShipmentLite> GetShipmentsForDestinationEntityId(int DestinationEntityId) {
			List<ShipmentLite> shipments = new List<ShipmentLite>();
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (shipment.ULTIMATE_DEST_ID == DestinationEntityId) {
					shipments.Add(shipment);
				}
			}
			return shipments;
		}
		/// <summary>
		/// All rows with this shipment id, in document order, or an empty list when there are none;
		/// it needs a loaded document.
		/// </summary>
		public static List<ShipmentLite> GetPackagesForShipment(int EMShipmentId) {
			List<ShipmentLite> shipments = new List<ShipmentLite>();
			foreach (ShipmentLite shipment in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (shipment.EM_SHIPMENT_ID == EMShipmentId) {
					shipments.Add(shipment);
				}
			}
			return shipments;
		}

		/// <summary>
		/// Rows whose MASTER_LABEL equals the label exactly, using ordinal string equality.
		/// </summary>
		public static List<ShipmentLite> GetPackagesForMaster(String MasterLabel) {
			return Consol.m_shipmentConsolDoc.ShipmentLite.Where(p => p.MASTER_LABEL == MasterLabel).ToList();
		}

		/// <summary>
		/// Rows that carry no master label.
		/// </summary>
		public static List<ShipmentLite> GetPackagesNonMaster() {
			return Consol.m_shipmentConsolDoc.ShipmentLite.Where(p => p.MASTER_LABELIsNull == true).ToList();
		}

		/// <summary>
		/// Rows for the ultimate destination that have no master label, whether or not they are
		/// scanned.
		/// </summary>
		public static List<ShipmentLite> GetPackagesWithoutMasterDestination(int DestinationEntity) {
			List<ShipmentLite> packages = new List<ShipmentLite>();
			foreach (ShipmentLite package in Consol.m_shipmentConsolDoc.ShipmentLite) {
				if (package.ULTIMATE_DEST_ID == DestinationEntity) {
					if (package.MASTER_LABELIsNull == true) {
						packages.Add(package);
					}
				}
			}
			return packages;
		}
		public static void ConsolShipment(int EMShipmentId) {
			List<ShipmentLite> packages = GetPackagesForShipment(EMShipmentId);
			// One package entry is added for each row of the shipment not yet scanned.
			if (packages.Count > 0) {
				foreach (ShipmentLite package in packages) {
					if (IsPackageConsoled(EMShipmentId, package.PACKAGE_ID) == false)
						m_scannedPackagesConsol.Add(new ScannedPackages(EMShipmentId, package.PACKAGE_ID));
				}
			}
			else {
				// Reached only when the document has no row for the id. The id is added even when
				// it is already in the list.
				m_scannedShipmentsConsol.Add(EMShipmentId);
			}
		}
		/// <summary>
		/// True when every row of the shipment has a scanned entry. A shipment with no rows counts
		/// as consoled, because the loop never runs.
		/// </summary>
		public static bool IsShipmentConsoled(int EMShipmentId) {
			List<ShipmentLite> packages = GetPackagesForShipment(EMShipmentId);
			bool consoled = true;
			foreach (ShipmentLite package in packages) {
				if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID) == false) {
					consoled = false;
					break;
				}
			}
			return consoled;
		}
		/// <summary>
		/// Records no reference; only ConsolMaster adds references through AddReference.
		/// </summary>
		public static void ConsolPackage(int EMShipmentId, int EMShipmentPackageId) {
			m_scannedPackagesConsol.Add(new ScannedPackages(EMShipmentId, EMShipmentPackageId));
		}
		/// <summary>
		/// Walks backwards so that removing an entry does not shift entries still waiting to be
		/// checked. Every matching entry is removed, including repeats.
		/// </summary>
		public static void ClearConsoledPackage(int EMShipmentId, int EMShipmentPackageId) {
			for (int i = m_scannedPackagesConsol.Count - 1; i >= 0; i--) {
				if (m_scannedPackagesConsol[i].EM_SHIPMENT_ID == EMShipmentId && m_scannedPackagesConsol[i].EM_SHIPMENT_PACKAGE_ID == EMShipmentPackageId) {
					m_scannedPackagesConsol.Remove(m_scannedPackagesConsol[i]);
				}
			}
		}
		/// <summary>
		/// Linear search over the scanned entries; true when any entry matches both ids.
		/// </summary>
		public static bool IsPackageConsoled(int EMShipmentId, int EMShipmentPackageId) {
			foreach (ScannedPackages package in m_scannedPackagesConsol) {
				if (package.EM_SHIPMENT_ID == EMShipmentId && package.EM_SHIPMENT_PACKAGE_ID == EMShipmentPackageId) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Compares with the ArrayList's Contains, so the label must match exactly.
		/// </summary>
		public static bool IsMasterConsoled(String MasterLabel) {
			if (m_scannedMastersConsol != null && m_scannedMastersConsol.Count > 0) {
				if (m_scannedMastersConsol.Contains(MasterLabel)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks the shipment id against NOT_RECEIVED_EMS_IDS. It gives true when that array is
		/// null or empty, and false only when the id is listed.
		/// </summary>
		public static bool IsPackageReceived(int EMShipmentId) {
			if (Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS != null && Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Length > 0) {
				if (Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Contains(EMShipmentId)) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// False when any row with this package label belongs to a not-received shipment. An
		/// unknown label, or a missing list, gives true.
		/// </summary>
		public static bool IsPackageReceived(String PackageLabel) {
			if (Consol.m_shipmentConsolDoc.ShipmentLite != null && Consol.m_shipmentConsolDoc.ShipmentLite.Length > 0) {
				foreach (ShipmentLite package in Consol.m_shipmentConsolDoc.ShipmentLite) {
					if (package.PACKAGE_LABEL == PackageLabel) {
						if (Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS != null && Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Length > 0) {
							if (Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Contains(package.EM_SHIPMENT_ID)) {
								return false;
							}
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// False when any row of the master belongs to a not-received shipment; otherwise true,
		/// including for an unknown label.
		/// </summary>
		public static bool IsMasterReceived(String MasterLabel) {
			if (Consol.m_shipmentConsolDoc.ShipmentLite != null && Consol.m_shipmentConsolDoc.ShipmentLite.Length > 0) {
				foreach (ShipmentLite package in Consol.m_shipmentConsolDoc.ShipmentLite) {
					if (package.MASTER_LABEL == MasterLabel) {
						if (Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS != null && Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Length > 0) {
							if (Consol.m_shipmentConsolDoc.NOT_RECEIVED_EMS_IDS.Contains(package.EM_SHIPMENT_ID)) {
								return false;
							}
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Scans each of the master's package rows that is not yet scanned and adds a reference for
		/// each one. Packages that were already scanned singly get no reference. The label is
		/// recorded once, even when no row carries it.
		/// </summary>
		public static void ConsolMaster(String MasterLabel) {
			List<ShipmentLite> packages = GetPackagesForMaster(MasterLabel);
			if (packages.Count > 0) {
				foreach (ShipmentLite package in packages) {
					if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID) == false) {
						ConsolPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
						AddReference(package);
					}
				}
			}
			if (!m_scannedMastersConsol.Contains(MasterLabel)) {
				m_scannedMastersConsol.Add(MasterLabel);
			}
		}
		/// <summary>
		/// Adds one reference per call without checking for repeats. ConsolMaster calls it only for
		/// packages it has just scanned, so each such package gets one reference.
		/// </summary>
		public static void AddReference(ShipmentLite package) {
			ShipmentReference newRef = new ShipmentReference();
			newRef.EM_SHIPMENT_ID = package.EM_SHIPMENT_ID;
			newRef.REFERENCE_NUMBER = ReferenceNumber(package);
			newRef.REFERENCE_TYPE_ID = 100718;
			m_shipRefs.Add(newRef);
		}
		/// <summary>
		/// The text is built from the package and master labels and ends with a space.
		/// DeleteReference rebuilds the same text to find the entry, so both must keep the same
		/// format.
		/// </summary>
		private static String ReferenceNumber(ShipmentLite package) {
			return String.Format("Package {0} consoled for Master {1} ", package.PACKAGE_LABEL, package.MASTER_LABEL);
		}
		public static void DeleteReference(ShipmentLite package) {
			// This removes the reference written for this package. The list is replaced by a copy
			// instead of being changed in place.
			String referenceNumber = ReferenceNumber(package);
			// Only the first matching reference is removed.
			ShipmentReference delRef = m_shipRefs.Where(r => r.EM_SHIPMENT_ID == package.EM_SHIPMENT_ID && r.REFERENCE_NUMBER == referenceNumber).FirstOrDefault();
			if (delRef != null) {
				List<ShipmentReference> newRefs = new List<ShipmentReference>();
				newRefs.AddRange(m_shipRefs);
				newRefs.Remove(delRef);
				m_shipRefs = newRefs;
			}
		}
		/// <summary>
		/// Unscans each scanned package of the master, deletes its reference and then drops the
		/// label. The package step is skipped when no master at all is recorded as scanned, but the
		/// label removal still runs.
		/// </summary>
		public static void ClearConsoledMaster(String MasterLabel) {
			List<ShipmentLite> packages = GetPackagesForMaster(MasterLabel);
			if (packages.Count > 0 && m_scannedMastersConsol.Count > 0) {
				foreach (ShipmentLite package in packages) {
					if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
						ClearConsoledPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
						DeleteReference(package);
					}
				}
			}
			m_scannedMastersConsol.Remove(MasterLabel);
		}


		/// <summary>
		/// Unscans only the master's packages whose shipment has a next destination. The label
		/// stays scanned while any other package of the master remains scanned. Example: master M
		/// has scanned packages in shipment 4, which has a next destination, and shipment 9, which
		/// does not. Package 4 is cleared, package 9 sets exists, and M stays in the list.
		/// </summary>
		public static void RemoveMasterNextDest(String MasterLabel) {
			List<ShipmentLite> packages = GetPackagesForMaster(MasterLabel);
			bool exists = false;
			if (packages.Count > 0 && m_scannedMastersConsol.Count > 0) {
				foreach (ShipmentLite package in packages) {
					if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID) && m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
						ClearConsoledPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
						DeleteReference(package);
						// Boxes the id and removes only its first occurrence; nothing happens if
						// the id is absent.
						m_scannedShipmentsConsol.Remove(package.EM_SHIPMENT_ID);
					}
					else if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
						exists = true;
					}
				}
			}
			if (!exists) {
				m_scannedMastersConsol.Remove(MasterLabel);
			}
		}

		/// <summary>
		/// Mirror of RemoveMasterNextDest. It unscans only packages of shipments without a next
		/// destination and keeps the label while any next-destination package of the master stays
		/// scanned.
		/// </summary>
		public static void RemoveMasterUltDest(String MasterLabel) {
			List<ShipmentLite> packages = GetPackagesForMaster(MasterLabel);
			bool exists = false;
			if (packages.Count > 0 && m_scannedMastersConsol.Count > 0) {
				foreach (ShipmentLite package in packages) {
					if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID) && !m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
						ClearConsoledPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
						DeleteReference(package);
						m_scannedShipmentsConsol.Remove(package.EM_SHIPMENT_ID);
					}
					else if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
						exists = true;
					}
				}
			}
			if (!exists) {
				m_scannedMastersConsol.Remove(MasterLabel);
			}
		}
		/// <summary>
		/// Unscans every row of the shipment and removes the shipment id from the whole-shipment
		/// list once per row. References recorded for its packages are left in place.
		/// </summary>
		public static void RemoveShipments(ShipmentLite shipment) {

			List<ShipmentLite> packages = GetPackagesForShipment(shipment.EM_SHIPMENT_ID);
			if (shipment != null) {
				foreach (ShipmentLite package in packages) {
					ClearConsoledPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
					m_scannedShipmentsConsol.Remove(package.EM_SHIPMENT_ID);
				}
			}
		}

		#endregion

		#region Shipment Search Methods

		/// <summary>
		/// Filters GetCompleteShipments, which holds one row per shipment, so only that row's
		/// master label is tested.
		/// </summary>
		public static List<ShipmentLite> GetScannedPackagesNonMaster() {
			return GetCompleteShipments().Where(p => p.MASTER_LABELIsNull).ToList();
		}

		/// <summary>
		/// For each row in document order, tries the package label, then the shipment id number,
		/// then the package id as text, and returns the first row that matches any of them.
		/// Example: the input "123" returns an earlier row whose SHIPMENT_ID_NUMBER is "123" before
		/// a later row whose label is "123".
		/// </summary>
		public static ShipmentLite GetShipmentByPackageNumber(string PackageNumber) {
			ShipmentLite retShip = null;
			foreach (ShipmentLite item in m_shipmentConsolDoc.ShipmentLite) {
				if (!item.PACKAGE_LABELIsNull && PackageNumber == item.PACKAGE_LABEL) {
					retShip = item;
					break;
				}
				else if (!item.SHIPMENT_ID_NUMBERIsNull && PackageNumber == item.SHIPMENT_ID_NUMBER) {
					retShip = item;
					break;
				}
				else if (PackageNumber == item.PACKAGE_ID.ToString()) {
					retShip = item;
					break;
				}
			}
			return retShip;
		}
		#endregion

		#region Tree View Display Methods
		/// <summary>
		/// Adds one root, titled with the size of the given list, and one node per given row. Each
		/// node holds child nodes for every package of that shipment, green when scanned and black
		/// otherwise. A shipment given as several rows appears several times.
		/// </summary>
		public static void DisplayShipments(TreeView tvShipments, String nodeDescription, List<ShipmentLite> shipments, bool expanded) {
			TreeNode root = new TreeNode(nodeDescription + " (" + shipments.Count.ToString() + "):");
			foreach (ShipmentLite shipment in shipments) {
				TreeNode treeShipment = new TreeNode("SID: " + shipment.SHIPMENT_ID_NUMBER);
				treeShipment.Tag = shipment;
				List<ShipmentLite> packages = GetPackagesForShipment(shipment.EM_SHIPMENT_ID);
				foreach (ShipmentLite package in packages) {
					TreeNode treePackage;
					if (package.PACKAGE_LABELIsNull) {
						treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
					}
					else {
						treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
					}
					treePackage.Tag = package;
					if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
						treePackage.ForeColor = System.Drawing.Color.Green;
					}
					else {
						treePackage.ForeColor = System.Drawing.Color.Black;
					}
					treeShipment.Nodes.Add(treePackage);
				}
				root.Nodes.Add(treeShipment);
			}
			tvShipments.Nodes.Add(root);
			if (expanded) {
				root.Expand();
			}
		}


		/// <summary>
		/// Fills the two roots supplied by the caller: one child per master with all its package
		/// rows, and the loose packages under rootLoose. Both are then appended, and the view's
		/// first node is expanded, which is root only when the view started empty.
		/// </summary>
		public static void DisplayMasters(TreeView tvShipments, TreeNode root, List<string> masters, TreeNode rootLoose, List<ShipmentLite> loosePackages) {
			foreach (string mast in masters) {
				List<ShipmentLite> packages = GetPackagesForMaster(mast);
				TreeNode master = new TreeNode("Master: " + mast + " (" + packages.Count.ToString() + ")");
				master.Tag = mast;
				foreach (ShipmentLite package in packages) {
					TreeNode treePackage;
					if (package.PACKAGE_LABELIsNull) {
						treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
					}
					else {
						treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
					}
					treePackage.Tag = package;
					if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
						treePackage.ForeColor = System.Drawing.Color.Green;
					}
					else {
						treePackage.ForeColor = System.Drawing.Color.Black;
					}
					master.Nodes.Add(treePackage);
				}
				root.Nodes.Add(master);
			}
			foreach (ShipmentLite package in loosePackages) {
				TreeNode treePackage;
				if (package.PACKAGE_LABELIsNull) {
					treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
				}
				else {
					treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
				}
				treePackage.Tag = package;
				if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
					treePackage.ForeColor = System.Drawing.Color.Green;
				}
				else {
					treePackage.ForeColor = System.Drawing.Color.Black;
				}
				rootLoose.Nodes.Add(treePackage);
			}
			tvShipments.Nodes.Add(root);
			tvShipments.Nodes.Add(rootLoose);
			tvShipments.Nodes[0].Expand();
		}

		public static void DisplayDestinations(TreeView tvShipments, TreeNode root, List<int> destinations) {
			foreach (int shipmentDest in destinations) {
				List<ShipmentLite> shipments = GetShipmentsForDestinationEntityId(shipmentDest);
				string AliasD = null;
				string NameD = null;
				foreach (var item in shipments) {
					if (item.ULTIMATE_DEST_ID == shipmentDest) {
						// The last matching row sets the alias and name. With no rows they stay
						// null, and concatenation prints them as empty text.
						NameD = (item.ULTIMATE_DEST_NAME).ToString();
						AliasD = (item.ULTIMATE_DEST_ALIAS).ToString();
					}
				}
				TreeNode Destination = new TreeNode("Dest: " + AliasD + " - " + NameD);
				Destination.Tag = shipmentDest;
				// The masters come from every document row for this destination. Each master node
				// lists all of its package rows, including any bound elsewhere.
				List<string> masters = GetMastersForDestinationEntityIdShipments(shipmentDest, shipments);
				TreeNode masterLabels = new TreeNode("Master Labels (" + masters.Count.ToString() + "):");
				foreach (string mast in masters) {
					List<ShipmentLite> packages = GetPackagesForMaster(mast);
					TreeNode master = new TreeNode("Master Label: " + mast + " (" + packages.Count.ToString() + ")");
					master.Tag = mast;
					foreach (ShipmentLite package in packages) {
						TreeNode treePackage;
						if (package.PACKAGE_LABELIsNull) {
							treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
						}
						else {
							treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
						}
						treePackage.Tag = package;
						if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
							treePackage.ForeColor = System.Drawing.Color.Green;
						}
						else {
							treePackage.ForeColor = System.Drawing.Color.Black;
						}
						master.Nodes.Add(treePackage);
					}
					masterLabels.Nodes.Add(master);
				}
				Destination.Nodes.Add(masterLabels);
				// Loose packages are all rows without a master for this destination, whether
				// scanned or not.
				List<ShipmentLite> packagesNoMaster = GetPackagesWithoutMasterDestination(shipmentDest);
				TreeNode packagesNode = new TreeNode("Packages (" + packagesNoMaster.Count.ToString() + "):");
				foreach (ShipmentLite package in packagesNoMaster) {
					TreeNode treePackage;
					if (package.PACKAGE_LABELIsNull) {
						treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
					}
					else {
						treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
					}
					treePackage.Tag = package;
					if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
						treePackage.ForeColor = System.Drawing.Color.Green;
					}
					else {
						treePackage.ForeColor = System.Drawing.Color.Black;
					}
					packagesNode.Nodes.Add(treePackage);
				}
				Destination.Nodes.Add(packagesNode);
				root.Nodes.Add(Destination);
			}

			tvShipments.Nodes.Add(root);
			tvShipments.Nodes[0].Expand();
		}

		/// <summary>
		/// Builds the next-destination branch under root, with names taken from LocationContext,
		/// and then the ultimate-destination branch under rootUltDest. Packages of shipments with a
		/// next destination are hidden from the second branch, so each package appears under only
		/// one branch.
		/// </summary>
		public static void DisplayNextDestinations(TreeView tvShipments, TreeNode root, List<int> nextDestinations, TreeNode rootUltDest, List<int> ultDestinations) {

			foreach (int shipmentDest in nextDestinations) {
				// this should get all shipments for that destination
				List<ShipmentLite> shipments = GetShipmentsForNextDestinationEntityId(shipmentDest);
				String Alias = null;
				String Name = null;

				// The last LocationContext row with this entity id sets the name; with no match,
				// the node shows only the dash.
				foreach (LocationContext lc in m_shipmentConsolDoc.LocationContext) {
					if (lc.ENTITY_ID == shipmentDest) {
						Alias = (lc.LOCATION_ALIAS).ToString();
						Name = (lc.NAME).ToString();
					}
				}
				TreeNode Destination = new TreeNode("Dest: " + Alias + " - " + Name);
				Destination.Tag = shipmentDest;
				// should display a list of masters for this shipment.
				List<string> masters = GetMastersForNextDestinationEntityIdShipments(shipmentDest, shipments);
				TreeNode masterLabels = new TreeNode("Master Labels (" + masters.Count.ToString() + "):");
				// Should be Distinct masters for that shipment
				foreach (string mast in masters) {
					List<ShipmentLite> packages = GetPackagesForMaster(mast);
					// Only the master's rows that are in this destination's list are counted and
					// shown. Example: a master with five rows, two of them for this destination,
					// shows "(2)" and two package nodes.
					int countPackages = 0;
					// get the count of packages that are for this Next Destination.
					foreach (ShipmentLite sl in packages) {
						if (shipments.Contains(sl)) {
							countPackages++;
						}
					}

					TreeNode master = new TreeNode("Master Label: " + mast + " (" + countPackages + ")");
					master.Tag = mast;
					foreach (ShipmentLite package in packages) {
						if (shipments.Contains(package)) {
							TreeNode treePackage;
							if (package.PACKAGE_LABELIsNull) {
								treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
							}
							else {
								treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
							}
							treePackage.Tag = package;
							if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
								treePackage.ForeColor = System.Drawing.Color.Green;
							}
							else {
								treePackage.ForeColor = System.Drawing.Color.Black;
							}
							master.Nodes.Add(treePackage);
						}
					}
					masterLabels.Nodes.Add(master);
				}
				Destination.Nodes.Add(masterLabels);
				// this should get all packages for that Destination
				List<ShipmentLite> packagesNoMaster = GetPackagesWithoutMasterNextDestination(shipmentDest);
				TreeNode packagesNode = new TreeNode("Packages (" + packagesNoMaster.Count.ToString() + "):");
				foreach (ShipmentLite package in packagesNoMaster) {
					// Rows from GetPackagesWithoutMasterNextDestination already belong to a next
					// destination, so this check keeps all of them.
					if (m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
						TreeNode treePackage;
						if (package.PACKAGE_LABELIsNull) {
							treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
						}
						else {
							treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
						}
						treePackage.Tag = package;
						if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
							treePackage.ForeColor = System.Drawing.Color.Green;
						}
						else {
							treePackage.ForeColor = System.Drawing.Color.Black;
						}

						packagesNode.Nodes.Add(treePackage);
					}
				}
				Destination.Nodes.Add(packagesNode);
				root.Nodes.Add(Destination);

			}
			// Ultimate destinations get the same layout, and each master's count includes only
			// rows whose shipment has no next destination.
			foreach (int shipmentDest in ultDestinations) {
				List<ShipmentLite> shipments = GetShipmentsForDestinationEntityId(shipmentDest);
				String Alias = null;
				String Name = null;

				foreach (ShipmentLite shipment in shipments) {
					if (shipment.ULTIMATE_DEST_ID == shipmentDest) {
						Alias = (shipment.ULTIMATE_DEST_ALIAS).ToString();
						Name = (shipment.ULTIMATE_DEST_NAME).ToString();
					}
				}
				TreeNode Destination = new TreeNode("Dest: " + Alias + " - " + Name);
				Destination.Tag = shipmentDest;
				List<string> masters =
					GetMastersForDestinationEntityIdShipments(shipmentDest, shipments);
				TreeNode masterLabels = new TreeNode("Master Labels (" + masters.Count.ToString() + "):");
				foreach (string mast in masters) {
					List<ShipmentLite> packages = GetPackagesForMaster(mast);
					int countPackages = 0;

					foreach (ShipmentLite sl in packages) {
						// this really should never happen but just in case we should handle it.
						if (!m_nextDestShipId.Contains(sl.EM_SHIPMENT_ID)) {
							countPackages++;
						}
					}
					TreeNode master = new TreeNode("Master Label: " + mast + " (" + countPackages + ")");
					master.Tag = mast;
					foreach (ShipmentLite package in packages) {
						if (!m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
							TreeNode treePackage;
							if (package.PACKAGE_LABELIsNull) {
								treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
							}
							else {
								treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
							}
							treePackage.Tag = package;
							if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
								treePackage.ForeColor = System.Drawing.Color.Green;
							}
							else {
								treePackage.ForeColor = System.Drawing.Color.Black;
							}
							master.Nodes.Add(treePackage);
						}
					}
					masterLabels.Nodes.Add(master);
				}
				Destination.Nodes.Add(masterLabels);
				List<ShipmentLite> packagesNoMaster = GetPackagesWithoutMasterDestination(shipmentDest);
				TreeNode packagesNode = new TreeNode("Packages (" + packagesNoMaster.Count.ToString() + "):");
				foreach (ShipmentLite package in packagesNoMaster) {
					// if its not shipments that are for next destination show it.
					if (!m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
						TreeNode treePackage;
						if (package.PACKAGE_LABELIsNull) {
							treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
						}
						else {
							treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
						}
						treePackage.Tag = package;
						if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
							treePackage.ForeColor = System.Drawing.Color.Green;
						}
						else {
							treePackage.ForeColor = System.Drawing.Color.Black;
						}
						packagesNode.Nodes.Add(treePackage);
					}
				}
				Destination.Nodes.Add(packagesNode);
				rootUltDest.Nodes.Add(Destination);
			}

			tvShipments.Nodes.Add(root);
			tvShipments.Nodes.Add(rootUltDest);
			tvShipments.Nodes[0].Expand();
		}


		/// <summary>
		/// Same layout as DisplayNextDestinations but built from scanned data. A destination node
		/// appears only when at least one of its shipments is fully scanned, masters are taken only
		/// from scanned labels, and loose packages are only the scanned rows without a master.
		/// Master nodes still list unscanned rows, shown in black.
		/// </summary>
		public static void DisplayScanNextDestinations(TreeView tvShipments, TreeNode root, List<int> nextDestinations, TreeNode rootUltDest, List<int> ultDestinations) {

			foreach (int shipmentDest in nextDestinations) {
				// this should get all shipments for that destination
				List<ShipmentLite> shipments = GetScanShipmentsForNextDestinationEntityId(shipmentDest);
				String Alias = null;
				String Name = null;
				if (shipments.Count > 0) {
					foreach (LocationContext lc in m_shipmentConsolDoc.LocationContext) {
						if (lc.ENTITY_ID == shipmentDest) {
							Alias = (lc.LOCATION_ALIAS).ToString();
							Name = (lc.NAME).ToString();
						}
					}

					TreeNode Destination = new TreeNode("Dest: " + Alias + " - " + Name);
					Destination.Tag = shipmentDest;
					// should display a list of masters for this shipment.
					List<string> masters = GetScanMastersForNextDestinationEntityIdShipments(shipmentDest, shipments);
					TreeNode masterLabels = new TreeNode("Master Labels (" + masters.Count.ToString() + "):");
					// Should be Distinct masters for that shipment
					foreach (string mast in masters) {
						List<ShipmentLite> packages = GetPackagesForMaster(mast);
						int countPackages = 0;
						// get the count of packages that are for this Next Destination.
						foreach (ShipmentLite sl in packages) {
							// Counts the master's rows whose shipment has any next destination,
							// not only this one.
							if (m_nextDestShipId.Contains(sl.EM_SHIPMENT_ID))
								countPackages++;
						}

						TreeNode master = new TreeNode("Master Label: " + mast + " (" + countPackages + ")");
						master.Tag = mast;
						foreach (ShipmentLite package in packages) {
							if (m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
								TreeNode treePackage;
								if (package.PACKAGE_LABELIsNull) {
									treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
								}
								else {
									treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
								}
								treePackage.Tag = package;
								if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
									treePackage.ForeColor = System.Drawing.Color.Green;
								}
								else {
									treePackage.ForeColor = System.Drawing.Color.Black;
								}
								master.Nodes.Add(treePackage);
							}
						}
						masterLabels.Nodes.Add(master);
					}
					Destination.Nodes.Add(masterLabels);
					// this should get all packages for that Destination
					List<ShipmentLite> packagesNoMaster = GetScanPackagesWithoutMasterNextDestination(shipmentDest);
					TreeNode packagesNode = new TreeNode("Packages (" + packagesNoMaster.Count.ToString() + "):");
					foreach (ShipmentLite package in packagesNoMaster) {
						if (m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
							TreeNode treePackage;
							if (package.PACKAGE_LABELIsNull) {
								treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
							}
							else {
								treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
							}
							treePackage.Tag = package;
							if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
								treePackage.ForeColor = System.Drawing.Color.Green;
							}
							else {
								treePackage.ForeColor = System.Drawing.Color.Black;
							}
							packagesNode.Nodes.Add(treePackage);
						}
					}
					Destination.Nodes.Add(packagesNode);
					root.Nodes.Add(Destination);
				}
			}

			foreach (int shipmentDest in ultDestinations) {
				// A destination is skipped unless at least one shipment for it is fully scanned.
				List<ShipmentLite> shipments = GetScanShipmentsForDestinationEntityId(shipmentDest);
				String Alias = null;
				String Name = null;

				if (shipments.Count > 0) {
					foreach (ShipmentLite shipment in shipments) {
						if (shipment.ULTIMATE_DEST_ID == shipmentDest) {
							Alias = (shipment.ULTIMATE_DEST_ALIAS).ToString();
							Name = (shipment.ULTIMATE_DEST_NAME).ToString();
						}
					}

					TreeNode Destination = new TreeNode("Dest: " + Alias + " - " + Name);
					Destination.Tag = shipmentDest;
					List<string> masters =
						GetScanMastersForDestinationEntityIdShipments(shipmentDest, shipments);
					TreeNode masterLabels = new TreeNode("Master Labels (" + masters.Count.ToString() + "):");
					foreach (string mast in masters) {
						List<ShipmentLite> packages = GetPackagesForMaster(mast);
						int countPackages = 0;

						foreach (ShipmentLite sl in packages) {
							// this really should never happen but just in case we should handle it.
							if (!m_nextDestShipId.Contains(sl.EM_SHIPMENT_ID))
								countPackages++;
						}
						TreeNode master = new TreeNode("Master Label: " + mast + " (" + countPackages + ")");
						master.Tag = mast;
						foreach (ShipmentLite package in packages) {
							if (!m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
								TreeNode treePackage;
								if (package.PACKAGE_LABELIsNull) {
									treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
								}
								else {
									treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
								}
								treePackage.Tag = package;
								if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
									treePackage.ForeColor = System.Drawing.Color.Green;
								}
								else {
									treePackage.ForeColor = System.Drawing.Color.Black;
								}
								master.Nodes.Add(treePackage);
							}
						}
						masterLabels.Nodes.Add(master);
					}
					Destination.Nodes.Add(masterLabels);
					// Only scanned rows without a master reach this list, so every loose package
					// here is shown green.
					List<ShipmentLite> packagesNoMaster = GetScanPackagesWithoutMasterDestination(shipmentDest);
					TreeNode packagesNode = new TreeNode("Packages (" + packagesNoMaster.Count.ToString() + "):");
					foreach (ShipmentLite package in packagesNoMaster) {
						// if its not shipments that are for next destination show it.
						if (!m_nextDestShipId.Contains(package.EM_SHIPMENT_ID)) {
							TreeNode treePackage;
							if (package.PACKAGE_LABELIsNull) {
								treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
							}
							else {
								treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
							}
							treePackage.Tag = package;
							if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
								treePackage.ForeColor = System.Drawing.Color.Green;
							}
							else {
								treePackage.ForeColor = System.Drawing.Color.Black;
							}
							packagesNode.Nodes.Add(treePackage);
						}
					}
					Destination.Nodes.Add(packagesNode);
					rootUltDest.Nodes.Add(Destination);
				}
			}

			tvShipments.Nodes.Add(root);
			tvShipments.Nodes.Add(rootUltDest);
			tvShipments.Nodes[0].Expand();
		}

		private static void DisplayDiagnostics() {
			String Message = null;
			Message += "AllShipments: " + m_GetAllShipments.ToString() + "\n\n";
			Message += "NotScanned: " + m_GetNotScannedShipments.ToString() + "\n\n";
			Message += "PartialScanned: " + m_GetPartialScannedShipments.ToString() + "\n\n";
			Message += "Complete: " + m_GetCompleteShipments.ToString() + "\n\n";
			MessageBox.Show(Message, "Diagnostics");
		}
		// Used for Not Received Shipments
		public static void DisplayShipmentsNotReceived(TreeView tvShipments, String nodeDescription, List<int> shipments, bool expanded) {
			// Walks every row and keeps those whose shipment id is in the list. A shipment with
			// several packages therefore adds one shipment node per row, each repeating all of its
			// packages. The root count is the length of the id list.
			List<ShipmentLite> shipmentLists = GetAllShipments();
			TreeNode root = new TreeNode(nodeDescription + " (" + shipments.Count.ToString() + "):");

			foreach (ShipmentLite shipment in shipmentLists) {
				// if there is a master.  I don't know if not received with master is necessary
				// so I am not going to work with masters at all for this.
				if (shipments.Contains(shipment.EM_SHIPMENT_ID)) {
					TreeNode treeShipment = new TreeNode("SID: " + shipment.SHIPMENT_ID_NUMBER);
					treeShipment.Tag = shipment;

					List<ShipmentLite> currentPackage = GetPackagesForShipment(shipment.EM_SHIPMENT_ID);
					foreach (ShipmentLite package in currentPackage) {
						TreeNode treePackage;
						if (package.PACKAGE_LABELIsNull) {
							treePackage = new TreeNode("Pkg Id: " + package.PACKAGE_ID.ToString());
						}
						else {
							treePackage = new TreeNode("Pkg Label: " + package.PACKAGE_LABEL);
						}
						treePackage.Tag = package;
						if (IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID)) {
							treePackage.ForeColor = System.Drawing.Color.Green;
						}
						else {
							treePackage.ForeColor = System.Drawing.Color.Black;
						}
						treeShipment.Nodes.Add(treePackage);
					}
					root.Nodes.Add(treeShipment);

				}
			}
			tvShipments.Nodes.Add(root);
			if (expanded) {
				root.Expand();
			}
		}

		#endregion

		/// <summary>
		/// Closes the download message box titled Complete. It turns itself off after one tick, so
		/// it acts once per download.
		/// </summary>
		private void timerCloseMessageBox_Tick(object sender, EventArgs e) {
			Utilities.CloseMessageBox("Complete");
			this.timerCloseMessageBox.Enabled = false;
		}

		/// <summary>
		/// Updates the menu checks and saves the style straight away, so the next Scan press and
		/// later sessions use the Classic scanning form.
		/// </summary>
		private void miClassicScan_Click(object sender, EventArgs e) {
			this.miOnDemandScan.Checked = false;
			this.miClassicScan.Checked = true;

			ConfigurationManager.ConsolScanStyle = ConfigurationManager.SCAN_STYLE.CLASSIC;
			ConfigurationManager.SaveConfig();
		}

		/// <summary>
		/// Updates the menu checks and saves the style straight away, so the next Scan press and
		/// later sessions use the on-demand scanning form.
		/// </summary>
		private void miOnDemandScan_Click(object sender, EventArgs e) {
			this.miOnDemandScan.Checked = true;
			this.miClassicScan.Checked = false;

			ConfigurationManager.ConsolScanStyle = ConfigurationManager.SCAN_STYLE.ONDEMAND;
			ConfigurationManager.SaveConfig();
		}
	}
}
