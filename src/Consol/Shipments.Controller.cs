/*
 * Lists scanned shipments, packages, master labels and destinations in a tree view on a small
 * form, with a drop-down that chooses how the tree is grouped. Changing the view clears the tree
 * and rebuilds it from `Consol` queries, so the tree always reflects the store at the moment of
 * the last rebuild. The context menu opens detail dialogs or removes scanned items under the
 * selected node. It finds out what a node is by matching text markers in its label, so the label
 * formats produced by the `Consol.Display*` calls and the strings tested here must stay in step.
 * In "Fix" mode the form is locked to the "Scanned Next Destination" view and shows an OK button
 * that closes it with `DialogResult.OK`.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Elsazo.CF.MatrixMobileXDock.Dialogs;
using Elsazo.MatrixMobile.CF;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Consol
{
    public class Shipments : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TreeView tvShipments;
        private System.Windows.Forms.ComboBox cboView;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenu cmTreeView;
        private System.Windows.Forms.MenuItem miViewDetails;
        private System.Windows.Forms.MenuItem miDelete;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.MainMenu mainMenu1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {

            this.tvShipments = new System.Windows.Forms.TreeView();
            this.cmTreeView = new System.Windows.Forms.ContextMenu();
            this.miViewDetails = new System.Windows.Forms.MenuItem();
            this.miDelete = new System.Windows.Forms.MenuItem();
            this.cboView = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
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
            this.cmTreeView.MenuItems.Add(this.miDelete);
            // 
            // miViewDetails
            // 
            this.miViewDetails.Text = "View Details";
            this.miViewDetails.Click += new System.EventHandler(this.miViewDetails_Click);
            // 
            // miDelete
            // 
            this.miDelete.Text = "Remove All";
            this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
            // 
            // cboView
            // 
            this.cboView.DisplayMember = "Code";
            this.cboView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboView.Items.Add("Shipments");
            this.cboView.Items.Add("Shipments by Status");
            this.cboView.Items.Add("Master Label");
            this.cboView.Items.Add("Destination");
            this.cboView.Items.Add("Next Destination");
            this.cboView.Items.Add("Scanned Next Destination");
            this.cboView.Items.Add("Shipments Not Received");
            this.cboView.Location = new System.Drawing.Point(59, 4);
            this.cboView.Name = "cboView";
            this.cboView.Size = new System.Drawing.Size(177, 22);
            this.cboView.TabIndex = 3;
            this.cboView.ValueMember = "Value";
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
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(136, 229);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 36);
            this.btnOK.TabIndex = 16;
            this.btnOK.Text = "OK";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Shipments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cboView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvShipments);
            this.KeyPreview = true;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Shipments";
            this.Text = "Shipments";
            this.Load += new System.EventHandler(this.Shipments_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Shipments_Closing);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Stays null in the code shown, so `Dispose` skips it unless something assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region controller
        /// <summary>
        /// Static, so one value is shared by every instance of this form; each constructor call
        /// resets it before setting it.
        /// </summary>
        public static bool fixMode = false;
        public Shipments(string modeType)
        {
            InitializeComponent();
            // Reset first so a form opened in normal mode does not inherit `true` from an earlier
            // "Fix" instance. The comparison is exact and case-sensitive, so "fix" or null leave
            // it false.
            fixMode = false;
            if (modeType == "Fix")
            {
                fixMode = true;
            }
        }

        private void Shipments_Load(object sender, EventArgs e)
        {
            if (fixMode)
            {
                // Index 5 is "Scanned Next Destination" in the item order set up in
                // `InitializeComponent`. It is the only view that leaves Remove All enabled.
                cboView.SelectedIndex = 5;
                // Called directly with null arguments; the handler ignores both and reads the
                // current selection.
                cboView_SelectedIndexChanged(null, null);
                cboView.Enabled = false;
                btnOK.Visible = true;
                btnOK.Enabled = true;
                // Taller than the form's 268-pixel client area; `AutoScroll` lets the user scroll
                // to the lower part and the OK button.
                tvShipments.Height = 400;
            }
            else
            {
                cboView.SelectedIndex = 0;
            }

            // if package not received configured off, remove from dropdown
            if (!ConfigurationManager.PackageNotReceivedVisibility)
            {
                // Runs after a selection is made. The removed item is the last one, so the chosen
                // index 0 or 5 still points at the same view. Items were added as strings, so
                // removal by an equal string finds it.
                cboView.Items.Remove("Shipments Not Received");
            }
        }

        /// <summary>
        /// Rebuilds the whole tree for the selected view. It also runs at the end of
        /// `miDelete_Click` to show the store after removals.
        /// </summary>
        private void cboView_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // `BeginUpdate`/`EndUpdate` stop the tree repainting for every node added. Each path
            // through the switch reaches `EndUpdate`, unless a query throws.
            tvShipments.BeginUpdate();
            tvShipments.Nodes.Clear();
            int shipCount = Consol.GetScannedShipmentCount();
            int pkgCount = Consol.GetScannedPackageCount();
            int masterCount = Consol.GetScannedMasterCount();
            // Remove All starts enabled only when something is scanned. Every case below except
            // "Scanned Next Destination" then disables it again, so that view is the only one
            // where it can be used.
            if ((masterCount == 0) && (pkgCount == 0) && (shipCount == 0))
            {
                miDelete.Enabled = false;

            }
            else
            {
                miDelete.Enabled = true;
            }

            TreeNode tnShipments, tnNextDest, tnScanNextDest, tnMasters;

            List<ShipmentConsolidation> ShipConsList = new List<ShipmentConsolidation>();
            // Matches on display text, so these labels must stay identical to the strings added to
            // `cboView.Items`.
            switch (cboView.SelectedItem.ToString())
            {
                case "Shipments":
                    Consol.DisplayShipments(tvShipments, "Shipments", Consol.GetAllShipments(), true);
                    miDelete.Enabled = false;
                    break;

                case "Shipments by Status":
                    Consol.DisplayShipments(tvShipments, "Not Scanned", Consol.GetNotScannedShipments(), true);
                    Consol.DisplayShipments(tvShipments, "Partial", Consol.GetPartialShipments(), false);
                    Consol.DisplayShipments(tvShipments, "Complete", Consol.GetCompleteShipments(), false);
                    miDelete.Enabled = false;
                    break;

                case "Master Label":
                    var mList = Consol.GetMasters();
                    // Header text carries the list count. For example, 3 masters gives "Master
                    // Labels (3):". `miViewDetails_Click` and `miDelete_Click` later recognise
                    // these headers by their leading words.
                    tnShipments = new TreeNode("Master Labels (" + mList.Count + "):");
                    var nmList = Consol.GetPackagesNonMaster();
                    tnMasters = new TreeNode("Loose Packages (" + nmList.Count + "):");
                    Consol.DisplayMasters(tvShipments, tnShipments, mList, tnMasters, nmList);
                    miDelete.Enabled = false;
                    break;

                case "Destination":
                    var dList = Consol.GetDestinationEntities();
                    tnShipments = new TreeNode("Destinations (" + dList.Count + "):");
                    Consol.DisplayDestinations(tvShipments, tnShipments, dList);
                    miDelete.Enabled = false;
                    break;

                case "Next Destination":
                    var nList = Consol.GetNextDestinationEntities();
                    tnShipments = new TreeNode("Next Destinations (" + nList.Count + "):");
                    var uList = Consol.GetUltDestinationEntities();
                    // Header "Ultimate Dest (n):" is the text `miDelete_Click` later tests to
                    // choose ultimate-destination removal over next-destination removal.
                    tnNextDest = new TreeNode("Ultimate Dest (" + uList.Count + "):");
                    Consol.DisplayNextDestinations(tvShipments, tnShipments, nList, tnNextDest, uList);
                    miDelete.Enabled = false;
                    break;

                case "Scanned Next Destination":
                    var snList = Consol.GetScanNextDestinationEntities();
                    tnShipments = new TreeNode("Next Destinations (" + snList.Count + "):");
                    var suList = Consol.GetScanDestinationEntities();
                    tnScanNextDest = new TreeNode("Ultimate Dest (" + suList.Count + "):");
                    // The only case that keeps the `miDelete.Enabled` value computed from the
                    // scanned counts above.
                    Consol.DisplayScanNextDestinations(tvShipments, tnShipments, snList, tnScanNextDest, suList);
                    break;

                case "Shipments Not Received":
                    Consol.DisplayShipmentsNotReceived(tvShipments, "Shipments Not Received", Consol.GetShipmentsNotReceived(), false);
                    miDelete.Enabled = false;
                    break;


            }
            tvShipments.EndUpdate();
            Cursor.Current = System.Windows.Forms.Cursors.Default;

        }

        /// <summary>
        /// Opens a detail dialog for a shipment or package node. Header and status-group nodes are
        /// skipped by prefix, and nodes matching no marker do nothing.
        /// </summary>
        private void miViewDetails_Click(object sender, EventArgs e)
        {
            TreeNode tn = tvShipments.SelectedNode;
            if (tn == null)
            {
                return;
            }
            else if ((tn.Text.StartsWith("Shipments")) || (tn.Text.StartsWith("Master Labels")) || (tn.Text.StartsWith("Destinations")) || (tn.Text.StartsWith("Not Scanned")) || (tn.Text.StartsWith("Partial")) || (tn.Text.StartsWith("Complete")) || (tn.Text.StartsWith("Next Destinations")))
            {
                return;
            }
            else
            {
                if (tn.Text.Contains("SID:"))
                {
                    // Shipment and package nodes are both expected to carry a `ShipmentLite` in
                    // `Tag`; any other tag type makes the cast throw.
                    var s = (ShipmentLite)tn.Tag;


                    using (var f = new ShipmentDetails(s))
                    {
                        // The dialog result is not used; the dialog is only shown and then
                        // disposed by the `using` block.
                        if (f.ShowDialog() == DialogResult.OK) { }
                    }
                    return;
                }
                else
                {
                    if ((tn.Text.Contains("Pkg Id:")) || (tn.Text.Contains("Pkg Label:")))
                    {
                        var package = (ShipmentLite)tn.Tag;

                        using (var f2 = new PackageDetails(package, false))
                        {
                            if (f2.ShowDialog() == DialogResult.OK) { }
                        }
                        return;
                    }
                }
            }
        }

        private void Shipments_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Empties the tree while the form closes, under a wait cursor.
            tvShipments.Nodes.Clear();
            Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting `DialogResult` on a modally shown form closes it and returns OK to the
            // caller; only visible in fix mode.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Removes scanned items under the selected node, then rebuilds the view. Which removal
        /// runs depends only on the node's label text.
        /// </summary>
        private void miDelete_Click(object sender, EventArgs e)
        {
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


            TreeNode tn = tvShipments.SelectedNode;

            // Counts are read again here rather than reused, because the store may have changed
            // since the menu was enabled.
            int shipCount = Consol.GetScannedShipmentCount();
            int pkgCount = Consol.GetScannedPackageCount();
            int masterCount = Consol.GetScannedMasterCount();
            if ((masterCount == 0) && (pkgCount == 0) && (shipCount == 0))
            {
                MessageBox.Show("There are no scanned items to remove", " No Scanned Items ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                return;

            }
            else
            {
                if (tn == null)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                else if ((tn.Text.StartsWith("Pkg Id:")) || (tn.Text.StartsWith("Pkg Label:")) || (tn.Text.StartsWith("Not Scanned")) || (tn.Text.StartsWith("SID:")) || (tn.Text.StartsWith("Partial")) || (tn.Text.StartsWith("Complete")))
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                else
                {
                    // The checks below are separate `if`s, not `else if`. A label is tested
                    // against every marker in turn, and each matching block runs.
                    if ((tn.Text.Contains("Ultimate Dest")) || (tn.Text.Contains("Next Destinations")))
                    {
                        // Both `return` statements inside this block leave before the cursor is
                        // reset and before the view is rebuilt.
                        if ((pkgCount == 0) && (masterCount == 0))
                        {
                            MessageBox.Show("There are no scanned items to remove", " No Scanned Items ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        // Walks three levels under the header: "Dest:" nodes, then their "Master
                        // Labels" and "Packages" groups, then the labelled leaves.
                        foreach (TreeNode tnNext in tn.Nodes)
                        {
                            if (tnNext.Text.Contains("Dest:"))
                            {
                                foreach (TreeNode tnGroup in tnNext.Nodes)
                                {
                                    if (tnGroup.Text.Contains("Master Labels"))
                                    {
                                        foreach (TreeNode tnlabel in tnGroup.Nodes)
                                        {
                                            if (tnlabel.Text.Contains("Master Label:"))
                                            {
                                                // The header's own text picks the removal. "Ultimate
                                                // Dest (n):" removes from the ultimate destination;
                                                // "Next Destinations (n):" removes from the next
                                                // destination.
                                                if (tn.Text.Contains("Ultimate Dest"))
                                                {
                                                    // The master key passed is the leaf's `Tag`
                                                    // converted to a string.
                                                    Consol.RemoveMasterUltDest(tnlabel.Tag.ToString());
                                                }
                                                else
                                                {
                                                    Consol.RemoveMasterNextDest(tnlabel.Tag.ToString());
                                                }
                                            }
                                        }
                                    }
                                    if (tnGroup.Text.Contains("Packages"))
                                    {
                                        foreach (TreeNode tnlabel in tnGroup.Nodes)
                                        {


                                            if ((tnlabel.Text.Contains("Pkg Id:")) || (tnlabel.Text.Contains("Pkg Label:")))
                                            {

                                                // Package leaves are removed through their
                                                // `ShipmentLite` tag, whatever the header.
                                                Consol.RemoveShipments((ShipmentLite)tnlabel.Tag);
                                            }
                                        }
                                    }

                                }

                            }

                        }
                        MessageBox.Show("Packages Have been removed successfully", " Shipment Removed ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    }
                    if (tn.Text.Contains("Dest:"))
                    {
                        if ((pkgCount == 0) && (masterCount == 0))
                        {
                            MessageBox.Show("There are no scanned items to remove", " No Scanned Items ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        foreach (TreeNode tnNext in tn.Nodes)
                        {

                            if (tnNext.Text.Contains("Master Labels"))
                            {
                                foreach (TreeNode tnlabel in tnNext.Nodes)
                                {
                                    if (tnlabel.Text.Contains("Master Label:"))
                                    {
                                        // `FullPath` joins the ancestor labels, so a "Dest:" node
                                        // under the "Ultimate Dest (n):" header takes the ultimate
                                        // branch. Any other "Dest:" node takes the
                                        // next-destination branch.
                                        if (tn.FullPath.Contains("Ultimate Dest"))
                                        {
                                            Consol.RemoveMasterUltDest(tnlabel.Tag.ToString());
                                        }
                                        else
                                        {
                                            Consol.RemoveMasterNextDest(tnlabel.Tag.ToString());
                                        }
                                    }
                                }
                            }
                            if (tnNext.Text.Contains("Packages"))
                            {
                                foreach (TreeNode tnlabel in tnNext.Nodes)
                                {
                                    if ((tnlabel.Text.Contains("Pkg Id:")) || (tnlabel.Text.Contains("Pkg Label:")))
                                    {
                                        Consol.RemoveShipments((ShipmentLite)tnlabel.Tag);
                                    }
                                }
                            }

                        }

                        MessageBox.Show("Packages Have been removed successfully", " Shipment Removed ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    }

                    // "Master Labels" group headers lack the colon, so only single master-label
                    // leaves reach here.
                    if (tn.Text.Contains("Master Label:"))
                    {
                        if (masterCount == 0)
                        {
                            MessageBox.Show("There are no scanned items to remove", " No Scanned Items ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        if (tn.FullPath.Contains("Ultimate Dest"))
                        {
                            Consol.RemoveMasterUltDest(tn.Tag.ToString());
                        }
                        else
                        {
                            Consol.RemoveMasterNextDest(tn.Tag.ToString());
                        }
                        MessageBox.Show("Master Labels Have been removed successfully", " Shipment Removed ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    }
                    // Matches any label containing "Packages", such as a "Packages" group under a
                    // destination. It then removes each package leaf directly beneath it.
                    if (tn.Text.Contains("Packages"))
                    {
                        if (pkgCount == 0)
                        {
                            MessageBox.Show("There are no scanned items to remove", " No Scanned Items ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        foreach (TreeNode tnlabel in tn.Nodes)
                        {
                            if ((tnlabel.Text.Contains("Pkg Id:")) || (tnlabel.Text.Contains("Pkg Label:")))
                            {

                                Consol.RemoveShipments((ShipmentLite)tnlabel.Tag);
                            }
                        }
                        MessageBox.Show("Packages Have been removed successfully", " Shipment Removed ", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    }

                }
            }
            // The cursor is reset before the rebuild, so the rebuild sets its own wait cursor.
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            cboView_SelectedIndexChanged(null, null);
            // Re-applies the start-up selection. In normal mode this returns the view to
            // "Shipments"; in fix mode it keeps index 5 and rebuilds again.
            Shipments_Load(null, null);
        }
        #endregion
    }
}
