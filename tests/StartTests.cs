/*
 * Drives the main login form and the Setup dialog through Clerk helpers, then checks button
 * states, recorded message captions and ConfigurationManager values. Each Clerk.Answer is set just
 * before the click expected to raise a message with that caption. Clerk.On registers a handler for
 * a form the click will open.
 */
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// The main form's login and module buttons, and the setup page.
	/// </summary>
	[TestFixture]
	public class StartTests
	{
		/// <summary>
		/// Control names of the three module buttons that a successful login must enable.
		/// </summary>
		private static readonly string[] Modules = { "btnReceipt", "btnConsol", "btnPalletize" };

		/// <summary>
		/// Resets the credentials, the settings and the proxies after every test, so edits made by
		/// one test never reach the next.
		/// </summary>
		[TearDown]
		public void Restore()
		{
			MatrixMobileXDock.CurrentUserName = Session.User;
			MatrixMobileXDock.CurrentPassword = Session.Password;
			Session.RestoreSettings();
			Controller.LoadProxys();
		}

		/// <summary>
		/// Stops at the first disabled button, so true means all three are enabled.
		/// </summary>
		private static bool ModulesEnabled(MatrixMobileXDock form)
		{
			foreach (string name in Modules)
			{
				if (!Clerk.Field<Button>(form, name).Enabled)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Fills both fields before the click, because btnLogin reads them when pressed.
		/// </summary>
		private static void LogIn(MatrixMobileXDock form, string user, string password)
		{
			Clerk.Field<TextBox>(form, "txtUserName").Text = user;
			Clerk.Field<TextBox>(form, "txtPassword").Text = password;
			Clerk.Run(() => Clerk.Click(form, "btnLogin"));
		}

		[Test]
		public void LoginLoadsServerSettingsAndOpensModules()
		{
			// Seeded with values unlike the expected ones, so the later asserts show that login
			// replaced them, e.g. "XX" becomes "MB".
			ConfigurationManager.MasterPreamble = "XX";
			ConfigurationManager.MixedMasterConsol = ConfigurationManager.MIXED_MASTER_CONSOL.DENY;
			using (MatrixMobileXDock form = new MatrixMobileXDock())
			{
				form.Show();
				LogIn(form, Session.User, Session.Password);
				Assert.That(Clerk.Captions, Is.Empty);
				Assert.That(ModulesEnabled(form), Is.True);
				Assert.That(ConfigurationManager.MasterPreamble, Is.EqualTo("MB"));
				Assert.That(ConfigurationManager.MixedMasterConsol, Is.EqualTo(ConfigurationManager.MIXED_MASTER_CONSOL.WARN));

				// A module opens only on a valid configuration.
				Clerk.On<Palletize.Palletize>(palletize => palletize.Close());
				Clerk.Run(() => Clerk.Click(form, "btnPalletize"));
				Assert.That(Clerk.Captions, Is.Empty);

				// An empty alias makes the configuration invalid, so the same click now shows
				// "Invalid Configuration".
				ConfigurationManager.LocationAlias = "";
				Clerk.Answer("Invalid Configuration");
				Clerk.Run(() => Clerk.Click(form, "btnPalletize"));
				Assert.That(Clerk.Captions, Is.EqualTo(new[] { "Invalid Configuration" }));
			}
		}

		[Test]
		public void LoginRefusesEmptyNameAndWrongPassword()
		{
			using (MatrixMobileXDock form = new MatrixMobileXDock())
			{
				form.Show();
				Clerk.Answer("Login");
				LogIn(form, "", Session.Password);

				Clerk.Answer("Invalid Login");
				LogIn(form, Session.User, "wrong");
				Assert.That(ModulesEnabled(form), Is.False);
			}
		}

		[Test]
		public void SetupSavesSettings()
		{
			string locationName = null;
			using (MatrixMobileXDock form = new MatrixMobileXDock())
			{
				form.Show();
				Clerk.On<Setup>(setup =>
				{
					locationName = Clerk.LabelText(setup, "lblLocationName");
					Clerk.Field<TextBox>(setup, "txtLocationAlias").Text = "DAL";
					Clerk.Field<NumericUpDown>(setup, "nudDownloadDays").Value = 5;
					Clerk.Click(setup, "btnSave");
				});
				Clerk.Run(() => Clerk.Click(form, "miSetup"));
			}
			Assert.That(locationName, Is.EqualTo("Memphis Crossdock"));

			// Overwrites the in-memory values so that DAL and 5 after LoadConfig can only come
			// from the saved file.
			ConfigurationManager.LocationAlias = "MEM";
			ConfigurationManager.DownloadDays = 3;
			ConfigurationManager.LoadConfig();
			Assert.That(ConfigurationManager.LocationAlias, Is.EqualTo("DAL"));
			Assert.That(ConfigurationManager.DownloadDays, Is.EqualTo(5));
			Assert.That(ConfigurationManager.ConnectionType, Is.EqualTo("Intranet"));
		}

		[Test]
		public void SetupRefusesUnknownLocationAndBadBusinessUnit()
		{
			// Kept so that after both refused saves the file can be shown unchanged and the alias
			// still "MEM".
			string shipped = File.ReadAllText(Session.SettingsFile);
			using (Setup setup = new Setup())
			{
				setup.Show();
				Clerk.Field<TextBox>(setup, "txtLocationAlias").Text = "XXX";
				Clerk.Answer("Invalid Location");
				Clerk.Run(() => Clerk.Click(setup, "btnSave"));

				Clerk.Field<TextBox>(setup, "txtLocationAlias").Text = "DAL";
				Clerk.Field<TextBox>(setup, "txtBusinessUnit").Text = "one";
				Clerk.Answer("Invalid Business Unit");
				Clerk.Run(() => Clerk.Click(setup, "btnSave"));
			}
			Assert.That(File.ReadAllText(Session.SettingsFile), Is.EqualTo(shipped));
			Assert.That(ConfigurationManager.LocationAlias, Is.EqualTo("MEM"));
		}
	}
}
