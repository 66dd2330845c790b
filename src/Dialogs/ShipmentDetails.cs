using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Dialogs
{
    /// <summary>
    /// The server's details of one shipment.
    /// </summary>
    public class ShipmentDetails : DetailsDialog
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ShipmentDetails
            // 
            this.Name = "ShipmentDetails";
            this.Text = "Shipment Details";
            this.ResumeLayout(false);
        }

        public ShipmentDetails(ShipmentLite shipment)
        {
            InitializeComponent();
            ShowDetails(Controller.GetShipmentDetailsByShipmentId(shipment.EM_SHIPMENT_ID));
        }
    }
}
