/*
 * Runs a modal settings dialog that edits a QPSettings object the caller passes in.
 * FormSettings_Load copies the stored values into the controls and calls RefreshForm, which opens
 * the chosen repository file and fills the project list. projectChanged then fills the form-layout
 * list for the selected project. btnConfirm_Click validates the input and writes back to the same
 * QPSettings instance, but only when some value differs. After the dialog closes, the caller reads
 * HasModifiedSettings and SaveCurrentPrintData to find out what happened.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using TECIT.TFORMer;
using Microsoft.Win32;
using TFORMerNET_QuickPrint.Properties;

namespace TFORMerNET_QuickPrint
{
	public class FormSettings : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox tbRepository;
		private System.Windows.Forms.Label lbRepository;
		private System.Windows.Forms.Button btnRepository;
		private System.Windows.Forms.ComboBox cbProjects;
		private System.Windows.Forms.ComboBox cbFormLayouts;
		private System.Windows.Forms.Label lbProjects;
		private System.Windows.Forms.Label lbFormLayouts;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.CheckBox chkStoreData;
		private System.Windows.Forms.CheckBox chkUseDataFile;
		private System.Windows.Forms.Button btnDataFile;
		private System.Windows.Forms.TextBox tbDataFile;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;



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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
			this.tbRepository = new System.Windows.Forms.TextBox();
			this.lbRepository = new System.Windows.Forms.Label();
			this.btnRepository = new System.Windows.Forms.Button();
			this.cbProjects = new System.Windows.Forms.ComboBox();
			this.cbFormLayouts = new System.Windows.Forms.ComboBox();
			this.lbProjects = new System.Windows.Forms.Label();
			this.lbFormLayouts = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.chkStoreData = new System.Windows.Forms.CheckBox();
			this.chkUseDataFile = new System.Windows.Forms.CheckBox();
			this.btnDataFile = new System.Windows.Forms.Button();
			this.tbDataFile = new System.Windows.Forms.TextBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// tbRepository
			// 
			this.tbRepository.Location = new System.Drawing.Point(5, 26);
			this.tbRepository.Name = "tbRepository";
			this.tbRepository.ReadOnly = true;
			this.tbRepository.Size = new System.Drawing.Size(376, 20);
			this.tbRepository.TabIndex = 1;
			// 
			// lbRepository
			// 
			this.lbRepository.AutoSize = true;
			this.lbRepository.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbRepository.Location = new System.Drawing.Point(2, 9);
			this.lbRepository.Name = "lbRepository";
			this.lbRepository.Size = new System.Drawing.Size(50, 13);
			this.lbRepository.TabIndex = 0;
			this.lbRepository.Text = "&Input-File";
			// 
			// btnRepository
			// 
			this.btnRepository.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnRepository.Location = new System.Drawing.Point(387, 25);
			this.btnRepository.Name = "btnRepository";
			this.btnRepository.Size = new System.Drawing.Size(24, 20);
			this.btnRepository.TabIndex = 2;
			this.btnRepository.Text = "...";
			this.btnRepository.UseVisualStyleBackColor = true;
			this.btnRepository.Click += new System.EventHandler(this.btnRepository_Click);
			// 
			// cbProjects
			// 
			this.cbProjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProjects.FormattingEnabled = true;
			this.cbProjects.Location = new System.Drawing.Point(5, 64);
			this.cbProjects.Name = "cbProjects";
			this.cbProjects.Size = new System.Drawing.Size(376, 21);
			this.cbProjects.TabIndex = 4;
			this.cbProjects.SelectionChangeCommitted += new System.EventHandler(this.projectChanged);
			// 
			// cbFormLayouts
			// 
			this.cbFormLayouts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFormLayouts.FormattingEnabled = true;
			this.cbFormLayouts.Location = new System.Drawing.Point(5, 104);
			this.cbFormLayouts.Name = "cbFormLayouts";
			this.cbFormLayouts.Size = new System.Drawing.Size(376, 21);
			this.cbFormLayouts.TabIndex = 6;
			// 
			// lbProjects
			// 
			this.lbProjects.AutoSize = true;
			this.lbProjects.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbProjects.Location = new System.Drawing.Point(2, 48);
			this.lbProjects.Name = "lbProjects";
			this.lbProjects.Size = new System.Drawing.Size(40, 13);
			this.lbProjects.TabIndex = 3;
			this.lbProjects.Text = "&Project";
			// 
			// lbFormLayouts
			// 
			this.lbFormLayouts.AutoSize = true;
			this.lbFormLayouts.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbFormLayouts.Location = new System.Drawing.Point(2, 88);
			this.lbFormLayouts.Name = "lbFormLayouts";
			this.lbFormLayouts.Size = new System.Drawing.Size(30, 13);
			this.lbFormLayouts.TabIndex = 5;
			this.lbFormLayouts.Text = "&Form";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(212, 198);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(74, 23);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnConfirm
			// 
			this.btnConfirm.Location = new System.Drawing.Point(132, 198);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(74, 23);
			this.btnConfirm.TabIndex = 12;
			this.btnConfirm.Text = "Confirm";
			this.btnConfirm.UseVisualStyleBackColor = true;
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// chkStoreData
			// 
			this.chkStoreData.AutoSize = true;
			this.chkStoreData.Location = new System.Drawing.Point(5, 132);
			this.chkStoreData.Name = "chkStoreData";
			this.chkStoreData.Size = new System.Drawing.Size(202, 17);
			this.chkStoreData.TabIndex = 7;
			this.chkStoreData.Text = "Save Data automatically after printing";
			this.chkStoreData.UseVisualStyleBackColor = true;
			// 
			// chkUseDataFile
			// 
			this.chkUseDataFile.AutoSize = true;
			this.chkUseDataFile.Location = new System.Drawing.Point(5, 156);
			this.chkUseDataFile.Name = "chkUseDataFile";
			this.chkUseDataFile.Size = new System.Drawing.Size(138, 17);
			this.chkUseDataFile.TabIndex = 8;
			this.chkUseDataFile.Text = "Use a specific Data-File";
			this.chkUseDataFile.UseVisualStyleBackColor = true;
			this.chkUseDataFile.CheckedChanged += new System.EventHandler(this.chkUseDataFile_CheckedChanged);
			// 
			// btnDataFile
			// 
			this.btnDataFile.Enabled = false;
			this.btnDataFile.Location = new System.Drawing.Point(387, 171);
			this.btnDataFile.Name = "btnDataFile";
			this.btnDataFile.Size = new System.Drawing.Size(24, 20);
			this.btnDataFile.TabIndex = 11;
			this.btnDataFile.Text = "...";
			this.btnDataFile.UseVisualStyleBackColor = true;
			this.btnDataFile.Click += new System.EventHandler(this.btnDataFile_Click);
			// 
			// tbDataFile
			// 
			this.tbDataFile.Enabled = false;
			this.tbDataFile.Location = new System.Drawing.Point(24, 172);
			this.tbDataFile.Name = "tbDataFile";
			this.tbDataFile.Size = new System.Drawing.Size(357, 20);
			this.tbDataFile.TabIndex = 10;
			// 
			// FormSettings
			// 
			this.AcceptButton = this.btnConfirm;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(415, 226);
			this.Controls.Add(this.btnDataFile);
			this.Controls.Add(this.tbDataFile);
			this.Controls.Add(this.chkUseDataFile);
			this.Controls.Add(this.chkStoreData);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.tbRepository);
			this.Controls.Add(this.lbRepository);
			this.Controls.Add(this.btnRepository);
			this.Controls.Add(this.cbProjects);
			this.Controls.Add(this.lbFormLayouts);
			this.Controls.Add(this.cbFormLayouts);
			this.Controls.Add(this.lbProjects);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FormSettings";
			this.Load += new System.EventHandler(this.FormSettings_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		/// <summary>
		/// Repository opened by RefreshForm; it stays null until a file has been opened, and
		/// projectChanged returns early while it is null.
		/// </summary>
		private TECIT.TFORMer.Repository m_repository;
		/// <summary>
		/// Caller-owned settings object, edited in place when the user confirms; the caller's
		/// reference sees the changes directly.
		/// </summary>
		private QPSettings m_rQPSettings;
		/// <summary>
		/// Set only when the user answers Yes to creating a missing data file; cleared again on
		/// every Load.
		/// </summary>
		private bool m_bSaveCurrentPrintData;
		/// <summary>
		/// Set in btnConfirm_Click only when at least one of the six compared values differed from
		/// the stored settings.
		/// </summary>
		private bool m_bModifiedSettings;

		public bool HasModifiedSettings
		{
			get { return m_bModifiedSettings; }
		}

		public bool SaveCurrentPrintData
		{
			get { return m_bSaveCurrentPrintData; }
		}

		/// <summary>
		/// Only the reference is stored here; nothing is read from it until the Load event.
		/// </summary>
		public FormSettings(QPSettings rQPSettings)
		{
		
			m_rQPSettings = rQPSettings;
			InitializeComponent();
		}

		/// <summary>
		/// The initial folder is chosen in three steps: the directory of the current path, else the
		/// TemplateDir registry value, else ".". For example, "C:\Forms\a.tff" gives "C:\Forms". An
		/// empty or invalid path makes FileInfo throw, and the empty catch then falls through to
		/// the registry.
		/// </summary>
		private void btnRepository_Click(object sender, System.EventArgs e)
		{
			string sDir = "";
			try
			{
				FileInfo fi = new FileInfo(tbRepository.Text);
				sDir = fi.DirectoryName;
			}
			catch
			{
			}
			if (String.IsNullOrEmpty(sDir))
			{
				try
				{
					// A missing registry key returns null and is skipped; any registry exception
					// is swallowed.
					RegistryKey hkey = Registry.LocalMachine.OpenSubKey(Resources.RegKeyTFORMer + "Directories");

					if (hkey != null)
					{
						sDir = hkey.GetValue("TemplateDir", "").ToString();
						if (!(String.IsNullOrEmpty(sDir)) && !sDir.EndsWith("\\"))
						{
							sDir += "\\";
						}
						hkey.Close();
					}
				}
				catch
				{
				}
			}
			if (String.IsNullOrEmpty(sDir))
			{
				sDir = ".";
			}

			openFileDialog1.FileName = "";
			openFileDialog1.Multiselect = false;
			openFileDialog1.Filter = Resources.DlgFileOpenRepoFileFilter;
			openFileDialog1.InitialDirectory = sDir;
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// The previous path is kept so the text box can revert if RefreshForm rejects the
				// new file; the combo lists are left as they were in that case.
				string repoPath = tbRepository.Text;

				tbRepository.Text = openFileDialog1.FileName;

				if (!RefreshForm())
					tbRepository.Text = repoPath;

			}

		}

		/// <summary>
		/// Returns false only when the Repository constructor throws a TFORMerException. A file
		/// that does not exist just disables the project and form controls and still returns true.
		/// </summary>
		private bool RefreshForm()
		{
			if (File.Exists(tbRepository.Text))
			{
				try
				{
					m_repository = new Repository(tbRepository.Text, false, true);
				}
				catch (TECIT.TFORMer.TFORMerException ex)
				{
					MessageBox.Show(string.Format(Resources.ErrInvalidFileTFORMer, ex.ToString()), Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;
				}

				cbProjects.Items.Clear();
				cbFormLayouts.Items.Clear();

				// Projects form a chain: FirstProject, then Next called NumberOfProjects-1 times.
				// With 3 projects that is the first plus two Next steps.
				if (m_repository.NumberOfProjects > 0)
				{
					cbProjects.Enabled = true;
					// Relabels and re-enables the controls only when the layout list is currently
					// disabled, for example after a previous repository that had no projects.
					if (!cbFormLayouts.Enabled)
					{	// Can Activate

						lbProjects.Enabled = true;
						cbProjects.Enabled = true;
						lbFormLayouts.Enabled = true;
						cbFormLayouts.Enabled = true;
						
					}

					Project proj;
					proj = m_repository.FirstProject;
					cbProjects.Items.Add(proj.Name);
					for (int i = 1; i < m_repository.NumberOfProjects; i++)
					{
						proj = proj.Next;
						cbProjects.Items.Add(proj.Name);
					}

					cbProjects.SelectedIndex = 0;

					// Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
					// the layouts are loaded by calling the handler directly.
					projectChanged(this, new EventArgs());
				}
				else
				{
					// A repository without projects leaves both lists empty and disabled, so a
					// confirm stores an empty Project and Form.
					Project gp;
					gp = m_repository.GlobalProject;

					cbProjects.Enabled = false;
					lbProjects.Enabled = false;
					cbFormLayouts.Enabled = false;
					lbFormLayouts.Enabled = false;
				
					FormLayout fl = gp.FirstFormLayout;
				}


			}
			else
			{
				cbProjects.Enabled = false;
				lbProjects.Enabled = false;
				cbFormLayouts.Enabled = false;
				lbFormLayouts.Enabled = false;
			}

			return true;
		}

		/// <summary>
		/// Looks up the project by its displayed name and lists its layouts in chain order,
		/// selecting the first one. If there are no layouts, the list stays empty and a confirm
		/// shows ErrTfNoProjectOrForm.
		/// </summary>
		private void projectChanged(object sender, System.EventArgs e)
		{
			Project proj;
			FormLayout fl;

			if (m_repository == null || cbProjects.SelectedItem == null)
				return;

			proj = m_repository.GetProject(cbProjects.SelectedItem.ToString());

			cbFormLayouts.Items.Clear();


			fl = proj.FirstFormLayout;
			if (proj.NumberOfFormLayouts > 0)
			{
				cbFormLayouts.Items.Add(fl.Name);

				for (int i = 1; i < proj.NumberOfFormLayouts; i++)
				{
					fl = fl.Next;
					cbFormLayouts.Items.Add(fl.Name);
				}

				cbFormLayouts.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// RefreshForm must run before the saved project is selected, because the list items come
		/// from the repository.
		/// </summary>
		private void FormSettings_Load(object sender, System.EventArgs e)
		{
			// Rename Labels
			lbRepository.Text = Resources.lblRepository;
			lbProjects.Text = Resources.lblProject;
			lbFormLayouts.Text = Resources.lblForm;
			btnConfirm.Text = Resources.btnOkay;
			btnCancel.Text = Resources.lblBtnCancel;
			chkStoreData.Text = Resources.chkStoreData;
			chkUseDataFile.Text = Resources.chkUseDataFile;

			this.Text = Resources.DlgCaptionFormSettings;

			// Einlesen der Vorgaben

			tbRepository.Text = m_rQPSettings.Repository;

			RefreshForm();

			if (m_rQPSettings.Repository != "" &&
				m_rQPSettings.Project != "")
			{
				cbProjects.SelectedItem = m_rQPSettings.Project;
				cbProjects.Enabled = true;
				cbProjects.Update();

				// Called directly because selecting in code raises no event; it rebuilds the
				// layout list, which must happen before the saved Form can be selected.
				projectChanged(this, new System.EventArgs());

				if (m_rQPSettings.Form != "")
				{
					cbFormLayouts.SelectedItem = m_rQPSettings.Form;
					cbFormLayouts.Update();
				}
			}

			chkStoreData.Checked = m_rQPSettings.AutoSaveData;
			chkUseDataFile.Checked = m_rQPSettings.UseDataFile;
			tbDataFile.Text = m_rQPSettings.DataFile;
			// Setting Checked to its current value raises no CheckedChanged, so the enabled state
			// is synced here explicitly.
			tbDataFile.Enabled = btnDataFile.Enabled = chkUseDataFile.Checked;

			// Reset on every Load so that reopening the dialog reports only this session's
			// outcome.
			m_bModifiedSettings = false;
			m_bSaveCurrentPrintData = false;

		}

		/// <summary>
		/// Validation runs first and returns with the dialog still open. A null combo selection
		/// compares as "", so an empty list matches empty stored values.
		/// </summary>
		private void btnConfirm_Click(object sender, System.EventArgs e)
		{
			if (tbRepository.Text == "")
			{
				MessageBox.Show(string.Format(Resources.ErrFileNoRepository), Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (chkUseDataFile.Checked && tbDataFile.Text == "")
			{
				MessageBox.Show(string.Format(Resources.ErrFileNoDataFile), Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (m_rQPSettings.Repository != tbRepository.Text
				|| m_rQPSettings.Project != (cbProjects.SelectedItem == null ? "" : cbProjects.SelectedItem.ToString())
				|| m_rQPSettings.Form != (cbFormLayouts.SelectedItem == null ? "" : cbFormLayouts.SelectedItem.ToString())
				|| m_rQPSettings.AutoSaveData != chkStoreData.Checked
				|| m_rQPSettings.UseDataFile != chkUseDataFile.Checked
				|| m_rQPSettings.DataFile != tbDataFile.Text)
			{
				// Asks only for a data file that does not exist. Cancel returns before anything is
				// written; Yes and No both continue, and only Yes sets SaveCurrentPrintData.
				if (chkUseDataFile.Checked && !String.IsNullOrEmpty(tbDataFile.Text) && !File.Exists(tbDataFile.Text))
				{
					string question = String.Format(Resources.AskCreateDataFile, tbDataFile.Text);
					DialogResult result = MessageBox.Show(question, Resources.DlgCaptionFormSettings, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (result == DialogResult.Cancel)
						return;

					m_bSaveCurrentPrintData = (result == DialogResult.Yes);
				}

				// A project with no selected layout shows an error and returns before any setting
				// is written.
				if (cbProjects.SelectedItem != null)
				{
					if (cbFormLayouts.SelectedItem != null)
					{
						m_rQPSettings.Project = (cbProjects.SelectedItem.ToString());
						m_rQPSettings.Form = (cbFormLayouts.SelectedItem.ToString());
					}
					else
					{
						MessageBox.Show(Resources.ErrTfNoProjectOrForm, Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				else
				{
					m_rQPSettings.Project = "";
					m_rQPSettings.Form = "";
				}
				m_rQPSettings.Repository = tbRepository.Text;
				m_rQPSettings.AutoSaveData = chkStoreData.Checked;
				m_rQPSettings.UseDataFile = chkUseDataFile.Checked;
				m_rQPSettings.DataFile = tbDataFile.Text;

				m_bModifiedSettings = true;
			}

			// Closes whether or not anything changed; when nothing changed, HasModifiedSettings
			// stays false.
			this.Close();
		}

		private void chkUseDataFile_CheckedChanged(object sender, System.EventArgs e)
		{
			tbDataFile.Enabled = btnDataFile.Enabled = chkUseDataFile.Checked;
		}

		/// <summary>
		/// OverwritePrompt is off so that an existing data file can be picked without a warning.
		/// The initial folder comes from the current path, else DataDirFull when DataDir is set,
		/// else ".".
		/// </summary>
		private void btnDataFile_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.FileName = "";
			saveFileDialog1.InitialDirectory = "";
			saveFileDialog1.Filter = Resources.DlgFileOpenXmlFileFilter;
			saveFileDialog1.OverwritePrompt = false;

			if (!String.IsNullOrEmpty(tbDataFile.Text))
			{
				try
				{
					FileInfo fi = new FileInfo(tbDataFile.Text);
					saveFileDialog1.FileName = fi.Name;
					if (!String.IsNullOrEmpty(fi.DirectoryName))
					{
						saveFileDialog1.InitialDirectory = fi.DirectoryName;
					}
				}
				catch
				{
				}
			}
			if (String.IsNullOrEmpty(saveFileDialog1.InitialDirectory) && !String.IsNullOrEmpty(m_rQPSettings.DataDir))
			{
				saveFileDialog1.InitialDirectory = m_rQPSettings.DataDirFull;
			}
			if (String.IsNullOrEmpty(saveFileDialog1.InitialDirectory))
			{
				saveFileDialog1.InitialDirectory = ".";
			}

			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				tbDataFile.Text = saveFileDialog1.FileName;
			}
		}
	}
}
