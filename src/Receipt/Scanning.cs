/*
 * Plugs the receipt step into the shared ScanForm by overriding every lookup, scanned-check, scan
 * and display hook to call the matching static method on Receipt. A scan of a master, shipment or
 * package therefore calls Receipt.ReceiveMaster, ReceiveShipment or ReceivePackage. The public
 * constructor passes false for onDemand, and the protected one lets subclasses choose.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
    /// <summary>
    /// Receipt's scan screen: each scan is received into Receipt's scan state.
    /// </summary>
    public class Scanning : ScanForm
    {
        /// <summary>
        /// Application function type of a label alert raised while receiving.
        /// </summary>
        private const int RECEIPT_APP_FUNCTION = 1;

        public Scanning()
            : this(false)
        {
        }

        /// <summary>
        /// Protected, so only a subclass can pass true. What onDemand changes is decided in
        /// ScanForm.
        /// </summary>
        protected Scanning(bool onDemand)
            : base(onDemand)
        {
        }

        protected override int AppFunction
        {
            get { return RECEIPT_APP_FUNCTION; }
        }

        protected override ShipmentLite GetShipmentByPackageNumber(string label)
        {
            return Receipt.GetShipmentByPackageNumber(label);
        }

        protected override List<ShipmentLite> GetPackagesForMaster(string label)
        {
            return Receipt.GetPackagesForMaster(label);
        }

        protected override string GetDestinationNameForMaster(string label)
        {
            return Receipt.GetDestinationNameForMaster(label);
        }

        /// <summary>
        /// Each Is...Scanned check answers from Receipt's received state. An item counts as scanned
        /// here once Receipt reports it received, and the Clear menu in Shipments can undo that.
        /// </summary>
        protected override bool IsMasterScanned(string label)
        {
            return Receipt.IsMasterReceived(label);
        }

        protected override bool IsShipmentScanned(int emShipmentId)
        {
            return Receipt.IsShipmentReceived(emShipmentId);
        }

        protected override bool IsPackageScanned(int emShipmentId, int packageId)
        {
            return Receipt.IsPackageReceived(emShipmentId, packageId);
        }

        protected override void ScanMaster(string label)
        {
            Receipt.ReceiveMaster(label);
        }

        protected override void ScanShipment(int emShipmentId)
        {
            Receipt.ReceiveShipment(emShipmentId);
        }

        protected override void ScanPackage(int emShipmentId, int packageId)
        {
            Receipt.ReceivePackage(emShipmentId, packageId);
        }

        /// <summary>
        /// Not-scanned shipments come from the same Receipt.GetNotScannedShipments call that fills
        /// the Not Scanned group in the Shipments view.
        /// </summary>
        protected override List<ShipmentLite> GetNotScannedShipments()
        {
            return Receipt.GetNotScannedShipments();
        }

        protected override void DisplayShipments(TreeView tree, string nodeDescription, List<ShipmentLite> shipments, bool expanded)
        {
            Receipt.DisplayShipments(tree, nodeDescription, shipments, expanded);
        }
    }
}
