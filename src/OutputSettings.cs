/*
 * A modal dialog that lets the user pick an output type and then either a target file or a
 * printer, and writes the choice back into a shared QPSettings object. The constructor fills the
 * type combo from a map of localized display text to output types. The Load handler matches the
 * controls to the current settings and lists installed printers, dropping the printer types when
 * none can be listed. Changing the type switches between file and printer controls and swaps the
 * file extension. Confirm writes all three values only if one differs, which HasModifiedSettings
 * then reports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Security;

namespace TFORMerNET_QuickPrint
{
	/// <summary>
	/// Dialog for the output settings
	/// </summary>
	public class OutputSettings : System.Windows.Forms.Form
	{
		#region Private Fields
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Edited in place by btnConfirm_Click; the caller keeps the same reference and checks
		/// HasModifiedSettings to learn whether anything was written.
		/// </summary>
		private QPSettings m_rQPSettings;
		/// <summary>
		/// Cleared at the end of Load and set only in btnConfirm_Click when a value actually
		/// differs.
		/// </summary>
		private bool m_bModifiedSettings;

		#endregion

		#region WinForms
		private System.Windows.Forms.TextBox tbFilename;
		private System.Windows.Forms.Label lblOutputType;
		private System.Windows.Forms.ComboBox cbOutput;
		private System.Windows.Forms.ComboBox cbPrinters;

		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.Button btnChooseOutputFile;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		#endregion

		/// <summary>
		/// Display text is the key, so two resources with equal text would make Add throw in the
		/// constructor. Lookups use the combo's selected text, so removing combo items later leaves
		/// this map intact.
		/// </summary>
		private Dictionary<string, QPSettings.OutputTypes> dictOutputTypes = new Dictionary<string, QPSettings.OutputTypes>();

		/// <summary>
		/// Can be used to determine if any settings have been modified.
		/// </summary>
		public bool HasModifiedSettings
		{
			get { return m_bModifiedSettings; }
		}

		/// <summary>
		/// Stand-Alone Constructor
		/// </summary>
		/// <param name="rQPSettings">Settings object to modify</param>
		public OutputSettings(QPSettings rQPSettings)
		{
			m_rQPSettings = rQPSettings;

			// Creates the controls, so it must run before any of them is touched below.
			InitializeComponent();

			btnConfirm.Text = Properties.Resources.btnOkay;
			btnCancel.Text = Properties.Resources.lblBtnCancel;

			// Add all output types
			dictOutputTypes.Add( Properties.Resources.cbOutputTypePrinter, QPSettings.OutputTypes.Printer );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypePDF, QPSettings.OutputTypes.PDFFile );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypePostScript, QPSettings.OutputTypes.PSFile );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypePSPrinter, QPSettings.OutputTypes.PSPrinter );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeHTML, QPSettings.OutputTypes.HTML );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeText, QPSettings.OutputTypes.Text );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeBitmap, QPSettings.OutputTypes.Bitmap );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeGif, QPSettings.OutputTypes.Gif );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeJpeg, QPSettings.OutputTypes.Jpeg );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypePCX, QPSettings.OutputTypes.PCX );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypePNG, QPSettings.OutputTypes.PNG );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeTGA, QPSettings.OutputTypes.TGA );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeTIF, QPSettings.OutputTypes.TIF );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeMultiPageTIF, QPSettings.OutputTypes.MultiPageTIF );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeZebraFile, QPSettings.OutputTypes.ZPL2File );
			dictOutputTypes.Add( Properties.Resources.cbOutputTypeZebraPrinter, QPSettings.OutputTypes.ZPL2Printer );

			// Combo item text equals the dictionary keys, which lets outputChanged and
			// btnConfirm_Click map the selection back to a type.
			foreach (string sOutputKey in dictOutputTypes.Keys)
			{
				cbOutput.Items.Add(sOutputKey);
			}

			if (cbOutput.Items.Count > 0)
			{
				cbOutput.SelectedIndex = 0;
			}

			// Combo Boxes may only be selected, not edited
			cbOutput.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Dialog is loading - let's initialize some components.
		/// </summary>
		/// <param name="sender">not used</param>
		/// <param name="e">not used</param>
		private void OutputSettings_Load(object sender, System.EventArgs e)
		{
			this.Text = Properties.Resources.DlgCaptionOutputSettings;
			lblOutputType.Text = Properties.Resources.lblOutputType;

			// Visibility follows the stored type, because the combo selection is only synced in
			// the loop below.
			if (m_rQPSettings.IsPrinterOutputType)
			{
				tbFilename.Visible = false;
				cbPrinters.Visible = true;
				lblTarget.Text = Properties.Resources.lblOutputTargetPrinter;
				btnChooseOutputFile.Visible = false;
			}
			else
			{
				tbFilename.Visible = true;
				cbPrinters.Visible = false;
				lblTarget.Text = Properties.Resources.lblOutputTargetFile;
				btnChooseOutputFile.Visible = true;
			}

			// Find the output type in the combo box
			foreach (KeyValuePair<string, QPSettings.OutputTypes> de in dictOutputTypes)
			{
				// If no entry matches, the first item chosen in the constructor stays selected.
				if (de.Value == m_rQPSettings.OutputType)
				{
					cbOutput.SelectedIndex = cbOutput.FindStringExact(de.Key);
					break;
				}
			}

			// Find out which printers are available
			PrintingPermission printPerm = null;
			try
			{
				printPerm = new PrintingPermission(PrintingPermissionLevel.AllPrinting);
				// The Assert lets printer enumeration run in this frame; RevertAll after the try
				// undoes it on success and after either caught exception.
				printPerm.Assert();

				cbPrinters.Items.Clear();

				// Index 0 is the default-printer entry, which btnConfirm_Click stores as an empty
				// printer name.
				cbPrinters.Items.Add(Properties.Resources.cbOutputPrinterDefault);
				foreach (string sPrinter in PrinterSettings.InstalledPrinters)
				{
					cbPrinters.Items.Add(sPrinter);
				}
			}
			catch (SecurityException ex)
			{
				MessageBox.Show(string.Format(Properties.Resources.ErrPermEnumPrinters, ex.ToString()),
					Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				if (cbOutput.Items.Count > 0)
				{
					// Unfortunately, we don't know which printing permission
					// failed, so we remove all printing Output Types.
					cbOutput.Items.Remove(Properties.Resources.cbOutputTypePrinter);
					cbOutput.Items.Remove(Properties.Resources.cbOutputTypePSPrinter);
					cbOutput.Items.Remove(Properties.Resources.cbOutputTypeZebraPrinter);
				}
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// Unlike the security case, no message is shown here; the printer types are just
				// removed.
				if (cbOutput.Items.Count > 0)
				{
					// Printers could not be enumerated, so we remove
					// all printing Output Types.
					cbOutput.Items.Remove(Properties.Resources.cbOutputTypePrinter);
					cbOutput.Items.Remove(Properties.Resources.cbOutputTypePSPrinter);
					cbOutput.Items.Remove(Properties.Resources.cbOutputTypeZebraPrinter);
				}
			}

			CodeAccessPermission.RevertAll();

			int nIndex;
			if (cbPrinters.Items.Count > 0)
			{
				// A stored Printer of "" or a printer no longer installed gives -1, which falls
				// back to index 0, the default entry.
				nIndex = cbPrinters.Items.IndexOf(m_rQPSettings.Printer);
				nIndex = (nIndex > -1) ? nIndex : 0;
				if (nIndex > -1)
				{
					cbPrinters.SelectedIndex = nIndex;
				}
			}
			else
			{
				// The list is empty only if an exception was caught before the default entry was
				// added, so the printer types are removed here too.
				cbPrinters.Visible = false;
				cbOutput.Items.Remove(Properties.Resources.cbOutputTypePrinter);
				cbOutput.Items.Remove(Properties.Resources.cbOutputTypePSPrinter);
				cbOutput.Items.Remove(Properties.Resources.cbOutputTypeZebraPrinter);
			}

			// Removing the selected item, such as a stored printer type, leaves the index at -1.
			// outputChanged is called by hand because SelectionChangeCommitted fires only on user
			// changes, not on setting SelectedIndex.
			if (cbOutput.SelectedIndex < 0)
			{
				cbOutput.SelectedIndex = 0;
				outputChanged(null, null);
			}

			// Set after the call above, which sees an empty box and so leaves the stored path
			// unchanged.
			tbFilename.Text = m_rQPSettings.OutputPath;

			// Changes that Load made to the controls do not count as user modifications.
			m_bModifiedSettings = false;
		}

		/// <summary>
		/// Output type change handler
		/// </summary>
		/// <param name="sender">not used</param>
		/// <param name="e">not used</param>
		private void outputChanged(object sender, System.EventArgs e)
		{
			// Printer types are recognized by their display text.
			if (cbOutput.SelectedItem.ToString().Equals(Properties.Resources.cbOutputTypePrinter) ||
				cbOutput.SelectedItem.ToString().Equals(Properties.Resources.cbOutputTypeZebraPrinter) ||
				cbOutput.SelectedItem.ToString().Equals(Properties.Resources.cbOutputTypePSPrinter))
			{
				tbFilename.Visible = false;
				cbPrinters.Visible = true;
				lblTarget.Text = Properties.Resources.lblOutputTargetPrinter;
				btnChooseOutputFile.Visible = false;
			}
			else
			{
				// The controls are switched only when coming from a printer type.
				if (!tbFilename.Visible)
				{
					tbFilename.Visible = true;
					cbPrinters.Visible = false;
					lblTarget.Text = Properties.Resources.lblOutputTargetFile;
					btnChooseOutputFile.Visible = true;
				}

				// Swaps the extension. Example: "C:\out\report.pdf" changed to PNG trims to
				// "C:\out\report", then appends the PNG extension. In "C:\my.dir\report" the dot
				// comes before the last separator, so nothing is trimmed.
				if (tbFilename.Text.Length > 0)
				{
					int nIndex = tbFilename.Text.LastIndexOf(".");
					if ((nIndex != -1) && (nIndex != (tbFilename.Text.Length - 1)) &&
						(nIndex > tbFilename.Text.LastIndexOfAny(new char[] { '\\', '/' })))
					{
						tbFilename.Text = tbFilename.Text.Remove(tbFilename.Text.LastIndexOf("."));                           
					}

					tbFilename.Text += QPSettings.GetOutputFileExtension(dictOutputTypes[cbOutput.SelectedItem.ToString()]);
					tbFilename.Update();
				}
			}
		}

		/// <summary>
		/// Show file selection dialog
		/// </summary>
		/// <param name="sender">not used</param>
		/// <param name="e">not used</param>
		private void btnChooseOutputFile_Click(object sender, System.EventArgs e)
		{
			// An empty box with valid form settings is prefilled with a base name. For a TFF form
			// this is the repository file name up to its first dot, so "labels.v2.tff" gives
			// "labels"; otherwise it is the Form value.
			if ((tbFilename.Text == "") &&
				m_rQPSettings.HasValidFormSettings)
			{
				if (m_rQPSettings.UsesTFFForm)
				{
					FileInfo fileRepository = new FileInfo(m_rQPSettings.Repository);
					tbFilename.Text += fileRepository.Name.Split('.')[0];
				}
				else
				{
					tbFilename.Text += m_rQPSettings.Form;
				}
			}

			// Determine path to select in dialog
			if (Directory.Exists(tbFilename.Text))
			{
				if (!tbFilename.Text.EndsWith("\\") && !tbFilename.Text.EndsWith("/"))
				{
					tbFilename.Text += "\\";
				}

				tbFilename.Text += "output";
			}

			saveFileDialog1.FileName = tbFilename.Text;

			// Determine which filters to use
			string sExtension = QPSettings.GetOutputFileExtension(dictOutputTypes[cbOutput.SelectedItem.ToString()]);
			// Filter pairs are "description|pattern": first the selected type's extension, then
			// all files.
			saveFileDialog1.Filter = cbOutput.SelectedItem.ToString() + " " + Properties.Resources.lblFile + " (*" + sExtension + ")|*" + sExtension +
				"|" + Properties.Resources.txtSaveFileExtension + " (*.*)|*.*";
			saveFileDialog1.CheckFileExists = false;

			// Show chooser and use result to set output file.
			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				tbFilename.Text = saveFileDialog1.FileName;
			}
		}

		/// <summary>
		/// User confirms output settings - update tform settings
		/// </summary>
		/// <param name="sender">not used</param>
		/// <param name="e">not used</param>
		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			// The empty-name check applies only while the file box is visible, so printer types
			// skip it.
			if (tbFilename.Visible &&
				(tbFilename.Text == ""))
			{
				MessageBox.Show(string.Format(Properties.Resources.ErrFileNoFilenameOutput),
					Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			// Printer is compared in normalized form: no selection or the default entry counts as
			// "". OutputPath is compared even for printer types.
			bool bModified =  m_rQPSettings.OutputType != dictOutputTypes[ cbOutput.SelectedItem.ToString() ] ||
				m_rQPSettings.OutputPath != tbFilename.Text ||
				m_rQPSettings.Printer != ((cbPrinters.SelectedItem != null) && (cbPrinters.SelectedIndex > 0) ? 
					cbPrinters.SelectedItem.ToString() : "");

			if (bModified)
			{
				// All three values are written together whenever any one of them differs.
				m_rQPSettings.OutputType = dictOutputTypes[ cbOutput.SelectedItem.ToString() ];
				m_rQPSettings.OutputPath = tbFilename.Text;
				
				m_rQPSettings.Printer = ((cbPrinters.SelectedItem != null) && (cbPrinters.SelectedIndex > 0) ? 
					cbPrinters.SelectedItem.ToString() : "");

				m_bModifiedSettings = true;
			}

			// No DialogResult is set, so a modal ShowDialog reports Cancel for both buttons;
			// HasModifiedSettings is how callers tell whether anything was saved.
			Close();
		}
        /// <summary>
        /// Frees designer components when the form is disposed explicitly.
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
		/// tbFilename and cbPrinters share one location, and visibility decides which is shown.
		/// cbOutput's SelectionChangeCommitted is wired to outputChanged, and btnCancel closes
		/// through its DialogResult without running any handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutputSettings));
			this.tbFilename = new System.Windows.Forms.TextBox();
			this.lblOutputType = new System.Windows.Forms.Label();
			this.cbOutput = new System.Windows.Forms.ComboBox();
			this.cbPrinters = new System.Windows.Forms.ComboBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.btnChooseOutputFile = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// tbFilename
			// 
			this.tbFilename.Location = new System.Drawing.Point(5, 65);
			this.tbFilename.Name = "tbFilename";
			this.tbFilename.Size = new System.Drawing.Size(386, 20);
			this.tbFilename.TabIndex = 3;
			// 
			// lblOutputType
			// 
			this.lblOutputType.AutoSize = true;
			this.lblOutputType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblOutputType.Location = new System.Drawing.Point(2, 9);
			this.lblOutputType.Name = "lblOutputType";
			this.lblOutputType.Size = new System.Drawing.Size(66, 13);
			this.lblOutputType.TabIndex = 0;
			this.lblOutputType.Text = "Output-Type";
			// 
			// cbOutput
			// 
			this.cbOutput.DropDownHeight = 400;
			this.cbOutput.IntegralHeight = false;
			this.cbOutput.Location = new System.Drawing.Point(5, 25);
			this.cbOutput.Name = "cbOutput";
			this.cbOutput.Size = new System.Drawing.Size(416, 21);
			this.cbOutput.TabIndex = 1;
			this.cbOutput.SelectionChangeCommitted += new System.EventHandler(this.outputChanged);
			// 
			// cbPrinters
			// 
			this.cbPrinters.DropDownHeight = 400;
			this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPrinters.FormattingEnabled = true;
			this.cbPrinters.IntegralHeight = false;
			this.cbPrinters.Location = new System.Drawing.Point(5, 65);
			this.cbPrinters.Name = "cbPrinters";
			this.cbPrinters.Size = new System.Drawing.Size(416, 21);
			this.cbPrinters.TabIndex = 4;
			// 
			// lblTarget
			// 
			this.lblTarget.AutoSize = true;
			this.lblTarget.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTarget.Location = new System.Drawing.Point(2, 49);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.Size = new System.Drawing.Size(38, 13);
			this.lblTarget.TabIndex = 2;
			this.lblTarget.Text = "Target";
			// 
			// btnChooseOutputFile
			// 
			this.btnChooseOutputFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnChooseOutputFile.Location = new System.Drawing.Point(397, 66);
			this.btnChooseOutputFile.Name = "btnChooseOutputFile";
			this.btnChooseOutputFile.Size = new System.Drawing.Size(24, 20);
			this.btnChooseOutputFile.TabIndex = 5;
			this.btnChooseOutputFile.Text = "...";
			this.btnChooseOutputFile.UseVisualStyleBackColor = true;
			this.btnChooseOutputFile.Click += new System.EventHandler(this.btnChooseOutputFile_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 91);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(74, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "button2";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnConfirm
			// 
			this.btnConfirm.Location = new System.Drawing.Point(136, 91);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(74, 23);
			this.btnConfirm.TabIndex = 6;
			this.btnConfirm.Text = "button2";
			this.btnConfirm.UseVisualStyleBackColor = true;
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// OutputSettings
			// 
			this.AcceptButton = this.btnConfirm;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(426, 123);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.tbFilename);
			this.Controls.Add(this.lblOutputType);
			this.Controls.Add(this.cbOutput);
			this.Controls.Add(this.cbPrinters);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.btnChooseOutputFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OutputSettings";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "OutputSettings";
			this.Load += new System.EventHandler(this.OutputSettings_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

    }
}
