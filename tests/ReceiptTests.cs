/*
 * Drives the Receipt form end to end: download, the Shipments view with its tree modes, detail
 * dialogs and Clear item, uploads, closing, and the Misc menu settings. Most scans go through the
 * static ReceiptForm.Receive methods rather than the scan screens. State is read back through the
 * static lookups and the private m_shipRefs list. TearDown answers Exit only when shipments are
 * loaded, then restores session settings, so no test sees another's scans.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobileXDock.Dialogs;
using Elsazo.MatrixMobile.CF.DomainObjects;
using NUnit.Framework;
using ReceiptForm = Elsazo.CF.MatrixMobileXDock.Receipt.Receipt;
using ReceiptView = Elsazo.CF.MatrixMobileXDock.Receipt.Shipments;
using UploadStatus = Elsazo.CF.MatrixMobileXDock.Receipt.UploadStatus;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// The Receipt module as the program opens it. Only 1005 and 1006 are received on the server
	/// here; every other shipment is only scanned.
	/// </summary>
	[TestFixture]
	public class ReceiptTests
	{
		private ReceiptForm m_form;

		[SetUp]
		public void Open()
		{
			m_form = new ReceiptForm();
			m_form.Show();
		}

		[TearDown]
		public void Close()
		{
			// The Exit answer is queued only when shipments are loaded; tests that never download
			// close without one.
			if (ReceiptForm.GetAllShipments().Count > 0)
				Clerk.Answer("Exit", DialogResult.Yes);
			Clerk.Run(() => m_form.Close());
			m_form.Dispose();
			Session.RestoreSettings();
		}

		private static List<int> Downloaded()
		{
			// GetAllShipments has one entry per package, so the ids are made distinct to count
			// shipments.
			return ReceiptForm.GetAllShipments().Select(s => s.EM_SHIPMENT_ID).Distinct().ToList();
		}

		/// <summary>The package references that go up with the receipt.</summary>
		private static List<ShipmentReference> References()
		{
			// m_shipRefs is private and static, so Clerk.Static reads it by name.
			return Clerk.Static<List<ShipmentReference>>(typeof(ReceiptForm), "m_shipRefs");
		}

		[Test]
		public void GetShipments_DownloadsTheShipmentsArrivingInTheWindow()
		{
			Clerk.GetShipments(m_form);

			List<int> ids = Downloaded();
			Assert.That(ids, Is.SupersetOf(new[] { 1001, 1002, 1003 }));
			Assert.That(ids, Is.SubsetOf(new[] { 1001, 1002, 1003, 1004, 1005, 1006, 1007, 1008, 1010 }), "1020 is outside the window, 1030 arrives elsewhere");
			Assert.That(Clerk.LabelText(m_form, "lblTotalPackages"), Is.EqualTo(ReceiptForm.GetAllShipments().Count.ToString()));
			Assert.That(Clerk.LabelText(m_form, "lblTotalMasters"), Is.EqualTo(ReceiptForm.GetMasters().Count.ToString()));
			Assert.That(Clerk.LabelText(m_form, "lblCompletePackages"), Is.EqualTo("0"));
			Assert.That(Clerk.Field<Button>(m_form, "btnView").Enabled && Clerk.Field<Button>(m_form, "btnUpload").Enabled, Is.True);
		}

		[TestCase(ConfigurationManager.RECEIPT_VIEW_MODE.SHIPMENT, "Shipments")]
		[TestCase(ConfigurationManager.RECEIPT_VIEW_MODE.MASTER, "Master Label")]
		public void View_StartsOnTheSavedViewMode(ConfigurationManager.RECEIPT_VIEW_MODE mode, string view)
		{
			Clerk.GetShipments(m_form);
			// The mode is set after the download and before the view opens, and the view's combo
			// must start on the matching entry.
			ConfigurationManager.ReceiptViewMode = mode;
			string shown = null;
			Clerk.On<ReceiptView>(v =>
			{
				shown = Clerk.Field<ComboBox>(v, "cboView").SelectedItem.ToString();
				v.DialogResult = DialogResult.OK;
			});
			Clerk.Run(() => Clerk.Click(m_form, "btnView"));

			Assert.That(shown, Is.EqualTo(view));
		}

		[Test]
		public void View_DrawsEachViewAndOpensTheDetails()
		{
			Clerk.GetShipments(m_form);
			// MB100 is received first, so SHP1001 shows as complete and PKG5002's details report
			// Received: Yes.
			ReceiptForm.ReceiveMaster("MB100");
			var trees = new Dictionary<string, string>();
			string shipment = null, package = null, received = null;

			Clerk.On<ReceiptView>(v =>
			{
				ComboBox view = Clerk.Field<ComboBox>(v, "cboView");
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				// Each view entry is selected in turn, and its root node texts are recorded under
				// the entry's text.
				for (int i = 0; i < view.Items.Count; i++)
				{
					view.SelectedIndex = i;
					trees[view.SelectedItem.ToString()] = string.Join("|", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				}
				view.SelectedIndex = 0;
				tree.SelectedNode = Clerk.FindNode(tree.Nodes, "SID: SHP1001");
			});
			// Details open on a later turn, after the node is selected. Each details dialog is
			// closed with its OK so the next view turn can run.
			Clerk.ClickOnNextTurn<ReceiptView>("miViewDetails");
			Clerk.On<ShipmentDetails>(d =>
			{
				shipment = d.Controls["lblShipment"].Text + " " + d.Controls["lblPackages"].Text;
				((Button)d.Controls["btnOK"]).PerformClick();
			});
			Clerk.On<ReceiptView>(v =>
			{
				// Index 2 is Master Label, per the entry order checked below.
				Clerk.Field<ComboBox>(v, "cboView").SelectedIndex = 2;
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				tree.SelectedNode = Clerk.FindNode(tree.Nodes, "Pkg Label: PKG5002");
			});
			Clerk.ClickOnNextTurn<ReceiptView>("miViewDetails");
			Clerk.On<PackageDetails>(d =>
			{
				package = d.Controls["lblPackage"].Text + " " + d.Controls["lblMaster"].Text;
				received = d.Controls["label8"].Text + " " + d.Controls["lblScanned"].Text;
				((Button)d.Controls["btnOK"]).PerformClick();
			});
			Clerk.On<ReceiptView>(v => v.DialogResult = DialogResult.OK);
			Clerk.Run(() => Clerk.Click(m_form, "btnView"));

			Assert.That(trees.Keys, Is.EqualTo(new[] { "Shipments", "Shipments by Status", "Master Label", "Destination" }));
			Assert.That(trees["Shipments"], Does.StartWith("Shipments ("));
			Assert.That(trees["Shipments by Status"], Does.StartWith("Not Scanned (").And.Contains("|Partial (0):|Complete (1):"), "SHP1001 once for its two packages");
			Assert.That(trees["Master Label"], Does.StartWith("Master Labels (").And.Contains("|Loose Packages ("));
			Assert.That(trees["Destination"], Does.StartWith("Destinations ("));
			Assert.That(shipment, Is.EqualTo("SHP1001 2"));
			Assert.That(package, Is.EqualTo("PKG5002 MB100"));
			Assert.That(received, Is.EqualTo("Received: Yes"));
		}

		[Test]
		public void View_ClearTakesTheSelectedShipmentPackageOrMasterOutOfTheScans()
		{
			Clerk.GetShipments(m_form);
			// Four kinds of scan are made. Three are cleared through the tree, and PKG5003 is left
			// to show that Clear touches only the selected node.
			ReceiptForm.ReceiveShipment(1003);
			ReceiptForm.ReceivePackage(1001, 5001);
			ReceiptForm.ReceiveMaster("MB110");
			ReceiptForm.ReceivePackage(1002, 5003);
			bool redrawn = false;

			Clerk.On<ReceiptView>(v =>
			{
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				MenuItem clear = Clerk.Field<MenuItem>(v, "miClear");
				Clerk.Field<ComboBox>(v, "cboView").SelectedIndex = 0;
				tree.SelectedNode = Clerk.FindNode(tree.Nodes, "SID: SHP1003");
				clear.PerformClick();
				tree.SelectedNode = Clerk.FindNode(tree.Nodes, "Pkg Label: PKG5001");
				clear.PerformClick();
				TreeNode again = Clerk.FindNode(tree.Nodes, "Pkg Label: PKG5001");
				// After it is cleared, PKG5001 is still in the tree and is drawn in black.
				redrawn = again != null && again.ForeColor == System.Drawing.Color.Black;
				Clerk.Field<ComboBox>(v, "cboView").SelectedIndex = 2;
				tree.SelectedNode = Clerk.FindNode(tree.Nodes, "Master: MB110");
				clear.PerformClick();
				v.DialogResult = DialogResult.OK;
			});
			Clerk.Run(() => Clerk.Click(m_form, "btnView"));

			Assert.That(redrawn, Is.True);
			Assert.That(ReceiptForm.IsPackageReceived(1003, 5004), Is.False);
			Assert.That(ReceiptForm.IsPackageReceived(1001, 5001), Is.False);
			// Clearing master MB110 also unscans its package 5010 of shipment 1010.
			Assert.That(ReceiptForm.IsMasterReceived("MB110") || ReceiptForm.IsPackageReceived(1010, 5010), Is.False);
			Assert.That(ReceiptForm.IsPackageReceived(1002, 5003), Is.True, "what was not selected stays");
			Assert.That(References(), Is.Empty, "MB110's reference goes with it");
		}

		[Test]
		public void Upload_ReceivesTheScannedShipmentsAndListsTheUpload()
		{
			Clerk.GetShipments(m_form);
			// Two complete shipments are sent. Upload Complete is answered, and then the download
			// that follows the upload, after which 1005 and 1006 are gone.
			ReceiptForm.ReceiveShipment(1005);
			ReceiptForm.ReceiveShipment(1006);
			Clerk.Answer("Upload Complete");
			Clerk.AnswerDownload(m_form);
			Clerk.Run(() => Clerk.Click(m_form, "btnUpload"));

			Assert.That(Downloaded(), Has.No.Member(1005).And.No.Member(1006));
			Assert.That(Downloaded(), Has.Member(1001));
			Assert.That(ReceiptForm.GetCompleteShipments(), Is.Empty);

			string[] last = null;
			Clerk.On<UploadStatus>(u =>
			{
				last = Clerk.Field<ListView>(u, "lvDocuments").Items.Cast<ListViewItem>()
					.Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).LastOrDefault();
				Clerk.Click(u, "btnOK");
			});
			Clerk.Run(() => Clerk.Click(m_form, "miUploadStatus"));

			// Five columns: the session user is in the third and the receipt count in the fourth,
			// 2 for the two shipments.
			Assert.That(last, Has.Length.EqualTo(5));
			Assert.That(last[2], Is.EqualTo(Session.User));
			Assert.That(last[3], Is.EqualTo("2"), "one receipt a shipment");
			Assert.That(last[4], Is.Not.Empty);
		}

		[Test]
		public void Upload_PartialShipmentAnsweredNoSendsNothing()
		{
			Clerk.GetShipments(m_form);
			ReceiptForm.ReceivePackage(1001, 5001);
			// The queued upload documents are counted first, so an unchanged count after No shows
			// that nothing was sent.
			int queued = Controller.GetReceiptUploadDocuments().EAIDocument.Length;
			Clerk.Answer("Continue Sending", DialogResult.No);
			Clerk.Run(() => Clerk.Click(m_form, "btnUpload"));

			Assert.That(Clerk.Captions, Is.EqualTo(new[] { "Continue Sending" }));
			Assert.That(Controller.GetReceiptUploadDocuments().EAIDocument.Length, Is.EqualTo(queued));
			Assert.That(ReceiptForm.IsPackageReceived(1001, 5001), Is.True);
		}

		[Test]
		public void Upload_PartialShipmentAnsweredYesSendsOnlyTheCompleteOnes()
		{
			Clerk.GetShipments(m_form);
			// 1004 is partial (one of its two packages) and 1008 is complete. Yes sends only 1008,
			// so 1004 is still downloaded afterwards.
			ReceiptForm.ReceivePackage(1004, 5005);
			ReceiptForm.ReceiveShipment(1008);
			Clerk.Answer("Continue Sending", DialogResult.Yes);
			Clerk.Answer("Upload Complete");
			Clerk.AnswerDownload(m_form);
			Clerk.Run(() => Clerk.Click(m_form, "btnUpload"));

			Assert.That(Downloaded(), Has.No.Member(1008).And.Member(1004));
		}

		[Test]
		public void Close_ForgetsTheScansAndTheirReferences()
		{
			Clerk.GetShipments(m_form);
			ReceiptForm.ReceiveMaster("MB100");
			// TearDown and SetUp are called by hand to close and reopen the form within one test.
			Close();
			Open();

			Assert.That(ReceiptForm.IsMasterReceived("MB100"), Is.False);
			Assert.That(References(), Is.Empty);
		}

		[Test]
		public void MiscMenu_ClearScansEmptiesTheScans()
		{
			Clerk.GetShipments(m_form);
			ReceiptForm.ReceiveMaster("MB100");
			ReceiptForm.ReceivePackage(1004, 5005);
			// Yes empties the scans, the count label and the references, but the download stays.
			Clerk.Answer("Clear Scans", DialogResult.Yes);
			Clerk.Run(() => Clerk.Click(m_form, "miClearScans"));

			Assert.That(ReceiptForm.IsMasterReceived("MB100") || ReceiptForm.IsPackageReceived(1001, 5001) || ReceiptForm.IsPackageReceived(1004, 5005), Is.False);
			Assert.That(Clerk.LabelText(m_form, "lblCompletePackages"), Is.EqualTo("0"));
			Assert.That(References(), Is.Empty);
			Assert.That(Downloaded(), Is.Not.Empty, "the download stays");
		}

		[Test]
		public void MiscMenu_ViewModeAndScanStyleAreSaved()
		{
			// The menu clicks save the settings. Overwriting the in-memory values and reloading
			// shows they came from the saved config, and the consol scan style stays CLASSIC.
			Clerk.Click(m_form, "miMasterView");
			Clerk.Click(m_form, "miOnDemandScan");
			ConfigurationManager.ReceiptViewMode = ConfigurationManager.RECEIPT_VIEW_MODE.SHIPMENT;
			ConfigurationManager.ReceiptScanStyle = ConfigurationManager.SCAN_STYLE.CLASSIC;
			ConfigurationManager.LoadConfig();

			Assert.That(ConfigurationManager.ReceiptViewMode, Is.EqualTo(ConfigurationManager.RECEIPT_VIEW_MODE.MASTER));
			Assert.That(ConfigurationManager.ReceiptScanStyle, Is.EqualTo(ConfigurationManager.SCAN_STYLE.ONDEMAND));
			Assert.That(ConfigurationManager.ConsolScanStyle, Is.EqualTo(ConfigurationManager.SCAN_STYLE.CLASSIC));
		}
	}
}
