/*
 * Fills a list once on load with the receipt upload documents returned by
 * Controller.GetReceiptUploadDocuments. Each document becomes one row with id, created time,
 * author, shipment count and status. There is no refresh, and OK only closes the dialog.
 */
using System;
using System.Windows.Forms;
using Elsazo.MatrixMobile.CF.DomainObjects;

namespace Elsazo.CF.MatrixMobileXDock.Receipt
{
    /// <summary>
    /// The receipt upload documents that the server holds for this location, one line each.
    /// </summary>
    public class UploadStatus : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvDocuments;
        private System.Windows.Forms.ColumnHeader chId;
        private System.Windows.Forms.ColumnHeader chTime;
        private System.Windows.Forms.ColumnHeader chAuthor;
        private System.Windows.Forms.ColumnHeader chShipments;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.MainMenu mainMenu1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.lvDocuments = new System.Windows.Forms.ListView();
            this.chId = new System.Windows.Forms.ColumnHeader();
            this.chTime = new System.Windows.Forms.ColumnHeader();
            this.chAuthor = new System.Windows.Forms.ColumnHeader();
            this.chShipments = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(233, 20);
            this.label1.Text = "Receipt Uploads:";
            // 
            // lvDocuments
            // 
            this.lvDocuments.Columns.Add(this.chId);
            this.lvDocuments.Columns.Add(this.chTime);
            this.lvDocuments.Columns.Add(this.chAuthor);
            this.lvDocuments.Columns.Add(this.chShipments);
            this.lvDocuments.Columns.Add(this.chStatus);
            this.lvDocuments.FullRowSelect = true;
            this.lvDocuments.Location = new System.Drawing.Point(3, 30);
            this.lvDocuments.Name = "lvDocuments";
            this.lvDocuments.Size = new System.Drawing.Size(233, 193);
            this.lvDocuments.TabIndex = 1;
            this.lvDocuments.View = System.Windows.Forms.View.Details;
            // 
            // chId
            // 
            this.chId.Text = "Id";
            this.chId.Width = 24;
            // 
            // chTime
            // 
            this.chTime.Text = "Time";
            this.chTime.Width = 76;
            // 
            // chAuthor
            // 
            this.chAuthor.Text = "Author";
            this.chAuthor.Width = 42;
            // 
            // chShipments
            // 
            this.chShipments.Text = "Ships";
            this.chShipments.Width = 34;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 52;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(136, 229);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 36);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // UploadStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lvDocuments);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "UploadStatus";
            this.Text = "Upload Status";
            this.Load += new System.EventHandler(this.UploadStatus_Load);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;

        public UploadStatus()
        {
            InitializeComponent();
        }

        private void UploadStatus_Load(object sender, EventArgs e)
        {
            // Controller has already shown the error when the queue could not be read.
            EAIDocumentDoc documents = Controller.GetReceiptUploadDocuments();
            // A null result leaves the list empty instead of closing the form.
            if (documents == null)
            {
                return;
            }

            foreach (EAIDocument document in documents.EAIDocument)
            {
                // The sub-items must follow the column order chId, chTime, chAuthor, chShipments,
                // chStatus. The time shows month/day and 24-hour time, with no year or seconds.
                lvDocuments.Items.Add(new ListViewItem(new string[] {
                    document.EAI_DOCUMENT_ID.ToString(),
                    document.CREATED_DATETIME.ToString("MM/dd HH:mm"),
                    document.AUTHOR,
                    document.SHIPMENT_COUNT.ToString(),
                    document.STATUS }));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form that was shown with ShowDialog and returns OK to
            // the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
