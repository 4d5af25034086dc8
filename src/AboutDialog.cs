/*
 * Shows the program's about box: the designer code builds and places the controls, then the
 * constructor fills the caption, splash image, label texts and button text from resources.
 */
using System.Windows.Forms;

namespace TFORMerNET_QuickPrint
{
	/// <summary>
	/// About dialog: the splash image, copyright and contact texts, and an OK button.
	/// </summary>
	public class AboutDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pbSplash;
		private System.Windows.Forms.Label lblCopyright;
		private System.Windows.Forms.Label lblContactInformation;
		private System.Windows.Forms.Label lblContactAddress;
		private System.Windows.Forms.Button btnOk;

		public AboutDialog()
		{
			InitializeComponent();

			Text = Properties.Resources.DlgCaptionAbout;
			pbSplash.Image = Properties.Resources.splash;
			lblCopyright.Text = Properties.Resources.lblCopyright;
			lblContactInformation.Text = Properties.Resources.lblContactInformation;
			lblContactAddress.Text = Properties.Resources.lblContactAddress;
			btnOk.Text = Properties.Resources.btnOkay;
		}

		/// <summary>
		/// btnOk is both AcceptButton and CancelButton, so Enter, Escape and a click all close the
		/// dialog with DialogResult.OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.pbSplash = new System.Windows.Forms.PictureBox();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.lblContactInformation = new System.Windows.Forms.Label();
			this.lblContactAddress = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pbSplash)).BeginInit();
			this.SuspendLayout();
			// 
			// pbSplash
			// 
			this.pbSplash.Location = new System.Drawing.Point(12, 12);
			this.pbSplash.Name = "pbSplash";
			this.pbSplash.Size = new System.Drawing.Size(300, 120);
			this.pbSplash.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pbSplash.TabStop = false;
			// 
			// lblCopyright
			// 
			this.lblCopyright.Location = new System.Drawing.Point(12, 140);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(300, 20);
			// 
			// lblContactInformation
			// 
			this.lblContactInformation.Location = new System.Drawing.Point(12, 164);
			this.lblContactInformation.Name = "lblContactInformation";
			this.lblContactInformation.Size = new System.Drawing.Size(300, 20);
			// 
			// lblContactAddress
			// 
			this.lblContactAddress.Location = new System.Drawing.Point(12, 188);
			this.lblContactAddress.Name = "lblContactAddress";
			this.lblContactAddress.Size = new System.Drawing.Size(300, 40);
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(125, 236);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(74, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(324, 268);
			this.Controls.Add(this.pbSplash);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.lblContactInformation);
			this.Controls.Add(this.lblContactAddress);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.pbSplash)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
