/*
 * End-to-end tests of the Consol module, covering download, the Shipments view, details, upload
 * and clear. Each test opens a fresh form, downloads through Clerk.GetShipments and consoles
 * freight directly with ConsolForm's static ConsolMaster, ConsolShipment and ConsolPackage.
 * Handlers and answers for each dialog are queued with Clerk before the Clerk.Run call that opens
 * it, so they must be registered in the order the dialogs appear. Results are read from static
 * getters and from private static fields by name. The server keeps one state per data file for the
 * process, so a consolidation here (1104) persists into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobileXDock.Dialogs;
using Elsazo.MatrixMobile.CF.DomainObjects;
using NUnit.Framework;
using ConsolForm = Elsazo.CF.MatrixMobileXDock.Consol.Consol;
using ConsolView = Elsazo.CF.MatrixMobileXDock.Consol.Shipments;
using Details = Elsazo.CF.MatrixMobileXDock.Consol.Details;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// The Consol module as the program opens it. Only 1104 is consolidated on the server here;
	/// every other shipment is only scanned.
	/// </summary>
	[TestFixture]
	public class ConsolTests
	{
		private ConsolForm m_form;

		[SetUp]
		public void Open()
		{
			m_form = new ConsolForm();
			m_form.Show();
		}

		[TearDown]
		public void Close()
		{
			// The Exit prompt is expected only when shipments are loaded, so the answer is queued
			// only then.
			if (ConsolForm.GetAllShipments().Count > 0)
				Clerk.Answer("Exit", DialogResult.Yes);
			Clerk.Run(() => m_form.Close());
			m_form.Dispose();
			Session.RestoreSettings();
		}

		private void Upload()
		{
			Clerk.Run(() => Clerk.Click(m_form, "btnUpload"));
		}

		private static List<int> Downloaded()
		{
			return ConsolForm.GetAllShipments().Select(s => s.EM_SHIPMENT_ID).Distinct().ToList();
		}

		/// <summary>The package references that go up with the consol.</summary>
		private static List<string> References()
		{
			// The private static field is read by name, so renaming m_shipRefs breaks this helper.
			return Clerk.Static<List<ShipmentReference>>(typeof(ConsolForm), "m_shipRefs").Select(r => r.REFERENCE_NUMBER).ToList();
		}

		/// <summary>Types the conveyance id into the details screen and presses OK on its next turn.</summary>
		private static void TypeConveyance(string conveyance)
		{
			Clerk.On<Details>(d => Clerk.Field<TextBox>(d, "txtConveyanceId").Text = conveyance);
			Clerk.ClickOnNextTurn<Details>("btnOK");
		}

		[Test]
		public void GetShipments_DownloadsTheReceivedAndTheNotReceivedShipments()
		{
			Clerk.GetShipments(m_form);
			// Downloading twice checks that the second download replaces the first instead of
			// appending to it.
			Clerk.GetShipments(m_form);

			List<int> ids = Downloaded();
			Assert.That(ids, Is.SupersetOf(new[] { 1101, 1102, 1103, 1001, 1002, 1003 }));
			Assert.That(ids, Has.No.Member(1120).And.No.Member(1020).And.No.Member(1030), "outside the window or elsewhere");
			Assert.That(ConsolForm.GetNextDestinationEntities(), Is.EqualTo(new[] { 200, 400 }), "1109 goes on to DAL; 1102, 1103 and 1110 to CHI");
			Assert.That(Clerk.Static<List<int>>(typeof(ConsolForm), "m_nextDestShipId"), Is.Unique, "a second download replaces the first");
			Assert.That(ConsolForm.GetShipmentsNotReceived(), Is.SupersetOf(new[] { 1001, 1002, 1003 }));
			// Every shipment in 1100–1299 is received, while 1001–1003 are only expected here.
			Assert.That(ConsolForm.GetShipmentsNotReceived(), Has.None.InRange(1100, 1299));
			// GetAllShipments holds one row per package, which is why Downloaded takes distinct
			// shipment ids but the total label equals the raw count.
			Assert.That(Clerk.LabelText(m_form, "lblTotalPackages"), Is.EqualTo(ConsolForm.GetAllShipments().Count.ToString()));
		}

		[Test]
		public void View_DrawsEachViewAndOpensTheDetails()
		{
			Clerk.GetShipments(m_form);
			// The scans are made before the view opens so that the scanned views have content.
			ConsolForm.ConsolMaster("MB201");
			ConsolForm.ConsolShipment(1101);
			var trees = new Dictionary<string, string>();
			string shipment = null, consoled = null;

			Clerk.On<ConsolView>(v =>
			{
				ComboBox view = Clerk.Field<ComboBox>(v, "cboView");
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				// Each view is selected in turn and its top-level node texts are recorded under
				// the view's name. The view is then set back to the first one before SHP1102 is
				// chosen.
				for (int i = 0; i < view.Items.Count; i++)
				{
					view.SelectedIndex = i;
					trees[view.SelectedItem.ToString()] = string.Join("|", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				}
				view.SelectedIndex = 0;
				tree.SelectedNode = Clerk.FindNode(tree.Nodes, "SID: SHP1102");
			});
			// The click is queued after the handler that selects the node, so the details open for
			// SHP1102.
			Clerk.ClickOnNextTurn<ConsolView>("miViewDetails");
			Clerk.On<ShipmentDetails>(d =>
			{
				shipment = d.Controls["lblShipment"].Text + " " + d.Controls["lblNextStop"].Text;
				((Button)d.Controls["btnOK"]).PerformClick();
			});
			Clerk.On<ConsolView>(v =>
			{
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				tree.SelectedNode = Clerk.FindNode(tree.Nodes, "Pkg Label: PKG6005");
			});
			Clerk.ClickOnNextTurn<ConsolView>("miViewDetails");
			Clerk.On<PackageDetails>(d =>
			{
				// PKG6005 is on MB201, scanned above, so the package details must report it
				// consoled.
				consoled = d.Controls["label8"].Text + " " + d.Controls["lblScanned"].Text;
				((Button)d.Controls["btnOK"]).PerformClick();
			});
			// Closing the view with OK lets the Clerk.Run below return.
			Clerk.On<ConsolView>(v => v.DialogResult = DialogResult.OK);
			Clerk.Run(() => Clerk.Click(m_form, "btnView"));

			Assert.That(trees.Keys, Is.EqualTo(new[] { "Shipments", "Shipments by Status", "Master Label", "Destination", "Next Destination", "Scanned Next Destination", "Shipments Not Received" }));
			Assert.That(trees.Values, Has.All.Not.Empty);
			// MB201 takes PKG6003 from 1102 but not PKG6004, so 1102 counts as partial.
			Assert.That(trees["Shipments by Status"], Does.Contain("|Partial (1):"), "1102 without PKG6004");
			Assert.That(trees["Next Destination"], Does.StartWith("Next Destinations (2):|Ultimate Dest ("));
			Assert.That(trees["Scanned Next Destination"], Is.EqualTo("Next Destinations (1):|Ultimate Dest (1):"), "CHI for 1102 and 1103, DAL for 1101");
			Assert.That(trees["Shipments Not Received"], Does.StartWith("Shipments Not Received ("));
			Assert.That(shipment, Is.EqualTo("SHP1102 CHI"));
			Assert.That(consoled, Is.EqualTo("Consoled: Yes"));
		}

		/// <summary>
		/// Remove All on a next destination also takes off its scanned masters, and on a master
		/// label node that master.
		/// </summary>
		[Test]
		public void View_RemoveAllOnADestinationOrAMaster()
		{
			Clerk.GetShipments(m_form);
			ConsolForm.ConsolMaster("MB201");
			ConsolForm.ConsolPackage(1102, 6004);
			string destination = null, master = null;

			Clerk.On<ConsolView>(v =>
			{
				// Index 5 is "Scanned Next Destination" in the view order asserted in
				// View_DrawsEachViewAndOpensTheDetails.
				Clerk.Field<ComboBox>(v, "cboView").SelectedIndex = 5;
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				TreeNode dest = Clerk.FindNode(tree.Nodes[0].Nodes, "Dest: CHI");
				// The CHI subtree is recorded before Remove All, so the assert sees what was
				// removed.
				destination = dest == null ? null : string.Join("|", Clerk.AllNodes(dest.Nodes).Select(n => n.Text));
				tree.SelectedNode = dest;
			});
			Clerk.ClickOnNextTurn<ConsolView>("miDelete");
			Clerk.Answer(" Shipment Removed ");
			Clerk.On<ConsolView>(v =>
			{
				// MB200 is scanned while the view is open. The test expects its master node under
				// "Ultimate Dest", not under a next destination.
				ConsolForm.ConsolMaster("MB200");
				Clerk.Field<ComboBox>(v, "cboView").SelectedIndex = 5;
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				TreeNode node = Clerk.FindNode(tree.Nodes, "Master Label: MB200");
				master = node == null ? null : node.FullPath;
				tree.SelectedNode = node;
			});
			Clerk.ClickOnNextTurn<ConsolView>("miDelete");
			Clerk.Answer(" Shipment Removed ");
			Clerk.On<ConsolView>(v => v.DialogResult = DialogResult.OK);
			Clerk.Run(() => Clerk.Click(m_form, "btnView"));

			// Everything scanned for CHI appears here: MB201 with its two packages, and the loose
			// PKG6004 of 1102.
			Assert.That(destination, Is.EqualTo("Master Labels (1):|Master Label: MB201 (2)|Pkg Label: PKG6003|Pkg Label: PKG6005|Packages (1):|Pkg Label: PKG6004"));
			Assert.That(master, Does.StartWith("Ultimate Dest (1):"));
			Assert.That(ConsolForm.IsMasterConsoled("MB201") || ConsolForm.IsMasterConsoled("MB200"), Is.False);
			Assert.That(ConsolForm.GetScannedPackageCount(), Is.EqualTo(0));
			Assert.That(References(), Is.Empty, "the removed masters' references go with them");
		}

		/// <summary>
		/// A next destination lists only the freight bound for it (MB203 is on 1109 for DAL and on
		/// 1110 for CHI; 1109 also holds MB204), and Remove All on a master takes off the
		/// references of its own packages.
		/// </summary>
		[Test]
		public void View_EachNextDestinationHoldsItsOwnFreight()
		{
			Clerk.GetShipments(m_form);
			ConsolForm.ConsolMaster("MB201");
			ConsolForm.ConsolMaster("MB203");
			ConsolForm.ConsolMaster("MB204");
			string next = null, scanned = null;

			Clerk.On<ConsolView>(v =>
			{
				ComboBox view = Clerk.Field<ComboBox>(v, "cboView");
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				// Index 4 is "Next Destination", which lists all freight. Index 5 is "Scanned Next
				// Destination", which lists only scans.
				view.SelectedIndex = 4;
				next = string.Join("|", Clerk.AllNodes(Clerk.FindNode(tree.Nodes[0].Nodes, "Dest: DAL").Nodes).Select(n => n.Text));
				view.SelectedIndex = 5;
				TreeNode dal = Clerk.FindNode(tree.Nodes[0].Nodes, "Dest: DAL");
				// The first child of a destination node holds its master labels.
				scanned = string.Join("|", dal.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
				tree.SelectedNode = Clerk.FindNode(dal.Nodes, "Master Label: MB204");
			});
			Clerk.ClickOnNextTurn<ConsolView>("miDelete");
			Clerk.Answer(" Shipment Removed ");
			Clerk.On<ConsolView>(v => v.DialogResult = DialogResult.OK);
			Clerk.Run(() => Clerk.Click(m_form, "btnView"));

			// Under DAL, MB203 shows only PKG6012 on 1109. Its PKG6014 on 1110 is bound for CHI.
			Assert.That(next, Is.EqualTo("Master Labels (2):|Master Label: MB203 (1)|Pkg Label: PKG6012|Master Label: MB204 (1)|Pkg Label: PKG6013|Packages (0):"));
			Assert.That(scanned, Does.StartWith("Master Label: MB203 (").And.Contains("|Master Label: MB204 (").And.Not.Contains("MB201"));
			Assert.That(ConsolForm.IsMasterConsoled("MB204"), Is.False);
			// Removing MB204 drops PKG6013's reference, while MB201's and MB203's references stay.
			// Each reference text ends with a space.
			Assert.That(References(), Is.EquivalentTo(new[] { "Package PKG6003 consoled for Master MB201 ", "Package PKG6005 consoled for Master MB201 ",
				"Package PKG6012 consoled for Master MB203 ", "Package PKG6014 consoled for Master MB203 " }));
		}

		[Test]
		public void Upload_ConsolidatesThroughTheDetails()
		{
			Clerk.GetShipments(m_form);
			ConsolForm.ConsolShipment(1104);
			Assert.That(ConsolForm.GetCompleteShipments().Select(s => s.EM_SHIPMENT_ID), Is.EqualTo(new[] { 1104 }), "one consol for its two packages");
			// A one-minute margin on each side brackets the consol time without depending on clock
			// precision.
			DateTime before = DateTime.Now.AddMinutes(-1);
			TypeConveyance("TRK900");
			Clerk.Answer("Upload Complete");
			// After the upload the form downloads again. The server now marks 1104 consolidated
			// and leaves it out, while 1101 is still offered.
			Clerk.AnswerDownload(m_form);
			Upload();

			Assert.That(Downloaded(), Has.No.Member(1104).And.Member(1101));
			Assert.That(ConsolForm.ConsolDateTime, Is.GreaterThan(before).And.LessThan(DateTime.Now.AddMinutes(1)));
			Assert.That(ConsolForm.GetScannedPackageCount(), Is.EqualTo(0));
		}

		[Test]
		public void Details_RefusesAnEmptyConveyanceId()
		{
			Clerk.GetShipments(m_form);
			ConsolForm.ConsolShipment(1107);
			// A blank conveyance id must be refused with the "Conveyance Id" message. The details
			// are then cancelled, so nothing is set or sent.
			TypeConveyance(" ");
			Clerk.Answer("Conveyance Id");
			Clerk.On<Details>(d => d.DialogResult = DialogResult.Cancel);
			Upload();

			Assert.That(Clerk.Captions, Is.EqualTo(new[] { "Conveyance Id" }));
			Assert.That(ConsolForm.ConveyanceId, Is.Empty);
			Assert.That(ConsolForm.IsShipmentConsoled(1107), Is.True, "the scans stay");
		}

		/// <summary>The Fix review ends the upload unsent whether it is left with OK or closed.</summary>
		[TestCase(true)]
		[TestCase(false)]
		public void Upload_ForTwoDestinationsOffersTheFixReviewAndConsolidatesNothing(bool ok)
		{
			Clerk.GetShipments(m_form);
			// 1105 and 1108 are bound for different destinations, so the server's consolidation
			// faults and the upload offers the fix review.
			ConsolForm.ConsolShipment(1105);
			ConsolForm.ConsolShipment(1108);
			string fixView = null;
			TypeConveyance("TRK901");
			Clerk.Answer(" Error Uploading ", DialogResult.Yes);
			Clerk.On<ConsolView>(v =>
			{
				ComboBox view = Clerk.Field<ComboBox>(v, "cboView");
				fixView = view.SelectedItem + (view.Enabled ? "" : " (locked)");
				if (ok)
					Clerk.Click(v, "btnOK");
				else
					v.DialogResult = DialogResult.Cancel;
			});
			Upload();

			Assert.That(fixView, Is.EqualTo("Scanned Next Destination (locked)"));
			Assert.That(Clerk.Captions, Has.No.Member("Upload Complete"));
			Assert.That(ConsolForm.GetScannedPackageCount(), Is.EqualTo(2), "the scans stay");

			// The server rejects the whole consol before marking any shipment, so after clearing
			// and downloading again both shipments are still offered.
			Clerk.Answer("Clear Scans", DialogResult.Yes);
			Clerk.Run(() => Clerk.Click(m_form, "miClearScans"));
			Clerk.GetShipments(m_form);
			Assert.That(Downloaded(), Is.SupersetOf(new[] { 1105, 1108 }));
		}

		[Test]
		public void Close_ForgetsTheScansAndTheirReferences()
		{
			Clerk.GetShipments(m_form);
			ConsolForm.ConsolMaster("MB202");
			// The form is closed and reopened within the test, and the teardown closes the second
			// form.
			Close();
			Open();

			Assert.That(ConsolForm.GetScannedMasterCount() + ConsolForm.GetScannedPackageCount(), Is.EqualTo(0));
			Assert.That(References(), Is.Empty);
		}

		[Test]
		public void MiscMenu_ClearScansAndScanStyle()
		{
			Clerk.GetShipments(m_form);
			ConsolForm.ConsolMaster("MB202");
			ConsolForm.ConsolShipment(1107);
			ConsolForm.ConveyanceId = "TRK902";
			Clerk.Answer("Clear Scans", DialogResult.Yes);
			Clerk.Run(() => Clerk.Click(m_form, "miClearScans"));

			Assert.That(ConsolForm.GetScannedMasterCount() + ConsolForm.GetScannedPackageCount(), Is.EqualTo(0));
			Assert.That(ConsolForm.ConveyanceId, Is.Empty);
			Assert.That(References(), Is.Empty);
			Assert.That(Clerk.LabelText(m_form, "lblCompletePackages"), Is.EqualTo("0"));

			// The menu choice is expected to save the consol scan style to the settings file.
			// Reloading must read ONDEMAND back and leave the receipt style at CLASSIC.
			Clerk.Click(m_form, "miOnDemandScan");
			ConfigurationManager.LoadConfig();
			Assert.That(ConfigurationManager.ConsolScanStyle, Is.EqualTo(ConfigurationManager.SCAN_STYLE.ONDEMAND));
			Assert.That(ConfigurationManager.ReceiptScanStyle, Is.EqualTo(ConfigurationManager.SCAN_STYLE.CLASSIC));
		}
	}
}
