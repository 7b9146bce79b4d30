/*
 * Shows a fixed-size modal message with a title and an OK button. The caller's isOk flag decides
 * whether the check-mark picture is shown and loaded. The OK button carries DialogResult.OK and
 * also closes the form itself.
 */
using System;
using System.Windows.Forms;

namespace BriviZo
{
    /// <summary>
    /// A small message dialog with an OK button. A message that reports success also shows the
    /// check mark image.
    /// </summary>
    public class frmSimpleMsg : Form
    {
        private PictureBox picCheck;
        private Label lblMessage;
        private Button cmdOk;
        private System.ComponentModel.Container components = null;

        public frmSimpleMsg(bool isOk, string message, string title)
        {
            InitializeComponent();

            this.Text = title;
            lblMessage.Text = message;
            // When isOk is false the picture box stays hidden and no image is loaded into it.
            picCheck.Visible = isOk;
            if (isOk)
                picCheck.Image = Properties.Resources.check_bg_trans_32sq;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.picCheck = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // picCheck
            // 
            this.picCheck.Location = new System.Drawing.Point(12, 12);
            this.picCheck.Name = "picCheck";
            this.picCheck.Size = new System.Drawing.Size(32, 32);
            this.picCheck.TabIndex = 0;
            this.picCheck.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(52, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(260, 48);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmdOk
            // 
            this.cmdOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdOk.Location = new System.Drawing.Point(226, 70);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(86, 27);
            this.cmdOk.TabIndex = 2;
            this.cmdOk.Text = "OK";
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // frmSimpleMsg
            // 
            this.AcceptButton = this.cmdOk;
            this.ClientSize = new System.Drawing.Size(324, 109);
            this.Controls.Add(this.picCheck);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.cmdOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSimpleMsg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.picCheck)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // DialogResult alone closes the form only when it is shown as a dialog; Close also
            // covers a form shown with Show.
            Close();
        }
    }
}
