/*
 * Scans labels through the Receipt form's scan screens and checks what the form records as
 * received. SetUp opens Receipt and downloads shipments. TearDown answers the Exit prompt, closes
 * the form and restores session settings, so scans do not carry into the next test. Most tests
 * scan with Clerk.ScanOnScanForm and search the text it returns for the outcome. They then read
 * the static Receipt lookups and the completion count labels.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// Receipt's scan screens, opened from the Receipt form after a download.
	/// </summary>
	[TestFixture]
	public class ReceiptScanTests
	{
		private Receipt.Receipt m_receipt;

		[SetUp]
		public void Open()
		{
			m_receipt = new Receipt.Receipt();
			m_receipt.Show();
			Clerk.GetShipments(m_receipt);
		}

		[TearDown]
		public void Close()
		{
			// SetUp always downloads, so the Exit prompt is always answered here.
			Clerk.Answer("Exit", DialogResult.Yes);
			Clerk.Run(() => m_receipt.Close());
			m_receipt.Dispose();
			Session.RestoreSettings();
		}

		[Test]
		public void PackageScanReceivesThatPackage()
		{
			Clerk.ScanOnScanForm(m_receipt, "PKG5005");

			// Only the scanned package of shipment 1004 is received; its sibling 5006 is not.
			Assert.That(Receipt.Receipt.IsPackageReceived(1004, 5005), Is.True);
			Assert.That(Receipt.Receipt.IsPackageReceived(1004, 5006), Is.False);
			Assert.That(Clerk.LabelText(m_receipt, "lblCompletePackages"), Is.EqualTo("1"));
		}

		[Test]
		public void ShipmentNumberScanReceivesEveryPackage()
		{
			// A shipment number receives all of its packages: SHP1001 has two, and neither counts
			// as a master.
			Clerk.ScanOnScanForm(m_receipt, "SHP1001");

			Assert.That(Receipt.Receipt.IsShipmentReceived(1001), Is.True);
			Assert.That(Clerk.LabelText(m_receipt, "lblCompletePackages"), Is.EqualTo("2"));
			Assert.That(Clerk.LabelText(m_receipt, "lblCompleteMasters"), Is.EqualTo("0"));
		}

		[Test]
		public void ShipmentNumberAfterOneOfItsPackagesHoldsEachPackageOnce()
		{
			Clerk.ScanOnScanForm(m_receipt, "PKG5005");
			// PKG5005 is one of SHP1004's two packages, so the shipment scan adds only the other
			// and the count is 2, not 3.
			Clerk.ScanOnScanForm(m_receipt, "SHP1004");

			Assert.That(Clerk.LabelText(m_receipt, "lblCompletePackages"), Is.EqualTo("2"));
		}

		[Test]
		public void MasterScanReceivesItsPackagesAndShowsTheDestination()
		{
			// The master scan's result names the destination, and both of MB100's packages become
			// received.
			string result = Clerk.ScanOnScanForm(m_receipt, "MB100");

			Assert.That(result, Does.Contain("DAL - Dallas Terminal"));
			Assert.That(Receipt.Receipt.IsMasterReceived("MB100"), Is.True);
			Assert.That(Receipt.Receipt.IsPackageReceived(1001, 5001) && Receipt.Receipt.IsPackageReceived(1001, 5002), Is.True);
			Assert.That(Clerk.LabelText(m_receipt, "lblCompleteMasters"), Is.EqualTo("1"));
			Assert.That(Clerk.LabelText(m_receipt, "lblCompletePackages"), Is.EqualTo("2"));
		}

		[TestCase("PKG5005")]
		[TestCase("SHP1004")]
		[TestCase("MB100")]
		public void AlreadyScannedIsSaidAndAddsNothing(string label)
		{
			Clerk.ScanOnScanForm(m_receipt, label);
			string before = Clerk.LabelText(m_receipt, "lblCompletePackages");

			// A repeat scan of the same label, of any kind, is refused, and the package count
			// stays the same.
			Assert.That(Clerk.ScanOnScanForm(m_receipt, label), Does.Contain("already scanned"));
			Assert.That(Clerk.LabelText(m_receipt, "lblCompletePackages"), Is.EqualTo(before));
		}

		[TestCase("PKG9901", false)]
		[TestCase("MB9901", true)]
		public void UnknownLabelIsRefusedAndLogged(string label, bool isMaster)
		{
			Assert.That(Clerk.ScanOnScanForm(m_receipt, label), Does.Contain("not found"));
			Assert.That(Clerk.LabelText(m_receipt, "lblCompletePackages"), Is.EqualTo("0"));

			// The alerts kept for the label: the scan's one and this one.
			string[] alerts = Controller.InsertLabelAlertWithReturn(label, isMaster, 1, DateTime.Now.AddDays(-3), DateTime.Now.AddDays(3));
			Assert.That(alerts.Length, Is.GreaterThan(1));
			Assert.That(alerts[0], Does.Contain(isMaster ? "master" : "package"));
		}

		[Test]
		public void EmptyScanIsRefused()
		{
			// The third argument is the caption of the box the empty scan raises.
			Clerk.ScanOnScanForm(m_receipt, "", "No Label");

			Assert.That(Clerk.Captions, Does.Contain("No Label"));
			Assert.That(Clerk.LabelText(m_receipt, "lblCompletePackages"), Is.EqualTo("0"));
		}

		[Test]
		public void OnDemandTreeShrinksAfterAScan()
		{
			// Switches to on-demand scanning, so btnScan opens the tree-based screen with one row
			// per package under the first root.
			Clerk.Click(m_receipt, "miOnDemandScan");
			int before = -1, after = -1;
			string[] sids = null;
			Clerk.On<Receipt.OnDemandScanning>(f =>
			{
				TreeView tree = Clerk.Field<TreeView>(f, "tvShipments");
				before = tree.Nodes[0].Nodes.Count;
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtScan"), "SHP1004");
				after = tree.Nodes[0].Nodes.Count;
				sids = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
				Clerk.Click(f, "btnOK");
			});
			Clerk.Run(() => Clerk.Click(m_receipt, "btnScan"));

			// One row per package: SHP1004 had two.
			Assert.That(before, Is.EqualTo(Receipt.Receipt.GetAllShipments().Count));
			// SHP1004's two packages leave the tree, so the row count drops by two.
			Assert.That(after, Is.EqualTo(before - 2));
			Assert.That(sids, Has.No.Member("SID: SHP1004"));
			Assert.That(sids, Has.Member("SID: SHP1001"));
		}
	}
}
