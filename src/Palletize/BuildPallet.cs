/*
 * Collects the packages for a new pallet on top of PalletForm. Once the base form accepts a master
 * label, each package it finds is added to an in-memory list and shown in lstPackages. OK requires
 * at least one package and a set that PalletUpdate.MixedAllowed accepts. It then passes the master
 * label, the packages and the PACKAGE_ADDED_TO_PALLET audit code to PalletUpdate.Build, and closes
 * with OK only when Build returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Palletize {
    /// <summary>
    /// Puts scanned packages on a new master label. Nothing is sent until OK.
    /// </summary>
    public class BuildPallet : PalletForm {
        /// <summary>
        /// Packages in scan order. lstPackages shows their labels in the same order, but this list,
        /// not the list box, is what Build receives.
        /// </summary>
        private List<ShipmentLite> m_packages = new List<ShipmentLite>();

        public BuildPallet() {
            this.Name = "BuildPallet";
            this.Text = "Build Pallet";
        }

        /// <summary>
        /// With a preamble of PAL, the label PAL0042 passes and 0042 is refused. A refusal makes
        /// PalletForm clear the master box.
        /// </summary>
        protected override bool MayBeMaster(string label) {
            // With no preamble set any label can be a master.
            if (!String.IsNullOrEmpty(ConfigurationManager.MasterPreamble) && !label.StartsWith(ConfigurationManager.MasterPreamble)) {
                MessageBox.Show(label + " is not a master label!\n\nMaster labels start with " + ConfigurationManager.MasterPreamble + ".", "Invalid Master", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        protected override void PackageScanned(ShipmentLite package) {
            // Duplicates are judged by List.Contains, so by ShipmentLite's Equals. A repeat scan
            // only warns and changes nothing.
            if (m_packages.Contains(package)) {
                MessageBox.Show("Package " + package.PACKAGE_LABEL + " is already scanned!", "Already Scanned", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            } else {
                m_packages.Add(package);
                lstPackages.Items.Add(package.PACKAGE_LABEL);
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e) {
            if (m_packages.Count == 0) {
                MessageBox.Show("Please scan the packages for the pallet!", "No Packages", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            if (!PalletUpdate.MixedAllowed(m_packages))
                return;
            // When Build returns false the form stays open with its list intact, so OK can be
            // pressed again.
            if (PalletUpdate.Build(m_masterLabel, m_packages, ConfigurationManager.AuditActionsTypeCode.PACKAGE_ADDED_TO_PALLET))
                this.DialogResult = DialogResult.OK;
        }
    }
}
