using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Palletize {
    /// <summary>
    /// What the pallet screens share: sending a pallet change to the server and, when it is
    /// taken, mirroring it in the downloaded document; and the mixed-destination rule.
    /// </summary>
    internal static class PalletUpdate {
        /// <summary>
        /// Puts the packages on the master (added or moved, as the action says).
        /// </summary>
        public static bool Build(string masterLabel, List<ShipmentLite> packages, ConfigurationManager.AuditActionsTypeCode action) {
            int[] packageIds = packages.Select(p => p.PACKAGE_ID).ToArray();
            if (!Controller.BuildNewPallet(NewContext(masterLabel, packageIds, action)))
                return false;
            Palletize.BuildLocalPallet(packageIds, masterLabel);
            return true;
        }

        /// <summary>
        /// Takes the packages off the master.
        /// </summary>
        public static bool Break(string masterLabel, List<ShipmentLite> packages) {
            int[] packageIds = packages.Select(p => p.PACKAGE_ID).ToArray();
            if (!Controller.BreakPallet(NewContext(masterLabel, packageIds, ConfigurationManager.AuditActionsTypeCode.PACKAGE_REMOVED_FROM_PALLET)))
                return false;
            Palletize.BreakLocalPallet(packageIds, masterLabel);
            return true;
        }

        /// <summary>
        /// Packages for more than one destination follow MixedMasterConsol: DENY refuses, WARN
        /// asks, ALLOW goes on.
        /// </summary>
        public static bool MixedAllowed(List<ShipmentLite> packages) {
            if (!Palletize.IsMixedPackages(packages))
                return true;
            switch (ConfigurationManager.MixedMasterConsol) {
                case ConfigurationManager.MIXED_MASTER_CONSOL.DENY:
                    MessageBox.Show("These packages are for more than one destination and may not share a pallet!", "Mixed Pallet", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return false;
                case ConfigurationManager.MIXED_MASTER_CONSOL.WARN:
                    return MessageBox.Show("These packages are for more than one destination.\n\nPut them on one pallet anyway?", "Mixed Pallet", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
            }
            return true;
        }

        /// <summary>
        /// Refuses an empty scan with a message.
        /// </summary>
        public static bool IsScanned(string label) {
            if (label.Length > 0)
                return true;
            MessageBox.Show("Please scan a label!", "No Label", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }

        /// <summary>
        /// The downloaded packages of a master; when there are none, says so.
        /// </summary>
        public static List<ShipmentLite> PackagesOf(string masterLabel) {
            List<ShipmentLite> packages = Palletize.GetPackagesForMaster(masterLabel);
            if (packages.Count == 0)
                MessageBox.Show("No packages were downloaded for master " + masterLabel + "!", "No Packages", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return packages;
        }

        private static XDockUpdateContext NewContext(string masterLabel, int[] packageIds, ConfigurationManager.AuditActionsTypeCode action) {
            XDockUpdateContext updateCtx = new XDockUpdateContext();
            updateCtx.MASTER_LABEL = masterLabel;
            updateCtx.PACKAGE_IDS = packageIds;
            updateCtx.AUDIT_ACTION_TYPE_CODE = (int)action;
            updateCtx.AUTHOR = MatrixMobileXDock.CurrentUserName;
            updateCtx.HANDHELD_DEVICE_ID = Utilities.GetDeviceId();
            return updateCtx;
        }
    }
}
