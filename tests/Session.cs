using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace Elsazo.CF.MatrixMobileXDock.Tests
{
	/// <summary>
	/// Starts as the program does: the shipped settings file, the proxies and a good login.
	/// </summary>
	[SetUpFixture]
	public class Session
	{
		public const string User = "clerk";
		public const string Password = "dock2026";

		/// <summary>The settings file beside the program, as shipped.</summary>
		public static string SettingsFile
		{
			get { return typeof(ConfigurationManager).Assembly.Location + ".config"; }
		}

		private static string m_shipped;

		[OneTimeSetUp]
		public void LogIn()
		{
			m_shipped = File.ReadAllText(SettingsFile);
			ConfigurationManager.LoadConfig();
			MatrixMobileXDock.CurrentUserName = User;
			MatrixMobileXDock.CurrentPassword = Password;
			Controller.LoadProxys();
			Assert.That(Controller.ValidateUser(User, Password), Is.True);
			Assert.That(Controller.GetConfig(), Is.Not.Null);
		}

		/// <summary>Puts the shipped settings file back and reloads it.</summary>
		public static void RestoreSettings()
		{
			File.WriteAllText(SettingsFile, m_shipped);
			ConfigurationManager.LoadConfig();
		}

		[OneTimeTearDown]
		public void Restore()
		{
			File.WriteAllText(SettingsFile, m_shipped);
		}
	}
}
