using System;
using System.Windows.Forms;

namespace Elsazo.CF.MatrixMobileXDock.Consol {
	/// <summary>
	/// Asks for the conveyance and the consolidation date and time before an upload. OK stores
	/// them in Consol.ConveyanceId and Consol.ConsolDateTime.
	/// </summary>
	public class Details : System.Windows.Forms.Form {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtConveyanceId;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dtpDate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.DateTimePicker dtpTime;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.MainMenu mainMenu1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Details() {
			InitializeComponent();

			// ConveyanceId is null after a Consol form has closed, which the box shows as empty.
			this.txtConveyanceId.Text = Consol.ConveyanceId;
			this.dtpDate.Value = DateTime.Now;
			this.dtpTime.Value = DateTime.Now;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.label1 = new System.Windows.Forms.Label();
			this.txtConveyanceId = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.dtpTime = new System.Windows.Forms.DateTimePicker();
			this.btnOK = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(8, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(224, 20);
			this.label1.Text = "Conveyance Id Number:";
			// 
			// txtConveyanceId
			// 
			this.txtConveyanceId.Location = new System.Drawing.Point(8, 32);
			this.txtConveyanceId.Name = "txtConveyanceId";
			this.txtConveyanceId.Size = new System.Drawing.Size(224, 21);
			this.txtConveyanceId.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(8, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(224, 20);
			this.label2.Text = "Consolidation Date:";
			// 
			// dtpDate
			// 
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(8, 88);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(224, 22);
			this.dtpDate.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label3.Location = new System.Drawing.Point(8, 122);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(224, 20);
			this.label3.Text = "Consolidation Time:";
			// 
			// dtpTime
			// 
			this.dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtpTime.Location = new System.Drawing.Point(8, 144);
			this.dtpTime.Name = "dtpTime";
			this.dtpTime.ShowUpDown = true;
			this.dtpTime.Size = new System.Drawing.Size(224, 22);
			this.dtpTime.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(132, 228);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 36);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// Details
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.dtpTime);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtConveyanceId);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Details";
			this.Text = "Consol Details";
			this.ResumeLayout(false);
		}
		#endregion

		private void btnOK_Click(object sender, EventArgs e) {
			if (this.txtConveyanceId.Text.Trim().Length == 0) {
				MessageBox.Show("Please enter the conveyance id number.", "Conveyance Id", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			Consol.ConveyanceId = this.txtConveyanceId.Text.Trim();
			// The date comes from the one picker and the time of day from the other.
			Consol.ConsolDateTime = this.dtpDate.Value.Date + this.dtpTime.Value.TimeOfDay;
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
