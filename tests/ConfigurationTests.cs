/*
 * Tests for ConfigurationManager's settings, loaded from and saved to Session.SettingsFile. Each
 * test sets static ConfigurationManager values or rewrites that file, then checks what LoadConfig,
 * SaveConfig, ValidateConfig or the ConnectionType setter leave behind. The teardown calls
 * Session.RestoreSettings after every test, so no test depends on another's edits.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using NUnit.Framework;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// Loading, saving and checking the settings file (the values the screens save are tested
	/// through those screens).
	/// </summary>
	[TestFixture]
	public class ConfigurationTests
	{
		[TearDown]
		public void Restore()
		{
			Session.RestoreSettings();
		}

		[Test]
		public void LoadConfigReadsShippedSettings()
		{
			// These differ from the file's values (3 and MEM), so the checks below prove
			// LoadConfig replaced them rather than keeping what was already in memory.
			ConfigurationManager.DownloadDays = 9;
			ConfigurationManager.LocationAlias = "DAL";
			ConfigurationManager.LoadConfig();
			Assert.That(ConfigurationManager.BusinessUnitId, Is.EqualTo(1));
			Assert.That(ConfigurationManager.LocationAlias, Is.EqualTo("MEM"));
			Assert.That(ConfigurationManager.RemoteHostTimeout, Is.EqualTo(30));
			Assert.That(ConfigurationManager.DownloadDays, Is.EqualTo(3));
			Assert.That(ConfigurationManager.ScanWaveFile, Is.EqualTo("Scan.wav"));
			Assert.That(ConfigurationManager.ReceiptViewMode, Is.EqualTo(ConfigurationManager.RECEIPT_VIEW_MODE.SHIPMENT));
			Assert.That(ConfigurationManager.LogMissingLabels, Is.True);
			Assert.That(ConfigurationManager.ConnectionType, Is.EqualTo("Intranet"));
			Assert.That(ConfigurationManager.SelectedProxyConfiguration.ShipmentTrackingProxyURL, Is.EqualTo("XDockServer.xml"));
			Assert.That(ConfigurationManager.ValidateConfig(), Is.True);
		}

		[TestCase("LocationAlias")]
		[TestCase("RemoteHostTimeout")]
		[TestCase("DownloadDays")]
		public void LoadConfigRefusesMissingElement(string element)
		{
			string shipped = File.ReadAllText(Session.SettingsFile);
			// The lazy pattern removes each whole element, for example
			// "<DownloadDays>3</DownloadDays>" becomes "". Without RegexOptions.Singleline the
			// element must sit on one line to match.
			File.WriteAllText(Session.SettingsFile, Regex.Replace(shipped, "<" + element + ">.*?</" + element + ">", ""));
			ConfigurationManager.DownloadDays = 8;

			Assert.Throws<ApplicationException>(() => ConfigurationManager.LoadConfig());
			// The failed load must leave memory untouched: DownloadDays keeps the 8 set above, and
			// the alias stays MEM even when the alias element is the one removed.
			Assert.That(ConfigurationManager.DownloadDays, Is.EqualTo(8));
			Assert.That(ConfigurationManager.LocationAlias, Is.EqualTo("MEM"));
		}

		[Test]
		public void SaveConfigWritesNoBusinessUnitAsEmptyAndLoadConfigReadsItBack()
		{
			ConfigurationManager.BusinessUnitId = null;
			ConfigurationManager.SaveConfig();
			// Setting 1 in memory after saving null means that reading back null can only come
			// from the file.
			ConfigurationManager.BusinessUnitId = 1;
			ConfigurationManager.LoadConfig();
			Assert.That(ConfigurationManager.BusinessUnitId, Is.Null);

			bool valid = true;
			// ValidateConfig runs inside Clerk.Run with an answer queued for the "Invalid
			// Configuration" caption, because without a business unit it is expected to show that
			// message and return false.
			Clerk.Answer("Invalid Configuration");
			Clerk.Run(() => valid = ConfigurationManager.ValidateConfig());
			Assert.That(valid, Is.False);
		}

		[Test]
		public void ConnectionTypeSelectsItsEndpointSet()
		{
			string shipped = File.ReadAllText(Session.SettingsFile);
			string extranet = "<ProxyConfiguration Name=\"Extranet\"><CommonProxyURL>Extranet.xml</CommonProxyURL></ProxyConfiguration>";
			// The extra endpoint set goes just before the closing tag. The load still selects
			// Intranet because the file's ConnectionType names Intranet.
			File.WriteAllText(Session.SettingsFile, shipped.Replace("</ProxyConfigurations>", extranet + "</ProxyConfigurations>"));
			ConfigurationManager.LoadConfig();
			Assert.That(ConfigurationManager.SelectedProxyConfiguration.Name, Is.EqualTo("Intranet"));

			// Assigning ConnectionType switches SelectedProxyConfiguration at once, with no
			// reload.
			ConfigurationManager.ConnectionType = "Extranet";
			Assert.That(ConfigurationManager.SelectedProxyConfiguration.CommonProxyURL, Is.EqualTo("Extranet.xml"));

			// A name no endpoint set answers to keeps the selection.
			ConfigurationManager.ConnectionType = "Dialup";
			Assert.That(ConfigurationManager.SelectedProxyConfiguration.Name, Is.EqualTo("Extranet"));
		}
	}
}
