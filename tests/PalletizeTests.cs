/*
 * Drives the Palletize screen and its Build, Break, Modify and Combine dialogs the way a user
 * would, scanning into their text boxes and clicking buttons. SetUp opens the screen and downloads
 * shipments. TearDown closes it and restores the two ConfigurationManager settings that tests
 * change. Each dialog's turns, answers and clicks are queued in the order the dialog will need
 * them, and then Clerk.Run clicks the screen button that opens it. AssertMaster and AssertNoMaster
 * check each result both in the screen's own document and in a fresh server download, so the two
 * must agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elsazo.CF.MatrixMobileXDock.Palletize;
using Elsazo.MatrixMobile.CF.DomainObjects;
using NUnit.Framework;
using PalletizeForm = Elsazo.CF.MatrixMobileXDock.Palletize.Palletize;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// The Palletize screen as the program opens it, after Get Shipments. Pallet changes use
	/// shipments 1201-1208 (packages PKG7001-PKG7014) only.
	/// </summary>
	public class PalletizeTests
	{
		private PalletizeForm m_palletize;
		/// <summary>
		/// Saved at SetUp so TearDown can put back the mixed-consol rule and the master preamble
		/// that some tests overwrite.
		/// </summary>
		private ConfigurationManager.MIXED_MASTER_CONSOL m_mixedMasterConsol;
		private string m_masterPreamble;

		[SetUp]
		public void OpenPalletize()
		{
			m_mixedMasterConsol = ConfigurationManager.MixedMasterConsol;
			m_masterPreamble = ConfigurationManager.MasterPreamble;
			m_palletize = new PalletizeForm();
			m_palletize.Show();
			// The count labels and the PalletizeForm lookups used below read the shipments this
			// download fetches.
			Clerk.GetShipments(m_palletize);
		}

		[TearDown]
		public void ClosePalletize()
		{
			// Closing drops the cached download, so the next screen downloads afresh.
			m_palletize.Close();
			m_palletize.Dispose();
			ConfigurationManager.MixedMasterConsol = m_mixedMasterConsol;
			ConfigurationManager.MasterPreamble = m_masterPreamble;
		}

		[Test]
		public void GetShipments_ShowsTheCountsOfTheDownload()
		{
			// Each label's expected count is recomputed from a fresh download. Masters are the
			// distinct non-null MASTER_LABELs. A master is mixed when its rows have more than one
			// ULTIMATE_DEST_ID; for example, MB201 with an ATL row and a DEN row adds one to both
			// counts.
			ShipmentLite[] rows = Download();
			List<string> masters = rows.Where(r => !r.MASTER_LABELIsNull).Select(r => r.MASTER_LABEL).Distinct().ToList();
			List<string> mixed = masters.Where(m => rows.Where(r => r.MASTER_LABEL == m).Select(r => r.ULTIMATE_DEST_ID).Distinct().Count() > 1).ToList();

			Assert.That(Clerk.LabelText(m_palletize, "lblTotalMasters"), Is.EqualTo(masters.Count.ToString()));
			Assert.That(Clerk.LabelText(m_palletize, "lblMixedMasters"), Is.EqualTo(mixed.Count.ToString()));
			Assert.That(Clerk.LabelText(m_palletize, "lblTotalShipments"), Is.EqualTo(rows.Select(r => r.EM_SHIPMENT_ID).Distinct().Count().ToString()));
			// There is one row per package, so rows.Length gives packages, while shipments are
			// counted by distinct EM_SHIPMENT_ID.
			Assert.That(Clerk.LabelText(m_palletize, "lblTotalPackages"), Is.EqualTo(rows.Length.ToString()));
			Assert.That(Clerk.LabelText(m_palletize, "lblLoosePackages"), Is.EqualTo(rows.Count(r => r.MASTER_LABELIsNull).ToString()));

			// The link lists the mixed masters (MB201 is ATL + DEN) in a message box.
			Assert.That(mixed, Does.Contain("MB201"));
			Clerk.Answer("Mixed Masters");
			// Control.OnClick is protected, so it is invoked by reflection on the lblMixedMasters
			// link to raise its click handler.
			Clerk.Run(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Clerk.Field<LinkLabel>(m_palletize, "lblMixedMasters"), new object[] { EventArgs.Empty }));
			Assert.That(Clerk.Captions, Is.EqualTo(new[] { "Mixed Masters" }));
			// Is.EqualTo also compares order, so the screen must list the mixed masters in the
			// first-appearance order that Distinct keeps.
			Assert.That(PalletizeForm.GetMixedMasters(), Is.EqualTo(mixed));
		}

		[Test]
		public void BuildPallet_PutsScannedPackagesOnANewMaster()
		{
			// Read before building, so the loose count can be checked to drop by exactly the two
			// packages moved onto MB900.
			int loose = int.Parse(Clerk.LabelText(m_palletize, "lblLoosePackages"));
			Clerk.On<BuildPallet>(f =>
			{
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtMaster"), "MB900");
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtPackage"), "PKG7001");
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtPackage"), "PKG7002");
				Clerk.Click(f, "btnOK");
			});
			Clerk.Run(() => Clerk.Click(m_palletize, "btnPalletize"));
			AssertMaster("MB900", "PKG7001", "PKG7002");
			Assert.That(Clerk.LabelText(m_palletize, "lblLoosePackages"), Is.EqualTo((loose - 2).ToString()));
		}

		[Test]
		public void BreakPallet_TakesEveryPackageOffTheMaster()
		{
			// Yes at Confirm Break takes both packages off, leaving them loose (null master), and
			// MB300 disappears from both the screen and the server.
			Clerk.ScanOnNextTurn<BreakPallet>("txtMaster", "MB300");
			Clerk.Answer("Confirm Break", DialogResult.Yes);
			Clerk.Run(() => Clerk.Click(m_palletize, "btnDepalletize"));
			AssertMaster(null, "PKG7005", "PKG7006");
			AssertNoMaster("MB300");
		}

		[Test]
		public void ModifyPallet_TogglesEachScannedPackage()
		{
			string[] shown = null;
			// Modify toggles each package it is given. A loose package is added, a package on
			// another master is moved here, and a package already on this master is taken off. The
			// list read before OK is MB301's new contents.
			Clerk.On<ModifyPallet>(f =>
			{
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtMaster"), "MB301");
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtPackage"), "PKG7014"); // loose: added
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtPackage"), "PKG7012"); // on MB304: moved
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtPackage"), "PKG7007"); // on MB301: removed
				shown = Clerk.Field<ListBox>(f, "lstPackages").Items.Cast<string>().ToArray();
				Clerk.Click(f, "btnOK");
			});
			Clerk.Run(() => Clerk.Click(m_palletize, "btnModifyPallet"));
			Assert.That(shown, Is.EquivalentTo(new[] { "PKG7008", "PKG7012", "PKG7014" }));
			AssertMaster("MB301", "PKG7008", "PKG7012", "PKG7014");
			AssertMaster("MB304", "PKG7013");
			AssertMaster(null, "PKG7007");
		}

		[Test]
		public void CombinePallet_MovesTheSourcePackagesOntoTheTarget()
		{
			// No OK click is queued: after the source and target scans alone, MB302's packages end
			// up on MB303 and MB302 has none.
			Clerk.On<CombinePallet>(f =>
			{
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtSource"), "MB302");
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtTarget"), "MB303");
			});
			Clerk.Run(() => Clerk.Click(m_palletize, "btnCombinePallet"));
			AssertMaster("MB303", "PKG7009", "PKG7010", "PKG7011");
			AssertNoMaster("MB302");
		}

		[Test]
		public void BuildPallet_RefusesEmptyWrongAndRepeatedScans()
		{
			string[] listed = null;
			ConfigurationManager.MasterPreamble = "MB";
			// Each scan is paired with the box it raises. With preamble MB, an empty master gives
			// No Label, PKG7001 gives Invalid Master, and MB905 is accepted. Next, OK with no
			// packages gives No Packages, an empty package gives No Label, PKG9999 gives Not
			// Found, and the second PKG7001 gives Already Scanned.
			Clerk.ScanOnNextTurn<BuildPallet>("txtMaster", "");
			Clerk.Answer("No Label");
			Clerk.ScanOnNextTurn<BuildPallet>("txtMaster", "PKG7001");
			Clerk.Answer("Invalid Master");
			Clerk.ScanOnNextTurn<BuildPallet>("txtMaster", "MB905");
			Clerk.ClickOnNextTurn<BuildPallet>("btnOK");
			Clerk.Answer("No Packages");
			Clerk.ScanOnNextTurn<BuildPallet>("txtPackage", "");
			Clerk.Answer("No Label");
			Clerk.ScanOnNextTurn<BuildPallet>("txtPackage", "PKG9999");
			Clerk.Answer("Not Found");
			Clerk.ScanOnNextTurn<BuildPallet>("txtPackage", "PKG7001");
			Clerk.ScanOnNextTurn<BuildPallet>("txtPackage", "PKG7001");
			Clerk.Answer("Already Scanned");
			Clerk.On<BuildPallet>(f =>
			{
				listed = Clerk.Field<ListBox>(f, "lstPackages").Items.Cast<string>().ToArray();
				// Closing instead of clicking OK discards the pallet, so MB905 never reaches the
				// server.
				f.Close();
			});
			Clerk.Run(() => Clerk.Click(m_palletize, "btnPalletize"));
			Assert.That(listed, Is.EqualTo(new[] { "PKG7001" }));
			AssertNoMaster("MB905");

			// With no preamble set any label is taken as the master.
			ConfigurationManager.MasterPreamble = "";
			bool taken = false;
			Clerk.On<BuildPallet>(f =>
			{
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtMaster"), "PAL1");
				// An enabled package box shows the master was accepted, and no caption was raised
				// at all.
				taken = Clerk.Field<TextBox>(f, "txtPackage").Enabled;
				f.Close();
			});
			Clerk.Run(() => Clerk.Click(m_palletize, "btnPalletize"));
			Assert.That(taken, Is.True);
			Assert.That(Clerk.Captions, Is.Empty);
		}

		[Test]
		public void MixedPackages_FollowMixedMasterConsol()
		{
			// DAL + ATL under DENY: refused, nothing sent.
			ConfigurationManager.MixedMasterConsol = ConfigurationManager.MIXED_MASTER_CONSOL.DENY;
			// Under DENY the box leaves the dialog open, so a later turn closes it.
			BuildMixed("MB901", () => { Clerk.Answer("Mixed Pallet"); Clerk.On<BuildPallet>(f => f.Close()); });
			AssertNoMaster("MB901");

			// WARN asks: No keeps the screen open and sends nothing, Yes builds the pallet.
			ConfigurationManager.MixedMasterConsol = ConfigurationManager.MIXED_MASTER_CONSOL.WARN;
			// No leaves the dialog open and the queued close ends it, so MB902 is still free for
			// the Yes run.
			BuildMixed("MB902", () => { Clerk.Answer("Mixed Pallet", DialogResult.No); Clerk.On<BuildPallet>(f => f.Close()); });
			AssertNoMaster("MB902");
			BuildMixed("MB902", () => Clerk.Answer("Mixed Pallet", DialogResult.Yes));
			AssertMaster("MB902", "PKG7003", "PKG7004");

			// ALLOW builds without asking.
			ConfigurationManager.MixedMasterConsol = ConfigurationManager.MIXED_MASTER_CONSOL.ALLOW;
			// No box is expected here, which the empty Captions check confirms.
			BuildMixed("MB903", () => { });
			Assert.That(Clerk.Captions, Is.Empty);
			AssertMaster("MB903", "PKG7003", "PKG7004");

			// Combining applies the rule to both pallets' packages.
			ConfigurationManager.MixedMasterConsol = ConfigurationManager.MIXED_MASTER_CONSOL.DENY;
			// MB303 holds only PKG7011 and MB903 holds the DAL and ATL packages, so DENY refuses
			// the combined pallet and MB303 keeps PKG7011.
			Clerk.On<CombinePallet>(f => Clerk.Scan(Clerk.Field<TextBox>(f, "txtSource"), "MB303"));
			Clerk.ScanOnNextTurn<CombinePallet>("txtTarget", "MB903");
			Clerk.Answer("Mixed Pallet");
			Clerk.On<CombinePallet>(f => f.Close());
			Clerk.Run(() => Clerk.Click(m_palletize, "btnCombinePallet"));
			AssertMaster("MB303", "PKG7011");
		}

		[Test]
		public void BreakPallet_RefusesAMasterWithoutPackagesAndKeepsItOnNo()
		{
			// MB999 has no packages; MB304 does, but No at Confirm Break keeps PKG7013 on it.
			Clerk.ScanOnNextTurn<BreakPallet>("txtMaster", "MB999");
			Clerk.Answer("No Packages");
			Clerk.ScanOnNextTurn<BreakPallet>("txtMaster", "MB304");
			Clerk.Answer("Confirm Break", DialogResult.No);
			Clerk.On<BreakPallet>(f => f.Close());
			Clerk.Run(() => Clerk.Click(m_palletize, "btnDepalletize"));
			AssertMaster("MB304", "PKG7013");
		}

		[Test]
		public void CombinePallet_RefusesAnEmptyOrTheSameMaster()
		{
			// The refusals come in order: an empty source, a target equal to the source, and an
			// empty target. Closing the dialog then leaves MB303 unchanged.
			Clerk.ScanOnNextTurn<CombinePallet>("txtSource", "MB999");
			Clerk.Answer("No Packages");
			Clerk.ScanOnNextTurn<CombinePallet>("txtSource", "MB303");
			Clerk.ScanOnNextTurn<CombinePallet>("txtTarget", "MB303");
			Clerk.Answer("Same Master");
			Clerk.ScanOnNextTurn<CombinePallet>("txtTarget", "MB999");
			Clerk.Answer("No Packages");
			Clerk.On<CombinePallet>(f => f.Close());
			Clerk.Run(() => Clerk.Click(m_palletize, "btnCombinePallet"));
			AssertMaster("MB303", "PKG7011");
		}

		/// <summary>Builds a pallet of PKG7003 (DAL) and PKG7004 (ATL); then the given steps.</summary>
		private void BuildMixed(string master, Action then)
		{
			// Queues the master and the two package scans, then OK on a later turn, so any box
			// raised by OK is met by the answers that then queues.
			Clerk.On<BuildPallet>(f =>
			{
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtMaster"), master);
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtPackage"), "PKG7003");
				Clerk.Scan(Clerk.Field<TextBox>(f, "txtPackage"), "PKG7004");
			});
			Clerk.ClickOnNextTurn<BuildPallet>("btnOK");
			then();
			Clerk.Run(() => Clerk.Click(m_palletize, "btnPalletize"));
		}

		private static ShipmentLite[] Download()
		{
			// A fresh server list of shipments waiting to be consoled, from three days before now
			// to three days after, which the assertions compare against the screen.
			return Controller.GetShipmentsToBeConsoled(DateTime.Now.AddDays(-3), DateTime.Now.AddDays(3)).ShipmentLite;
		}

		/// <summary>The packages are on the master (null: loose) in the screen's document and in a fresh download.</summary>
		private static void AssertMaster(string master, params string[] packages)
		{
			ShipmentLite[] rows = Download();
			foreach (string package in packages)
			{
				Assert.That(PalletizeForm.GetPackagebyPackageLabel(package).MASTER_LABEL, Is.EqualTo(master), package);
				// Single fails if the package is missing from the download or appears twice.
				ShipmentLite row = rows.Single(r => r.PACKAGE_LABEL == package);
				// The server row reports no master through MASTER_LABELIsNull, so it is mapped to
				// null before comparing.
				Assert.That(row.MASTER_LABELIsNull ? null : row.MASTER_LABEL, Is.EqualTo(master), package);
			}
		}

		private static void AssertNoMaster(string master)
		{
			Assert.That(PalletizeForm.GetPackagesForMaster(master), Is.Empty);
			Assert.That(Download().Where(r => r.MASTER_LABEL == master), Is.Empty);
		}
	}
}
