/*
 * Base screen for pallet work. txtMaster accepts a master label, then locks and opens txtPackage
 * for package scans. Subclasses veto a master in MayBeMaster, react in MasterScanned once
 * m_masterLabel is set, receive each found package in PackageScanned and handle OK in btnOK_Click.
 * Package labels are looked up with Palletize.GetPackagebyPackageLabel first, and a miss is
 * reported here, so PackageScanned never receives null.
 */
using System;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Palletize {
    /// <summary>
    /// The screen that BuildPallet and ModifyPallet share: a master label, then package labels,
    /// and the list of the pallet's packages.
    /// </summary>
    public abstract class PalletForm : System.Windows.Forms.Form {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMaster;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPackage;
        protected System.Windows.Forms.ListBox lstPackages;
        protected System.Windows.Forms.Button btnOK;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Null until a master scan is accepted. txtPackage starts disabled, so every package scan
        /// comes after this is set.
        /// </summary>
        protected string m_masterLabel = null;

        protected PalletForm() {
            InitializeComponent();
        }

        /// <summary>
        /// False refuses the label as this pallet's master.
        /// </summary>
        protected virtual bool MayBeMaster(string label) {
            return true;
        }

        /// <summary>
        /// Runs last in txtMaster_KeyDown, after m_masterLabel is set and txtPackage has focus, so
        /// overrides can rely on both. The base version does nothing.
        /// </summary>
        protected virtual void MasterScanned() {
        }

        protected abstract void PackageScanned(ShipmentLite package);

        protected abstract void btnOK_Click(object sender, EventArgs e);

        private void txtMaster_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter)
                return;
            string label = txtMaster.Text.Trim();
            // When IsScanned refuses the label its text stays in the box, unlike a MayBeMaster
            // refusal, which clears it.
            if (!PalletUpdate.IsScanned(label))
                return;
            if (!MayBeMaster(label)) {
                txtMaster.Text = "";
                return;
            }
            m_masterLabel = label;
            txtMaster.Enabled = false;
            txtPackage.Enabled = true;
            txtPackage.Focus();
            MasterScanned();
        }

        private void txtPackage_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter)
                return;
            string label = txtPackage.Text.Trim();
            // Cleared before the checks, so every outcome, found or not, leaves the box ready for
            // the next scan.
            txtPackage.Text = "";
            if (!PalletUpdate.IsScanned(label))
                return;
            ShipmentLite package = Palletize.GetPackagebyPackageLabel(label);
            if (package == null) {
                MessageBox.Show("Package " + label + " was not found!", "Not Found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            // Only labels that IsScanned accepts and that resolve to a package reach the subclass.
            PackageScanned(package);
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
            this.txtPackage = new System.Windows.Forms.TextBox();
            this.lstPackages = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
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
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(6, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "Package:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPackage
            // 
            this.txtPackage.Enabled = false;
            this.txtPackage.Location = new System.Drawing.Point(80, 37);
            this.txtPackage.Name = "txtPackage";
            this.txtPackage.Size = new System.Drawing.Size(154, 21);
            this.txtPackage.TabIndex = 1;
            this.txtPackage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPackage_KeyDown);
            // 
            // lstPackages
            // 
            this.lstPackages.Location = new System.Drawing.Point(6, 66);
            this.lstPackages.Name = "lstPackages";
            this.lstPackages.Size = new System.Drawing.Size(228, 158);
            this.lstPackages.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(134, 232);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 29);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // PalletForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lstPackages);
            this.Controls.Add(this.txtPackage);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMaster);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Name = "PalletForm";
            this.Text = "Pallet";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
