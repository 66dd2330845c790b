namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
    partial class Receipt
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Receipt));
            this.label1 = new System.Windows.Forms.Label();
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
            this.miUploadStatus = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.miClearScans = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.miShipmentView = new System.Windows.Forms.MenuItem();
            this.miMasterView = new System.Windows.Forms.MenuItem();
            this.miScanStyle = new System.Windows.Forms.MenuItem();
            this.miClassicScan = new System.Windows.Forms.MenuItem();
            this.miOnDemandScan = new System.Windows.Forms.MenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.progressBarUpload = new System.Windows.Forms.ProgressBar();
            this.timerCloseMessageBox = new System.Windows.Forms.Timer();
            this.panelProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(89, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 63);
            this.label1.Text = "Matrix Mobile Receipt";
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
            this.lblTotalShipments.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblTotalShipments.Location = new System.Drawing.Point(82, 154);
            this.lblTotalShipments.Name = "lblTotalShipments";
            this.lblTotalShipments.Size = new System.Drawing.Size(44, 18);
            this.lblTotalShipments.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblTotalShipments.Visible = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(-1, 155);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 20);
            this.label3.Text = "Shipments:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this.label2.Location = new System.Drawing.Point(74, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 20);
            this.label2.Text = "Total:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(178, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(54, 20);
            this.label5.Text = "Partial:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label5.Visible = false;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(130, 84);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 20);
            this.label7.Text = "Cmplt:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPartialShipments
            // 
            this.lblPartialShipments.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblPartialShipments.Location = new System.Drawing.Point(186, 154);
            this.lblPartialShipments.Name = "lblPartialShipments";
            this.lblPartialShipments.Size = new System.Drawing.Size(44, 18);
            this.lblPartialShipments.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblPartialShipments.Visible = false;
            // 
            // lblCompleteShipments
            // 
            this.lblCompleteShipments.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCompleteShipments.Location = new System.Drawing.Point(137, 154);
            this.lblCompleteShipments.Name = "lblCompleteShipments";
            this.lblCompleteShipments.Size = new System.Drawing.Size(44, 18);
            this.lblCompleteShipments.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCompleteShipments.Visible = false;
            // 
            // lblCompleteMasters
            // 
            this.lblCompleteMasters.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCompleteMasters.Location = new System.Drawing.Point(137, 104);
            this.lblCompleteMasters.Name = "lblCompleteMasters";
            this.lblCompleteMasters.Size = new System.Drawing.Size(44, 18);
            this.lblCompleteMasters.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTotalMasters
            // 
            this.lblTotalMasters.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblTotalMasters.Location = new System.Drawing.Point(82, 104);
            this.lblTotalMasters.Name = "lblTotalMasters";
            this.lblTotalMasters.Size = new System.Drawing.Size(44, 18);
            this.lblTotalMasters.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(-1, 105);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 20);
            this.label9.Text = "Masters:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblCompletePackages
            // 
            this.lblCompletePackages.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblCompletePackages.Location = new System.Drawing.Point(137, 129);
            this.lblCompletePackages.Name = "lblCompletePackages";
            this.lblCompletePackages.Size = new System.Drawing.Size(44, 18);
            this.lblCompletePackages.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTotalPackages
            // 
            this.lblTotalPackages.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblTotalPackages.Location = new System.Drawing.Point(82, 129);
            this.lblTotalPackages.Name = "lblTotalPackages";
            this.lblTotalPackages.Size = new System.Drawing.Size(44, 18);
            this.lblTotalPackages.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label13.Location = new System.Drawing.Point(-1, 130);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(78, 20);
            this.label13.Text = "Packages:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this.miMisc.MenuItems.Add(this.miUploadStatus);
            this.miMisc.MenuItems.Add(this.menuItem5);
            this.miMisc.MenuItems.Add(this.miClearScans);
            this.miMisc.MenuItems.Add(this.menuItem3);
            this.miMisc.MenuItems.Add(this.menuItem2);
            this.miMisc.MenuItems.Add(this.miScanStyle);
            this.miMisc.Text = "Misc";
            // 
            // miUploadStatus
            // 
            this.miUploadStatus.Text = "Upload Status";
            this.miUploadStatus.Click += new System.EventHandler(this.miUploadStatus_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // miClearScans
            // 
            this.miClearScans.Text = "Clear Scans";
            this.miClearScans.Click += new System.EventHandler(this.miClearScans_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // menuItem2
            // 
            this.menuItem2.MenuItems.Add(this.miShipmentView);
            this.menuItem2.MenuItems.Add(this.miMasterView);
            this.menuItem2.Text = "View";
            // 
            // miShipmentView
            // 
            this.miShipmentView.Text = "Shipment View ";
            this.miShipmentView.Click += new System.EventHandler(this.miShipmentView_Click);
            // 
            // miMasterView
            // 
            this.miMasterView.Text = "Master View";
            this.miMasterView.Click += new System.EventHandler(this.miMasterView_Click);
            // 
            // miScanStyle
            // 
            this.miScanStyle.MenuItems.Add(this.miClassicScan);
            this.miScanStyle.MenuItems.Add(this.miOnDemandScan);
            this.miScanStyle.Text = "Scan Style";
            // 
            // miClassicScan
            // 
            this.miClassicScan.Text = "Classic";
            this.miClassicScan.Click += new System.EventHandler(this.miClassicScan_Click);
            // 
            // miOnDemandScan
            // 
            this.miOnDemandScan.Text = "On Demand";
            this.miOnDemandScan.Click += new System.EventHandler(this.miOnDemand_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(65, 65);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // panelProgress
            // 
            this.panelProgress.BackColor = System.Drawing.SystemColors.GrayText;
            this.panelProgress.Controls.Add(this.label6);
            this.panelProgress.Controls.Add(this.label4);
            this.panelProgress.Controls.Add(this.progressBarUpload);
            this.panelProgress.Location = new System.Drawing.Point(3, 83);
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(230, 99);
            this.panelProgress.Visible = false;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(6, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(219, 20);
            this.label6.Text = "Overall Progress:";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(5, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(219, 20);
            this.label4.Text = "Uploading Shipment Receipts:";
            // 
            // progressBarUpload
            // 
            this.progressBarUpload.Location = new System.Drawing.Point(8, 67);
            this.progressBarUpload.Name = "progressBarUpload";
            this.progressBarUpload.Size = new System.Drawing.Size(216, 20);
            // 
            // timerCloseMessageBox
            // 
            this.timerCloseMessageBox.Interval = 5000;
            this.timerCloseMessageBox.Tick += new System.EventHandler(this.timerCloseMessageBox_Tick);
            // 
            // Receipt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.panelProgress);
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
            this.Name = "Receipt";
            this.Text = "Receipt";
            this.Load += new System.EventHandler(this.Receipt_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MatrixMobileReceipt_Closing);
            this.panelProgress.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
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
        private System.Windows.Forms.MenuItem miClearScans;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.ProgressBar progressBarUpload;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem miShipmentView;
        private System.Windows.Forms.MenuItem miMasterView;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Timer timerCloseMessageBox;
        private System.Windows.Forms.MenuItem miUploadStatus;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem miScanStyle;
        private System.Windows.Forms.MenuItem miClassicScan;
        private System.Windows.Forms.MenuItem miOnDemandScan;
    }
}
