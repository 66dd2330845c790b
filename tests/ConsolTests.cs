using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobileXDock.Dialogs;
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
			// The download's 5-second timer would otherwise close a later test's "Complete" box.
			Clerk.Field<Timer>(m_form, "timerCloseMessageBox").Enabled = false;
			if (ConsolForm.GetAllShipments().Count > 0)
				Clerk.Answer("Exit", DialogResult.Yes);
			Clerk.Run(() => m_form.Close());
			m_form.Dispose();
			Session.RestoreSettings();
		}

		private void GetShipments()
		{
			Clerk.Answer("Complete");
			Clerk.Run(() => Clerk.Field<Button>(m_form, "btnGetShipments").PerformClick());
		}

		private void Upload()
		{
			Clerk.Run(() => Clerk.Field<Button>(m_form, "btnUpload").PerformClick());
		}

		private static List<int> Downloaded()
		{
			return ConsolForm.GetAllShipments().Select(s => s.EM_SHIPMENT_ID).Distinct().ToList();
		}

		/// <summary>The first node under these, at any depth, whose text starts with this; null when none.</summary>
		private static TreeNode Node(TreeNodeCollection nodes, string text)
		{
			return All(nodes).FirstOrDefault(n => n.Text.StartsWith(text));
		}

		private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in All(node.Nodes))
					yield return child;
			}
		}

		/// <summary>Picks the node and clicks the menu item once the current timer step has returned (it opens a modal).</summary>
		private static void PickLater(ConsolView view, TreeNode node, string menuItem)
		{
			Clerk.Field<TreeView>(view, "tvShipments").SelectedNode = node;
			view.BeginInvoke((MethodInvoker)Clerk.Field<MenuItem>(view, menuItem).PerformClick);
		}

		private static void TypeConveyance(Details details, string conveyance)
		{
			Clerk.Field<TextBox>(details, "txtConveyanceId").Text = conveyance;
			details.BeginInvoke((MethodInvoker)Clerk.Field<Button>(details, "btnOK").PerformClick);
		}

		[Test]
		public void GetShipments_DownloadsTheReceivedAndTheNotReceivedShipments()
		{
			GetShipments();

			List<int> ids = Downloaded();
			Assert.That(ids, Is.SupersetOf(new[] { 1101, 1102, 1103, 1001, 1002, 1003 }));
			Assert.That(ids, Has.No.Member(1120).And.No.Member(1020).And.No.Member(1030), "outside the window or elsewhere");
			Assert.That(ConsolForm.GetNextDestinationEntities(), Is.EqualTo(new[] { 400 }), "1102 and 1103 go on to CHI");
			Assert.That(ConsolForm.GetShipmentsNotReceived(), Is.SupersetOf(new[] { 1001, 1002, 1003 }));
			Assert.That(ConsolForm.GetShipmentsNotReceived(), Has.None.InRange(1100, 1299));
			Assert.That(Clerk.Field<Label>(m_form, "lblTotalPackages").Text, Is.EqualTo(ConsolForm.GetAllShipments().Count.ToString()));
		}

		[Test]
		public void View_DrawsEachViewAndOpensTheDetails()
		{
			GetShipments();
			ConsolForm.ConsolMaster("MB201");
			ConsolForm.ConsolShipment(1101);
			var trees = new Dictionary<string, string>();
			string shipment = null, consoled = null;

			Clerk.On<ConsolView>(v =>
			{
				ComboBox view = Clerk.Field<ComboBox>(v, "cboView");
				TreeView tree = Clerk.Field<TreeView>(v, "tvShipments");
				for (int i = 0; i < view.Items.Count; i++)
				{
					view.SelectedIndex = i;
					trees[view.SelectedItem.ToString()] = string.Join("|", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				}
				view.SelectedIndex = 0;
				PickLater(v, Node(tree.Nodes, "SID: SHP1102"), "miViewDetails");
			});
			Clerk.On<ShipmentDetails>(d =>
			{
				shipment = d.Controls["lblShipment"].Text + " " + d.Controls["lblNextStop"].Text;
				((Button)d.Controls["btnOK"]).PerformClick();
			});
			Clerk.On<ConsolView>(v => PickLater(v, Node(Clerk.Field<TreeView>(v, "tvShipments").Nodes, "Pkg Label: PKG6005"), "miViewDetails"));
			Clerk.On<PackageDetails>(d =>
			{
				consoled = d.Controls["label8"].Text + " " + d.Controls["lblScanned"].Text;
				((Button)d.Controls["btnOK"]).PerformClick();
			});
			Clerk.On<ConsolView>(v => v.DialogResult = DialogResult.OK);
			Clerk.Run(() => Clerk.Field<Button>(m_form, "btnView").PerformClick());

			Assert.That(trees.Keys, Is.EqualTo(new[] { "Shipments", "Shipments by Status", "Master Label", "Destination", "Next Destination", "Scanned Next Destination", "Shipments Not Received" }));
			Assert.That(trees.Values, Has.All.Not.Empty);
			Assert.That(trees["Shipments by Status"], Does.Contain("|Partial (1):"), "1102 without PKG6004");
			Assert.That(trees["Next Destination"], Does.StartWith("Next Destinations (1):|Ultimate Dest ("));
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
			GetShipments();
			ConsolForm.ConsolMaster("MB201");
			ConsolForm.ConsolPackage(1102, 6004);
			string destination = null, master = null;

			Clerk.On<ConsolView>(v =>
			{
				Clerk.Field<ComboBox>(v, "cboView").SelectedIndex = 5;
				TreeNode next = Clerk.Field<TreeView>(v, "tvShipments").Nodes[0];
				TreeNode dest = Node(next.Nodes, "Dest: CHI");
				destination = dest == null ? null : string.Join("|", All(dest.Nodes).Select(n => n.Text));
				PickLater(v, dest, "miDelete");
			});
			Clerk.Answer(" Shipment Removed ");
			Clerk.On<ConsolView>(v =>
			{
				ConsolForm.ConsolMaster("MB200");
				Clerk.Field<ComboBox>(v, "cboView").SelectedIndex = 5;
				TreeNode node = Node(Clerk.Field<TreeView>(v, "tvShipments").Nodes, "Master Label: MB200");
				master = node == null ? null : node.FullPath;
				PickLater(v, node, "miDelete");
			});
			Clerk.Answer(" Shipment Removed ");
			Clerk.On<ConsolView>(v => v.DialogResult = DialogResult.OK);
			Clerk.Run(() => Clerk.Field<Button>(m_form, "btnView").PerformClick());

			Assert.That(destination, Is.EqualTo("Master Labels (1):|Master Label: MB201 (2)|Pkg Label: PKG6003|Pkg Label: PKG6005|Packages (1):|Pkg Label: PKG6004"));
			Assert.That(master, Does.StartWith("Ultimate Dest (1):"));
			Assert.That(ConsolForm.IsMasterConsoled("MB201") || ConsolForm.IsMasterConsoled("MB200"), Is.False);
			Assert.That(ConsolForm.GetScannedPackageCount(), Is.EqualTo(0));
		}

		[Test]
		public void Upload_ConsolidatesThroughTheDetails()
		{
			GetShipments();
			ConsolForm.ConsolShipment(1104);
			DateTime before = DateTime.Now.AddMinutes(-1);
			Clerk.On<Details>(d => TypeConveyance(d, "TRK900"));
			Clerk.Answer("Upload Complete");
			Clerk.Answer("Complete");
			Upload();

			Assert.That(Downloaded(), Has.No.Member(1104).And.Member(1101));
			Assert.That(ConsolForm.ConsolDateTime, Is.GreaterThan(before).And.LessThan(DateTime.Now.AddMinutes(1)));
			Assert.That(ConsolForm.GetScannedPackageCount(), Is.EqualTo(0));
		}

		[Test]
		public void Details_RefusesAnEmptyConveyanceId()
		{
			GetShipments();
			ConsolForm.ConsolShipment(1107);
			Clerk.On<Details>(d => TypeConveyance(d, " "));
			Clerk.Answer("Conveyance Id");
			Clerk.On<Details>(d => d.DialogResult = DialogResult.Cancel);
			Upload();

			Assert.That(Clerk.Captions, Is.EqualTo(new[] { "Conveyance Id" }));
			Assert.That(ConsolForm.ConveyanceId, Is.Empty);
			Assert.That(ConsolForm.IsShipmentConsoled(1107), Is.True, "the scans stay");
		}

		[Test]
		public void Upload_ForTwoDestinationsOffersTheFixReviewAndConsolidatesNothing()
		{
			GetShipments();
			ConsolForm.ConsolShipment(1105);
			ConsolForm.ConsolShipment(1108);
			string fixView = null;
			Clerk.On<Details>(d => TypeConveyance(d, "TRK901"));
			Clerk.Answer(" Error Uploading ", DialogResult.Yes);
			Clerk.On<ConsolView>(v =>
			{
				ComboBox view = Clerk.Field<ComboBox>(v, "cboView");
				fixView = view.SelectedItem + (view.Enabled ? "" : " (locked)");
				Clerk.Field<Button>(v, "btnOK").PerformClick();
			});
			Upload();

			Assert.That(fixView, Is.EqualTo("Scanned Next Destination (locked)"));
			Assert.That(Clerk.Captions, Has.No.Member("Upload Complete"));
			Assert.That(ConsolForm.GetScannedPackageCount(), Is.EqualTo(2), "the scans stay");

			Clerk.Answer("Clear Scans", DialogResult.Yes);
			Clerk.Run(() => Clerk.Field<MenuItem>(m_form, "miClearScans").PerformClick());
			GetShipments();
			Assert.That(Downloaded(), Is.SupersetOf(new[] { 1105, 1108 }));
		}

		[Test]
		public void MiscMenu_ClearScansAndScanStyle()
		{
			GetShipments();
			ConsolForm.ConsolMaster("MB202");
			ConsolForm.ConsolShipment(1107);
			ConsolForm.ConveyanceId = "TRK902";
			Clerk.Answer("Clear Scans", DialogResult.Yes);
			Clerk.Run(() => Clerk.Field<MenuItem>(m_form, "miClearScans").PerformClick());

			Assert.That(ConsolForm.GetScannedMasterCount() + ConsolForm.GetScannedPackageCount(), Is.EqualTo(0));
			Assert.That(ConsolForm.ConveyanceId, Is.Empty);
			Assert.That(Clerk.Field<Label>(m_form, "lblCompletePackages").Text, Is.EqualTo("0"));

			Clerk.Field<MenuItem>(m_form, "miOnDemandScan").PerformClick();
			ConfigurationManager.LoadConfig();
			Assert.That(ConfigurationManager.ConsolScanStyle, Is.EqualTo(ConfigurationManager.SCAN_STYLE.ONDEMAND));
			Assert.That(ConfigurationManager.ReceiptScanStyle, Is.EqualTo(ConfigurationManager.SCAN_STYLE.CLASSIC));
		}
	}
}
