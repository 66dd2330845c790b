using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Consol {
	/// <summary>
	/// Consol's scan screen: each scan is consoled into Consol's scan state, after the
	/// not-received and mixed-master checks.
	/// </summary>
	public class Scanning : ScanForm {
		/// <summary>
		/// Application function type of a label alert raised while consolidating.
		/// </summary>
		private const int CONSOL_APP_FUNCTION = 2;

		public Scanning()
			: this(false) {
		}

		protected Scanning(bool onDemand)
			: base(onDemand) {
		}

		protected override int AppFunction {
			get { return CONSOL_APP_FUNCTION; }
		}

		protected override ShipmentLite GetShipmentByPackageNumber(string label) {
			return Consol.GetShipmentByPackageNumber(label);
		}

		protected override List<ShipmentLite> GetPackagesForMaster(string label) {
			return Consol.GetPackagesForMaster(label);
		}

		protected override string GetDestinationNameForMaster(string label) {
			return Consol.GetDestinationNameForMaster(label);
		}

		protected override bool IsMasterScanned(string label) {
			return Consol.IsMasterConsoled(label);
		}

		protected override bool IsShipmentScanned(int emShipmentId) {
			return Consol.IsShipmentConsoled(emShipmentId);
		}

		protected override bool IsPackageScanned(int emShipmentId, int packageId) {
			return Consol.IsPackageConsoled(emShipmentId, packageId);
		}

		protected override void ScanMaster(string label) {
			Consol.ConsolMaster(label);
		}

		protected override void ScanShipment(int emShipmentId) {
			Consol.ConsolShipment(emShipmentId);
		}

		protected override void ScanPackage(int emShipmentId, int packageId) {
			Consol.ConsolPackage(emShipmentId, packageId);
		}

		protected override List<ShipmentLite> GetNotScannedShipments() {
			return Consol.GetNotScannedShipments();
		}

		protected override void DisplayShipments(TreeView tree, string nodeDescription, List<ShipmentLite> shipments, bool expanded) {
			Consol.DisplayShipments(tree, nodeDescription, shipments, expanded);
		}

		/// <summary>
		/// A mixed master follows MixedMasterConsol: DENY refuses it, WARN asks, ALLOW takes it.
		/// </summary>
		protected override bool MayScanMaster(string label) {
			if (Consol.IsMixedMaster(label)) {
				if (ConfigurationManager.MixedMasterConsol == ConfigurationManager.MIXED_MASTER_CONSOL.DENY) {
					MessageBox.Show("Master " + label + " holds packages for more than one destination and cannot be consoled.", "Mixed Master", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return false;
				}
				if (ConfigurationManager.MixedMasterConsol == ConfigurationManager.MIXED_MASTER_CONSOL.WARN) {
					if (MessageBox.Show("Master " + label + " holds packages for more than one destination.\n\nDo you want to continue?", "Mixed Master", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No) {
						return false;
					}
				}
			}
			if (ConfigurationManager.WarnOnScan && !Consol.IsMasterReceived(label)) {
				return AskNotReceived("Master " + label);
			}
			return true;
		}

		/// <summary>
		/// The shipment's id decides, so a package label, a package id and a shipment number are
		/// all checked alike.
		/// </summary>
		protected override bool MayScanPackage(ShipmentLite row) {
			if (ConfigurationManager.WarnOnScan && !Consol.IsPackageReceived(row.EM_SHIPMENT_ID)) {
				return AskNotReceived("Shipment " + row.SHIPMENT_ID_NUMBER);
			}
			return true;
		}

		private bool AskNotReceived(string what) {
			return MessageBox.Show(what + " has not been received at this location.\n\nDo you want to continue?", "Not Received", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
		}
	}
}
