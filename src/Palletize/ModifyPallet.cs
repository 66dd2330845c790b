using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Palletize {
    /// <summary>
    /// Each package scanned after the master toggles: off the pallet when it is on it, else onto
    /// it. Every toggle is sent at once; the list shows the pallet as it now stands.
    /// </summary>
    public class ModifyPallet : PalletForm {
        public ModifyPallet() {
            this.btnOK.Text = "Done";
            this.Name = "ModifyPallet";
            this.Text = "Modify Pallet";
        }

        protected override void MasterScanned() {
            ShowPackages();
        }

        protected override void PackageScanned(ShipmentLite package) {
            List<ShipmentLite> packages = new List<ShipmentLite>();
            packages.Add(package);
            if (package.MASTER_LABEL == m_masterLabel) {
                PalletUpdate.Break(m_masterLabel, packages);
            } else if (package.MASTER_LABELIsNull) {
                PalletUpdate.Build(m_masterLabel, packages, ConfigurationManager.AuditActionsTypeCode.PACKAGE_ADDED_TO_PALLET);
            } else {
                PalletUpdate.Build(m_masterLabel, packages, ConfigurationManager.AuditActionsTypeCode.PACKAGE_MOVED_TO_PALLET);
            }
            ShowPackages();
        }

        protected override void btnOK_Click(object sender, EventArgs e) {
            this.DialogResult = DialogResult.OK;
        }

        private void ShowPackages() {
            lstPackages.Items.Clear();
            foreach (ShipmentLite package in Palletize.GetPackagesForMaster(m_masterLabel)) {
                lstPackages.Items.Add(package.PACKAGE_LABEL);
            }
        }
    }
}
