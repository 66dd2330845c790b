using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileXDock
{
	/// <summary>
	/// Helpers shared by the screens and Controller.
	/// </summary>
	public class Utilities
	{
		public static void ShowError(Exception e)
		{
			MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}

		public static string GetDeviceId()
		{
			return Environment.MachineName;
		}

		/// <summary>
		/// Closes the open message box with this caption, if there is one.
		/// </summary>
		public static void CloseMessageBox(string caption)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.Text == caption)
				{
					form.Close();
					return;
				}
			}
		}

		/// <summary>
		/// A master node is green when every package node under it is green, black otherwise.
		/// </summary>
		public static void HighLightTreeNodeValidated(TreeNode master)
		{
			master.ForeColor = System.Drawing.Color.Green;
			foreach (TreeNode package in master.Nodes)
			{
				if (package.ForeColor != System.Drawing.Color.Green)
				{
					master.ForeColor = System.Drawing.Color.Black;
					break;
				}
			}
		}

		/// <summary>
		/// Plays a wave file named by the settings, relative to the program's folder.
		/// </summary>
		public static void PlayWave(string waveFile)
		{
			using (SoundPlayer player = new SoundPlayer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, waveFile)))
			{
				player.Play();
			}
		}
	}
}
