using System;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Dialogs
{
    /// <summary>
    /// The shipment lines and the OK button that ShipmentDetails and PackageDetails share. A
    /// derived dialog adds its own lines below the last one (top 118).
    /// </summary>
    public class DetailsDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblShipment;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblArrival;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDestination;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblNextStop;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblPackages;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.MainMenu mainMenu1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lblShipment = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblArrival = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDestination = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblNextStop = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblPackages = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Shipment:";
            // 
            // lblShipment
            // 
            this.lblShipment.Location = new System.Drawing.Point(86, 8);
            this.lblShipment.Name = "lblShipment";
            this.lblShipment.Size = new System.Drawing.Size(150, 20);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 20);
            this.label2.Text = "Arrival:";
            // 
            // lblArrival
            // 
            this.lblArrival.Location = new System.Drawing.Point(86, 30);
            this.lblArrival.Name = "lblArrival";
            this.lblArrival.Size = new System.Drawing.Size(150, 20);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(3, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 20);
            this.label3.Text = "Dest:";
            // 
            // lblDestination
            // 
            this.lblDestination.Location = new System.Drawing.Point(86, 52);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(150, 20);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(3, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 20);
            this.label4.Text = "Next Stop:";
            // 
            // lblNextStop
            // 
            this.lblNextStop.Location = new System.Drawing.Point(86, 74);
            this.lblNextStop.Name = "lblNextStop";
            this.lblNextStop.Size = new System.Drawing.Size(150, 20);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label5.Location = new System.Drawing.Point(3, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 20);
            this.label5.Text = "Packages:";
            // 
            // lblPackages
            // 
            this.lblPackages.Location = new System.Drawing.Point(86, 96);
            this.lblPackages.Name = "lblPackages";
            this.lblPackages.Size = new System.Drawing.Size(150, 20);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 229);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 36);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // DetailsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblPackages);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblNextStop);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblArrival);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblShipment);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "DetailsDialog";
            this.Text = "Details";
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;

        public DetailsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the shipment lines. A null detail (Controller has already shown the error)
        /// leaves them blank.
        /// </summary>
        protected void ShowDetails(ShipmentDetailLite detail)
        {
            if (detail == null)
            {
                return;
            }
            lblShipment.Text = detail.SHIPMENT_ID_NUMBER;
            lblArrival.Text = detail.SCHED_ARRIVE_DATETIME.ToString("MM/dd/yyyy HH:mm");
            lblDestination.Text = detail.ULTIMATE_DEST_ALIAS + " - " + detail.ULTIMATE_DEST_NAME;
            lblNextStop.Text = detail.NEXT_INT_ALIAS;
            lblPackages.Text = detail.PACKAGE_COUNT.ToString();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
