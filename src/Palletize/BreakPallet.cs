using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Palletize {
    /// <summary>
    /// Takes every downloaded package off a scanned master label.
    /// </summary>
    public class BreakPallet : System.Windows.Forms.Form {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMaster;
        private System.Windows.Forms.Label label2;

        private System.ComponentModel.IContainer components = null;

        public BreakPallet() {
            InitializeComponent();
        }

        private void txtMaster_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter)
                return;
            string label = txtMaster.Text.Trim();
            txtMaster.Text = "";
            if (!PalletUpdate.IsScanned(label))
                return;
            List<ShipmentLite> packages = PalletUpdate.PackagesOf(label);
            if (packages.Count == 0)
                return;
            if (MessageBox.Show("Are you sure you want to break pallet " + label + " of " + packages.Count.ToString() + " packages?", "Confirm Break", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            if (PalletUpdate.Break(label, packages))
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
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
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.txtMaster = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "Master:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMaster
            // 
            this.txtMaster.Location = new System.Drawing.Point(80, 9);
            this.txtMaster.Name = "txtMaster";
            this.txtMaster.Size = new System.Drawing.Size(154, 21);
            this.txtMaster.TabIndex = 0;
            this.txtMaster.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMaster_KeyDown);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(228, 40);
            this.label2.Text = "Scan the master label of the pallet to break.";
            // 
            // BreakPallet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMaster);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Name = "BreakPallet";
            this.Text = "Break Pallet";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
