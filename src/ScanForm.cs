/*
 * Runs a shared barcode scan screen whose lookups and scan records come from a derived module
 * through the abstract members. Pressing Enter in the text box sends the text to ScanLabel.
 * ScanLabel treats the label as a master, a whole shipment or a single package. It then checks
 * whether that item is already scanned and whether the module allows it, and only then records it
 * and updates the result line. Labels that match nothing go to NotFound. When built with onDemand
 * true, the tree of unscanned shipments is rebuilt on load and after every Enter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock
{
	/// <summary>
	/// The scan screen shared by Receipt and Consol. Each module plugs its own static scan state
	/// in through the members below; the on-demand style also shows the shipments not yet
	/// scanned, redrawn after each scan.
	/// </summary>
	public abstract class ScanForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtScan;
		private System.Windows.Forms.Label lblResult;
		private System.Windows.Forms.TreeView tvShipments;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Fixed at construction. It decides whether the tree is visible and whether the tree is
		/// rebuilt on load and after each scan.
		/// </summary>
		private bool m_onDemand;

		protected ScanForm(bool onDemand)
		{
			// Must run before tvShipments is used on the next line, since the designer code
			// creates the controls.
			InitializeComponent();
			m_onDemand = onDemand;
			tvShipments.Visible = onDemand;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtScan = new System.Windows.Forms.TextBox();
			this.lblResult = new System.Windows.Forms.Label();
			this.tvShipments = new System.Windows.Forms.TreeView();
			this.btnOK = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 20);
			this.label1.Text = "Scan:";
			// 
			// txtScan
			// 
			this.txtScan.Location = new System.Drawing.Point(54, 4);
			this.txtScan.Name = "txtScan";
			this.txtScan.Size = new System.Drawing.Size(182, 21);
			this.txtScan.TabIndex = 0;
			this.txtScan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtScan_KeyDown);
			// 
			// lblResult
			// 
			this.lblResult.Location = new System.Drawing.Point(3, 32);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(233, 20);
			// 
			// tvShipments
			// 
			this.tvShipments.Location = new System.Drawing.Point(3, 56);
			this.tvShipments.Name = "tvShipments";
			this.tvShipments.Size = new System.Drawing.Size(233, 168);
			this.tvShipments.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(136, 229);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 36);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// ScanForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tvShipments);
			this.Controls.Add(this.lblResult);
			this.Controls.Add(this.txtScan);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "ScanForm";
			this.Text = "Scan";
			this.Load += new System.EventHandler(this.ScanForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Module Scan State
		/// <summary>Application function type sent with a missing-label alert.</summary>
		protected abstract int AppFunction { get; }
		/// <summary>
		/// ScanLabel calls GetPackagesForMaster for every non-empty label, so it must return a list
		/// (possibly empty), never null. GetShipmentByPackageNumber is asked only when the label is
		/// not taken as a master, and null there means not found.
		/// </summary>
		protected abstract ShipmentLite GetShipmentByPackageNumber(string label);
		protected abstract List<ShipmentLite> GetPackagesForMaster(string label);
		protected abstract string GetDestinationNameForMaster(string label);
		protected abstract bool IsMasterScanned(string label);
		protected abstract bool IsShipmentScanned(int emShipmentId);
		protected abstract bool IsPackageScanned(int emShipmentId, int packageId);
		/// <summary>
		/// The three Scan methods run only after the matching Is...Scanned returned false and the
		/// May... check returned true.
		/// </summary>
		protected abstract void ScanMaster(string label);
		protected abstract void ScanShipment(int emShipmentId);
		protected abstract void ScanPackage(int emShipmentId, int packageId);
		protected abstract List<ShipmentLite> GetNotScannedShipments();
		/// <summary>
		/// DisplayNotScanned calls this with the tree already cleared and inside
		/// BeginUpdate/EndUpdate.
		/// </summary>
		protected abstract void DisplayShipments(TreeView tree, string nodeDescription, List<ShipmentLite> shipments, bool expanded);

		/// <summary>
		/// A module's own checks before a master is taken; false leaves it out.
		/// </summary>
		protected virtual bool MayScanMaster(string label)
		{
			return true;
		}

		/// <summary>
		/// A module's own checks before a package or a whole shipment is taken; false leaves it out.
		/// </summary>
		protected virtual bool MayScanPackage(ShipmentLite row)
		{
			return true;
		}
		#endregion

		private void ScanForm_Load(object sender, EventArgs e)
		{
			if (m_onDemand)
			{
				DisplayNotScanned();
			}
			txtScan.Focus();
		}

		private void txtScan_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				Cursor.Current = Cursors.WaitCursor;
				ScanLabel(txtScan.Text);
				// Clearing the box readies it for the next scan; the outcome stays in lblResult.
				txtScan.Text = "";
				txtScan.Focus();
				// The tree is rebuilt after every Enter, whatever ScanLabel decided, including
				// empty or unknown labels.
				if (m_onDemand)
				{
					DisplayNotScanned();
				}
				Cursor.Current = Cursors.Default;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// A label that starts with the master preamble, or that carries packages as a master, is a
		/// master. Anything else is looked up as a package; a shipment number takes the whole
		/// shipment.
		/// </summary>
		private void ScanLabel(string label)
		{
			// This sound plays for every Enter, before the empty-label check.
			Utilities.PlayWave(ConfigurationManager.ScanWaveFile);

			if (label.Length == 0)
			{
				MessageBox.Show("Please scan a label.", "No Label", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			List<ShipmentLite> masterPackages = GetPackagesForMaster(label);
			// With an empty preamble, only a non-empty package list makes a master. With a
			// preamble of "PAL", the label "PAL0042" counts as a master even when no packages
			// carry it.
			bool hasPreamble = !String.IsNullOrEmpty(ConfigurationManager.MasterPreamble) && label.StartsWith(ConfigurationManager.MasterPreamble);
			if (hasPreamble || masterPackages.Count > 0)
			{
				// Reachable only through the preamble, so such a label is reported as a missing
				// master.
				if (masterPackages.Count == 0)
				{
					NotFound(label, true);
				}
				else if (IsMasterScanned(label))
				{
					lblResult.Text = label + " already scanned";
				}
				else if (!MayScanMaster(label))
				{
					lblResult.Text = label + " not scanned";
				}
				else
				{
					ScanMaster(label);
					Utilities.PlayWave(ConfigurationManager.SuccessScanWaveFile);
					lblResult.Text = label + " Dest: " + GetDestinationNameForMaster(label);
				}
				// A label taken as a master is never looked up as a package, even when it was not
				// found.
				return;
			}

			ShipmentLite row = GetShipmentByPackageNumber(label);
			if (row == null)
			{
				NotFound(label, false);
				return;
			}

			// The lookup matches a shipment number too; that scans every package of the shipment.
			bool wholeShipment = label == row.SHIPMENT_ID_NUMBER;
			// The duplicate check matches the scan's scope. A row with SHIPMENT_ID_NUMBER "S100"
			// scanned as "S100" checks the whole shipment, while its package label checks only
			// PACKAGE_ID.
			if (wholeShipment ? IsShipmentScanned(row.EM_SHIPMENT_ID) : IsPackageScanned(row.EM_SHIPMENT_ID, row.PACKAGE_ID))
			{
				lblResult.Text = label + " already scanned";
			}
			else if (!MayScanPackage(row))
			{
				lblResult.Text = label + " not scanned";
			}
			else
			{
				if (wholeShipment)
				{
					ScanShipment(row.EM_SHIPMENT_ID);
				}
				else
				{
					ScanPackage(row.EM_SHIPMENT_ID, row.PACKAGE_ID);
				}
				// The success sound plays only when something was recorded. A duplicate or a
				// vetoed label plays no further sound.
				Utilities.PlayWave(ConfigurationManager.SuccessScanWaveFile);
				lblResult.Text = label + " scanned";
			}
		}

		private void NotFound(string label, bool isMaster)
		{
			lblResult.Text = label + " not found";
			Utilities.PlayWave(ConfigurationManager.FailScanWaveFile);
			// The alert window spans DownloadDays on each side of now. For example, 3 gives now
			// minus 3 days to now plus 3 days.
			if (ConfigurationManager.LogMissingLabels)
			{
				// The alert names the same window that the download asked for.
				Controller.InsertLabelAlert(label, isMaster, AppFunction, DateTime.Now.AddDays(-ConfigurationManager.DownloadDays), DateTime.Now.AddDays(ConfigurationManager.DownloadDays));
			}
		}

		private void DisplayNotScanned()
		{
			// Clear runs first so the list is replaced rather than appended to. BeginUpdate holds
			// repainting until EndUpdate.
			tvShipments.BeginUpdate();
			tvShipments.Nodes.Clear();
			DisplayShipments(tvShipments, "Not Scanned", GetNotScannedShipments(), true);
			tvShipments.EndUpdate();
		}
	}
}
