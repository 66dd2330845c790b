/*
 * Moves one pallet onto another in two scans. txtSource takes the source master, then locks, and
 * txtTarget opens for the target master. The source is kept only if PalletUpdate.PackagesOf finds
 * packages on it. The target must differ from it and also hold packages. Source and target
 * packages together must pass PalletUpdate.MixedAllowed before PalletUpdate.Build puts the source
 * packages onto the target with the PACKAGE_MOVED_TO_PALLET audit code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Palletize {
    /// <summary>
    /// Moves every package of a source master onto a target master.
    /// </summary>
    public class CombinePallet : System.Windows.Forms.Form {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSource;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtTarget;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set only when a source scan is accepted. txtTarget starts disabled and is enabled only
        /// in that same step, so txtTarget_KeyDown always sees it set.
        /// </summary>
        private string m_sourceLabel = null;

        public CombinePallet() {
            InitializeComponent();
        }

        private void txtSource_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter)
                return;
            string label = txtSource.Text.Trim();
            // The || short-circuits, so PackagesOf is only called for labels that IsScanned
            // accepted. An empty source is refused like an invalid one, and the box is cleared for
            // a new scan.
            if (!PalletUpdate.IsScanned(label) || PalletUpdate.PackagesOf(label).Count == 0) {
                txtSource.Text = "";
                return;
            }
            m_sourceLabel = label;
            txtSource.Enabled = false;
            txtTarget.Enabled = true;
            txtTarget.Focus();
        }

        private void txtTarget_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode != Keys.Enter)
                return;
            string label = txtTarget.Text.Trim();
            // Cleared before any check, so every refused target leaves the box empty for the next
            // scan.
            txtTarget.Text = "";
            if (!PalletUpdate.IsScanned(label))
                return;
            if (label == m_sourceLabel) {
                MessageBox.Show("The target master must differ from the source master!", "Same Master", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            List<ShipmentLite> targetPackages = PalletUpdate.PackagesOf(label);
            if (targetPackages.Count == 0)
                return;
            List<ShipmentLite> sourcePackages = Palletize.GetPackagesForMaster(m_sourceLabel);
            // The combined list serves only the MixedAllowed check. Build is given just the source
            // packages, to be put under the target label.
            List<ShipmentLite> allPackages = new List<ShipmentLite>(sourcePackages);
            allPackages.AddRange(targetPackages);
            if (!PalletUpdate.MixedAllowed(allPackages))
                return;
            if (PalletUpdate.Build(label, sourcePackages, ConfigurationManager.AuditActionsTypeCode.PACKAGE_MOVED_TO_PALLET))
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
            this.txtSource = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTarget = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "From:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSource
            // 
            this.txtSource.Location = new System.Drawing.Point(80, 9);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new System.Drawing.Size(154, 21);
            this.txtSource.TabIndex = 0;
            this.txtSource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSource_KeyDown);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(6, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.Text = "Onto:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTarget
            // 
            this.txtTarget.Enabled = false;
            this.txtTarget.Location = new System.Drawing.Point(80, 37);
            this.txtTarget.Name = "txtTarget";
            this.txtTarget.Size = new System.Drawing.Size(154, 21);
            this.txtTarget.TabIndex = 1;
            this.txtTarget.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTarget_KeyDown);
            // 
            // CombinePallet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.txtTarget);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSource);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Name = "CombinePallet";
            this.Text = "Combine Pallets";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
