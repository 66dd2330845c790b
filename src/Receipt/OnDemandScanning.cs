namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
    /// <summary>
    /// Receipt scanning with the tree of the shipments not yet scanned.
    /// </summary>
    public class OnDemandScanning : Scanning
    {
        public OnDemandScanning()
            : base(true)
        {
        }
    }
}
