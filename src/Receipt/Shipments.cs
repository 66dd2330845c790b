/*
 * Shows receipt state as a tree that is rebuilt whenever the view combo changes: all shipments,
 * shipments grouped by status, masters with loose packages, or destinations. Shipments_Load
 * chooses the starting view from ConfigurationManager.ReceiptViewMode, and setting SelectedIndex
 * fires the first rebuild. The context menu acts on the selected node. It tells the node's kind
 * from the start of its text and, for shipment and package nodes, casts its Tag to ShipmentLite.
 * After a clear the current view is rebuilt.
 */
using System;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobileXDock.Dialogs;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
    /// <summary>
    /// Tree view of the downloaded freight, with the received packages drawn green. Clear takes
    /// the selected shipment, package or master out of the scans.
    /// </summary>
    public class Shipments : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TreeView tvShipments;
        private System.Windows.Forms.ComboBox cboView;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenu cmTreeView;
        private System.Windows.Forms.MenuItem miViewDetails;
        private System.Windows.Forms.MenuItem miClear;
        private System.Windows.Forms.MainMenu mainMenu1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The combo item texts double as the case labels in cboView_SelectedIndexChanged, and
        /// Shipments_Load picks index 2 ("Master Label") for the master view mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.tvShipments = new System.Windows.Forms.TreeView();
            this.cmTreeView = new System.Windows.Forms.ContextMenu();
            this.miViewDetails = new System.Windows.Forms.MenuItem();
            this.miClear = new System.Windows.Forms.MenuItem();
            this.cboView = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            // 
            // tvShipments
            // 
            this.tvShipments.ContextMenu = this.cmTreeView;
            this.tvShipments.Location = new System.Drawing.Point(3, 30);
            this.tvShipments.Name = "tvShipments";
            this.tvShipments.Size = new System.Drawing.Size(233, 236);
            this.tvShipments.TabIndex = 1;
            // 
            // cmTreeView
            // 
            this.cmTreeView.MenuItems.Add(this.miViewDetails);
            this.cmTreeView.MenuItems.Add(this.miClear);
            // 
            // miViewDetails
            // 
            this.miViewDetails.Text = "View Details";
            this.miViewDetails.Click += new System.EventHandler(this.miViewDetails_Click);
            // 
            // miClear
            // 
            this.miClear.Text = "Clear";
            this.miClear.Click += new System.EventHandler(this.miClear_Click);
            // 
            // cboView
            // 
            this.cboView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboView.Items.Add("Shipments");
            this.cboView.Items.Add("Shipments by Status");
            this.cboView.Items.Add("Master Label");
            this.cboView.Items.Add("Destination");
            this.cboView.Location = new System.Drawing.Point(59, 4);
            this.cboView.Name = "cboView";
            this.cboView.Size = new System.Drawing.Size(177, 22);
            this.cboView.TabIndex = 3;
            this.cboView.SelectedIndexChanged += new System.EventHandler(this.cboView_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(15, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 20);
            this.label1.Text = "View:";
            // 
            // Shipments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.cboView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvShipments);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Shipments";
            this.Text = "Receipt View";
            this.Load += new System.EventHandler(this.Shipments_Load);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Nothing is ever added to this container in the code shown, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Shipments()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting SelectedIndex raises SelectedIndexChanged, which draws the first tree. Every
        /// mode other than MASTER starts on the plain Shipments view, index 0.
        /// </summary>
        private void Shipments_Load(object sender, EventArgs e)
        {
            if (ConfigurationManager.ReceiptViewMode == ConfigurationManager.RECEIPT_VIEW_MODE.MASTER)
            {
                cboView.SelectedIndex = 2;
            }
            else
            {
                cboView.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Also called directly with null arguments after a clear, so it must not use sender or e.
        /// </summary>
        private void cboView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // WaitCursor and BeginUpdate bracket the whole rebuild. No case returns early, so
            // EndUpdate and the default cursor are always reached when nothing throws.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            tvShipments.BeginUpdate();
            // Emptied first so each rebuild starts from an empty tree. The status view then fills
            // it with three calls, one per group, with only Not Scanned expanded.
            tvShipments.Nodes.Clear();

            TreeNode tnRoot, tnLoose;

            // The match is on item text, so an item renamed in InitializeComponent and not here
            // falls through every case and leaves the tree empty.
            switch (cboView.SelectedItem.ToString())
            {
                case "Shipments":
                    Receipt.DisplayShipments(tvShipments, "Shipments", Receipt.GetAllShipments(), true);
                    break;

                case "Shipments by Status":
                    Receipt.DisplayShipments(tvShipments, "Not Scanned", Receipt.GetNotScannedShipments(), true);
                    Receipt.DisplayShipments(tvShipments, "Partial", Receipt.GetPartialShipments(), false);
                    Receipt.DisplayShipments(tvShipments, "Complete", Receipt.GetCompleteShipments(), false);
                    break;

                case "Master Label":
                    var mList = Receipt.GetMasters();
                    // The header carries the count. Three masters give "Master Labels (3):".
                    // DisplayMasters receives both headers with their lists.
                    tnRoot = new TreeNode("Master Labels (" + mList.Count + "):");
                    var nmList = Receipt.GetPackagesNonMaster();
                    tnLoose = new TreeNode("Loose Packages (" + nmList.Count + "):");
                    Receipt.DisplayMasters(tvShipments, tnRoot, mList, tnLoose, nmList);
                    break;

                case "Destination":
                    var dList = Receipt.GetDestinations();
                    // Destinations get a single counted header, and DisplayDestinations fills the
                    // tree under it.
                    tnRoot = new TreeNode("Destinations (" + dList.Count + "):");
                    Receipt.DisplayDestinations(tvShipments, tnRoot, dList);
                    break;
            }
            tvShipments.EndUpdate();
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Only shipment nodes ("SID:") and package nodes ("Pkg Id:" or "Pkg Label:") open a
        /// details dialog.
        /// </summary>
        private void miViewDetails_Click(object sender, EventArgs e)
        {
            // A null selection, or any node that is not a shipment or package node, opens nothing.
            TreeNode tn = tvShipments.SelectedNode;
            if (tn == null)
            {
                return;
            }
            else if (tn.Text.StartsWith("SID:"))
            {
                using (var f = new ShipmentDetails((ShipmentLite)tn.Tag))
                {
                    f.ShowDialog();
                }
            }
            else if ((tn.Text.StartsWith("Pkg Id:")) || (tn.Text.StartsWith("Pkg Label:")))
            {
                using (var f2 = new PackageDetails((ShipmentLite)tn.Tag, true))
                {
                    f2.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Takes the selected shipment, package or master out of the scans and redraws the view.
        /// Group headers and destination nodes are left alone.
        /// </summary>
        private void miClear_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvShipments.SelectedNode;
            if (tn == null)
            {
                return;
            }
            else if (tn.Text.StartsWith("SID:"))
            {
                Receipt.ClearReceivedShipment(((ShipmentLite)tn.Tag).EM_SHIPMENT_ID);
            }
            else if ((tn.Text.StartsWith("Pkg Id:")) || (tn.Text.StartsWith("Pkg Label:")))
            {
                // For a package node the Tag is the package itself, so its shipment id and package
                // id identify what to clear.
                ShipmentLite package = (ShipmentLite)tn.Tag;
                Receipt.ClearReceivedPackage(package.EM_SHIPMENT_ID, package.PACKAGE_ID);
                // Only the package branch also calls DeleteReference. The shipment and master
                // branches only clear the received state.
                Receipt.DeleteReference(package);
            }
            else if (tn.Text.StartsWith("Master:"))
            {
                // The Tag of a master node is its label.
                Receipt.ClearReceivedMaster(tn.Tag.ToString());
            }
            else
            {
                // Any other node, such as a group header or destination, returns before the
                // redraw, so the tree and its selection stay unchanged.
                return;
            }

            // Rebuilds with the same combo selection so the cleared item shows its new state. The
            // tree is recreated, so the previous selection is lost.
            cboView_SelectedIndexChanged(null, null);
        }
    }
}
