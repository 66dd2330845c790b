using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Dialogs
{
    /// <summary>
    /// The server's details of one package, and whether this handheld holds it as received
    /// (Receipt) or consoled (Consol).
    /// </summary>
    public class PackageDetails : DetailsDialog
    {
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblPackage;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblMaster;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblScanned;

        private void InitializeComponent()
        {
            this.label6 = new System.Windows.Forms.Label();
            this.lblPackage = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblMaster = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblScanned = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(3, 118);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 20);
            this.label6.Text = "Package:";
            // 
            // lblPackage
            // 
            this.lblPackage.Location = new System.Drawing.Point(86, 118);
            this.lblPackage.Name = "lblPackage";
            this.lblPackage.Size = new System.Drawing.Size(150, 20);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(3, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 20);
            this.label7.Text = "Master:";
            // 
            // lblMaster
            // 
            this.lblMaster.Location = new System.Drawing.Point(86, 140);
            this.lblMaster.Name = "lblMaster";
            this.lblMaster.Size = new System.Drawing.Size(150, 20);
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(3, 162);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 20);
            this.label8.Text = "Received:";
            // 
            // lblScanned
            // 
            this.lblScanned.Location = new System.Drawing.Point(86, 162);
            this.lblScanned.Name = "lblScanned";
            this.lblScanned.Size = new System.Drawing.Size(150, 20);
            // 
            // PackageDetails
            // 
            this.Controls.Add(this.lblScanned);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblMaster);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblPackage);
            this.Controls.Add(this.label6);
            this.Name = "PackageDetails";
            this.Text = "Package Details";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// receipt true reads the Receipt scans, false the Consol scans.
        /// </summary>
        public PackageDetails(ShipmentLite package, bool receipt)
        {
            InitializeComponent();

            ShipmentDetailLite detail = Controller.GetShipmentDetailsByPackageId(package.PACKAGE_ID);
            ShowDetails(detail);
            if (detail != null)
            {
                lblPackage.Text = detail.PACKAGE_LABEL;
                lblMaster.Text = detail.MASTER_LABEL;
            }

            bool scanned;
            if (receipt)
            {
                scanned = Receipt.Receipt.IsPackageReceived(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
            }
            else
            {
                label8.Text = "Consoled:";
                scanned = Consol.Consol.IsPackageConsoled(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
            }
            lblScanned.Text = scanned ? "Yes" : "No";
        }
    }
}
