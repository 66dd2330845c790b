/*
 * Edits the business unit, location alias, download days and connection type held in
 * ConfigurationManager. Load fills the controls and looks up the location name, and leaving the
 * alias box refreshes that name. Save checks in a fixed order: the business unit must parse as an
 * integer, and the business unit and connection type are stored before the proxies are rebuilt.
 * The location is then checked through those proxies. Only after all this are the alias and days
 * stored and SaveConfig called.
 */
using System;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileXDock
{
	/// <summary>
	/// The setup page: the only screen that changes the settings SaveConfig writes. It can be
	/// opened before login, so it rebuilds the proxies itself before checking the location.
	/// </summary>
	public class Setup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtBusinessUnit;
		private System.Windows.Forms.TextBox txtLocationAlias;
		private System.Windows.Forms.Label lblLocationName;
		private System.Windows.Forms.NumericUpDown nudDownloadDays;
		private System.Windows.Forms.ComboBox cboConnectionType;
		private System.Windows.Forms.Button btnSave;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Setup()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtBusinessUnit = new System.Windows.Forms.TextBox();
			this.txtLocationAlias = new System.Windows.Forms.TextBox();
			this.lblLocationName = new System.Windows.Forms.Label();
			this.nudDownloadDays = new System.Windows.Forms.NumericUpDown();
			this.cboConnectionType = new System.Windows.Forms.ComboBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(6, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(116, 20);
			this.label1.Text = "Business Unit:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(6, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(116, 20);
			this.label2.Text = "Location:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(6, 94);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(116, 20);
			this.label3.Text = "Download Days:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(6, 124);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(116, 20);
			this.label4.Text = "Connection:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtBusinessUnit
			// 
			this.txtBusinessUnit.Location = new System.Drawing.Point(122, 9);
			this.txtBusinessUnit.Name = "txtBusinessUnit";
			this.txtBusinessUnit.Size = new System.Drawing.Size(106, 21);
			this.txtBusinessUnit.TabIndex = 1;
			// 
			// txtLocationAlias
			// 
			this.txtLocationAlias.Location = new System.Drawing.Point(122, 39);
			this.txtLocationAlias.Name = "txtLocationAlias";
			this.txtLocationAlias.Size = new System.Drawing.Size(106, 21);
			this.txtLocationAlias.TabIndex = 2;
			this.txtLocationAlias.LostFocus += new System.EventHandler(this.txtLocationAlias_LostFocus);
			// 
			// lblLocationName
			// 
			this.lblLocationName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblLocationName.Location = new System.Drawing.Point(6, 66);
			this.lblLocationName.Name = "lblLocationName";
			this.lblLocationName.Size = new System.Drawing.Size(222, 18);
			this.lblLocationName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudDownloadDays
			// 
			this.nudDownloadDays.Location = new System.Drawing.Point(122, 93);
			this.nudDownloadDays.Maximum = new decimal(new int[] { 365, 0, 0, 0 });
			this.nudDownloadDays.Name = "nudDownloadDays";
			this.nudDownloadDays.Size = new System.Drawing.Size(106, 22);
			this.nudDownloadDays.TabIndex = 3;
			// 
			// cboConnectionType
			// 
			this.cboConnectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboConnectionType.Location = new System.Drawing.Point(122, 123);
			this.cboConnectionType.Name = "cboConnectionType";
			this.cboConnectionType.Size = new System.Drawing.Size(106, 22);
			this.cboConnectionType.TabIndex = 4;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(128, 228);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(100, 36);
			this.btnSave.TabIndex = 5;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// Setup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.cboConnectionType);
			this.Controls.Add(this.nudDownloadDays);
			this.Controls.Add(this.lblLocationName);
			this.Controls.Add(this.txtLocationAlias);
			this.Controls.Add(this.txtBusinessUnit);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.MinimizeBox = false;
			this.Name = "Setup";
			this.Text = "Setup";
			this.Load += new System.EventHandler(this.Setup_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void Setup_Load(object sender, EventArgs e)
		{
			this.txtBusinessUnit.Text = ConfigurationManager.BusinessUnitId.ToString();
			this.txtLocationAlias.Text = ConfigurationManager.LocationAlias;
			// The box allows 0 to 365, from the designer's Maximum and the default Minimum.
			this.nudDownloadDays.Value = ConfigurationManager.DownloadDays;

			// The combo holds only names, so the selection below and the value saved in
			// btnSave_Click are matched by name.
			foreach (ProxyConfiguration proxyConfig in ConfigurationManager.ProxyConfigurations)
			{
				this.cboConnectionType.Items.Add(proxyConfig.Name);
			}
			// The endpoint set in use, which is the one the connection type names when it names one.
			this.cboConnectionType.SelectedItem = ConfigurationManager.SelectedProxyConfiguration.Name;

			this.lblLocationName.Text = Controller.GetLocationName(this.txtLocationAlias.Text, false);
		}

		private void txtLocationAlias_LostFocus(object sender, EventArgs e)
		{
			// The name stays blank while the alias is unknown or the server can't be reached.
			this.lblLocationName.Text = Controller.GetLocationName(this.txtLocationAlias.Text, false);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			int buId;
			// Non-numeric text such as "12a" or an empty box stops here, before anything in
			// ConfigurationManager changes.
			if (!int.TryParse(this.txtBusinessUnit.Text, out buId))
			{
				MessageBox.Show("The business unit must be a number.", "Invalid Business Unit", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			// These two must be set before LoadProxys and IsValidLocation; set later, the location
			// would be checked against the previous settings.
			ConfigurationManager.BusinessUnitId = buId;
			ConfigurationManager.ConnectionType = (string)this.cboConnectionType.SelectedItem;
			// The location is checked against the chosen connection and business unit.
			Controller.LoadProxys();

			// On rejection the new business unit and connection type stay set in
			// ConfigurationManager, SaveConfig is not called, and the form stays open.
			if (!Controller.IsValidLocation(this.txtLocationAlias.Text))
			{
				MessageBox.Show("Location " + this.txtLocationAlias.Text + " is not valid for this business unit.", "Invalid Location", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}

			ConfigurationManager.LocationAlias = this.txtLocationAlias.Text;
			// The cast drops any fraction. The value lies within the box's 0 to 365 range.
			ConfigurationManager.DownloadDays = (int)this.nudDownloadDays.Value;
			// Runs only after all four values are set, so they are written together.
			ConfigurationManager.SaveConfig();

			// Closes a dialog shown modally, returning OK only after a successful save.
			this.DialogResult = DialogResult.OK;
		}
	}
}
