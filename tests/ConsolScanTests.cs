/*
 * Tests for Consol's scanning against the downloaded shipments. The setup opens a fresh Consol
 * form and downloads before each test. Labels are then fed through Clerk's scan helpers, and
 * results are read from Consol's static queries and the form's count labels. Because those queries
 * are static, the teardown closes the form, answering its Exit prompt, and resets the mixed-master
 * policy and the settings so that no scan or policy carries into the next test.
 */
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// Consol's scan screens, opened from the Consol form after a download, and the checks Consol
	/// makes before it takes a scan.
	/// </summary>
	[TestFixture]
	public class ConsolScanTests
	{
		private Consol.Consol m_consol;

		[SetUp]
		public void Open()
		{
			m_consol = new Consol.Consol();
			m_consol.Show();
			Clerk.GetShipments(m_consol);
		}

		[TearDown]
		public void Close()
		{
			// With shipments downloaded, closing asks for confirmation, so the Yes answer must be
			// queued before Close runs.
			Clerk.Answer("Exit", DialogResult.Yes);
			Clerk.Run(() => m_consol.Close());
			m_consol.Dispose();
			// MixedMasterFollowsThePolicy changes this policy, so it is put back to WARN here.
			ConfigurationManager.MixedMasterConsol = ConfigurationManager.MIXED_MASTER_CONSOL.WARN;
			Session.RestoreSettings();
		}

		[Test]
		public void ClassicScanConsolsPackagesAndShipments()
		{
			Clerk.ScanOnScanForm(m_consol, "PKG7014");
			Clerk.ScanOnScanForm(m_consol, "SHP1201");

			// Scanning PKG7014 consoles only that package of 1208, while SHP1201 consoles every
			// package of 1201. The total of 4 therefore means three come from 1201.
			Assert.That(Consol.Consol.IsPackageConsoled(1208, 7014), Is.True);
			Assert.That(Consol.Consol.IsShipmentConsoled(1201), Is.True);
			Assert.That(Consol.Consol.GetScannedPackageCount(), Is.EqualTo(4));
			Assert.That(Clerk.LabelText(m_consol, "lblCompletePackages"), Is.EqualTo("4"));
		}

		[Test]
		public void ShipmentNumberAfterOneOfItsPackagesHoldsEachPackageOnce()
		{
			Clerk.ScanOnScanForm(m_consol, "PKG6006");
			Clerk.ScanOnScanForm(m_consol, "SHP1104");

			// PKG6006 belongs to SHP1104. The shipment scan must not count it again, giving 2, not
			// 3.
			Assert.That(Clerk.LabelText(m_consol, "lblCompletePackages"), Is.EqualTo("2"));
		}

		[Test]
		public void OnDemandTreeShrinksAfterAScan()
		{
			// Choosing on-demand scanning makes btnScan open OnDemandScanning. The handler
			// registered below drives that form while Clerk.Run waits on the click.
			Clerk.Click(m_consol, "miOnDemandScan");
			int before = -1, after = -1;
			string[] sids = null;
			Clerk.On<Consol.OnDemandScanning>(f =>
			{
				TreeView tree = Clerk.Field<TreeView>(f, "tvShipments");
				// The root's children are compared with GetAllShipments().Count. Scanning PKG7014
				// must remove exactly the SHP1208 node.
				before = tree.Nodes[0].Nodes.Count;
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtScan"), "PKG7014");
				after = tree.Nodes[0].Nodes.Count;
				sids = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
				Clerk.Click(f, "btnOK");
			});
			Clerk.Run(() => Clerk.Click(m_consol, "btnScan"));

			Assert.That(before, Is.EqualTo(Consol.Consol.GetAllShipments().Count));
			Assert.That(after, Is.EqualTo(before - 1));
			Assert.That(sids, Has.No.Member("SID: SHP1208"));
			Assert.That(Clerk.LabelText(m_consol, "lblCompletePackages"), Is.EqualTo("1"));
		}

		/// <summary>
		/// MB201 holds packages for ATL and DEN, both received here.
		/// </summary>
		[TestCase(ConfigurationManager.MIXED_MASTER_CONSOL.DENY, DialogResult.OK, false)]
		[TestCase(ConfigurationManager.MIXED_MASTER_CONSOL.WARN, DialogResult.No, false)]
		[TestCase(ConfigurationManager.MIXED_MASTER_CONSOL.WARN, DialogResult.Yes, true)]
		[TestCase(ConfigurationManager.MIXED_MASTER_CONSOL.ALLOW, DialogResult.None, true)]
		public void MixedMasterFollowsThePolicy(ConfigurationManager.MIXED_MASTER_CONSOL policy, DialogResult answer, bool taken)
		{
			ConfigurationManager.MixedMasterConsol = policy;

			// Under ALLOW no prompt is expected, so no caption is passed. DENY is answered OK, and
			// WARN is answered No or Yes.
			string result = Clerk.ScanOnScanForm(m_consol, "MB201", answer == DialogResult.None ? null : "Mixed Master", answer);

			Assert.That(Clerk.Captions.Contains("Mixed Master"), Is.EqualTo(answer != DialogResult.None));
			Assert.That(Consol.Consol.IsMasterConsoled("MB201"), Is.EqualTo(taken));
			// PKG6003 on 1102 and PKG6005 on 1103 are MB201's packages. Both must be taken, or
			// neither.
			Assert.That(Consol.Consol.IsPackageConsoled(1102, 6003) && Consol.Consol.IsPackageConsoled(1103, 6005), Is.EqualTo(taken));
			Assert.That(Clerk.LabelText(m_consol, "lblCompleteMasters"), Is.EqualTo(taken ? "1" : "0"));
			Assert.That(result, taken ? Does.Contain("Dest: ATL - Atlanta Terminal") : Does.Contain("not scanned"));
		}

		/// <summary>
		/// Shipment 1010 (PKG5010 on master MB110) is still expected here.
		/// </summary>
		[TestCase("PKG5010", DialogResult.No)]
		[TestCase("MB110", DialogResult.No)]
		[TestCase("MB110", DialogResult.Yes)]
		public void NotReceivedIsAskedBeforeItIsTaken(string label, DialogResult answer)
		{
			// Scanning either the package or its master must reach the same "Not Received" prompt.
			// Only Yes consoles 1010's package.
			Clerk.ScanOnScanForm(m_consol, label, "Not Received", answer);

			Assert.That(Consol.Consol.IsPackageConsoled(1010, 5010), Is.EqualTo(answer == DialogResult.Yes));
			Assert.That(Clerk.LabelText(m_consol, "lblCompletePackages"), Is.EqualTo(answer == DialogResult.Yes ? "1" : "0"));
		}
	}
}
