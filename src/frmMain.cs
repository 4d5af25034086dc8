/*
 * Runs the main window of a print front end: it loads a settings file into a shared QPSettings
 * object, builds a data entry control for the chosen repository, project and form, renders a
 * one-page GIF preview, and sends the entered records to a printer or a file through a TFORMer
 * Job. At startup, the constructor and Load read the command line and the culture, and Shown opens
 * either the given file or the last one stored in the registry via newSession. newSession, the
 * settings dialogs and the data view checkbox all funnel into UpdateInputForm, UpdateLabel,
 * CreatePreview and EnablePrintButton, which rebuild the window from m_qpSettings. Printing locks
 * the serial file and builds a record set from the input control. It then prints and either
 * updates serial numbers or rolls the records back on failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TECIT.TFORMer;

namespace TFORMerNET_QuickPrint
{
	public partial class frmMain : System.Windows.Forms.Form
	{
    //Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
		{
			// Only managed components are released here; base.Dispose still runs either way.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.DataGridView dg_Records;
		private System.Windows.Forms.CheckBox cbMultiInputMode;
		private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnCommonSettings;
		private System.Windows.Forms.Button btnOutputSettings;
		private System.Windows.Forms.Button btnFormSettings;
		private System.Windows.Forms.Label lblCommonSettings;
		private System.Windows.Forms.Label lblFormSettings;
		private System.Windows.Forms.Label lblOutputSettings;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem menItemConf0ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem menItemConf1ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem menItemConf2ToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem quickPrintHelpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem tECITWebsiteToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem licensingToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem aboutQuickPrintToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
		private System.Windows.Forms.OpenFileDialog openConfigFileDialog;
		private System.Windows.Forms.SaveFileDialog saveConfigFile;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
    private System.Windows.Forms.PictureBox imgPreview;
    private System.Windows.Forms.TextBox tbPreviewFailed;
    private System.Windows.Forms.Button btnSavePrintData;
    private System.Windows.Forms.Button btnSetToDefaultData;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem printmodeToolStripMenuItem;
    private System.Windows.Forms.Button btnClearData;

    /// <summary>
    /// The three settings dialogs are created once in the constructor and all receive the same
    /// m_qpSettings instance, so their edits land directly in the object this form reads from.
    /// </summary>
    private FormSettings m_formSettings;
    private OutputSettings m_outputSettings;
    private CommonSettings m_commonSettings;
    /// <summary>
    /// Single settings object for the whole session; newSession clears it rather than replacing it,
    /// so the dialogs keep pointing at the live instance.
    /// </summary>
    private QPSettings m_qpSettings = new QPSettings();
    /// <summary>
    /// Current input mask; UpdateInputForm replaces it with a single-record or table variant and
    /// every print, save and reset action goes through whichever one is installed.
    /// </summary>
    private ucAbstractInputMask m_control;
    /// <summary>
    /// Set by UpdateInputForm; if opening the repository throws, it keeps the previous value.
    /// </summary>
    private Repository m_repository;

    /// <summary>
    /// Config path from the command line, or the path newSession was last given; cleared when the
    /// file does not exist.
    /// </summary>
    private string m_sConfigFilePath = "";
    private string m_sPreviewDir = "";
    /// <summary>
    /// Directory of the last read or saved settings file, used as the dialog start folder when no
    /// file name is set.
    /// </summary>
    private string m_sDirRecentQP = "";
    /// <summary>
    /// True when at least one data field of the project or global project is visible in the form
    /// layout; gates the table view.
    /// </summary>
    private bool m_bTableViewAllowed = true;

    public frmMain()
    {
      // Element 0 is the executable path, so element 1 is the first user argument, taken as the
      // settings file.
      string[] args = Environment.GetCommandLineArgs();
      if (args.Length > 1)
      {
        m_sConfigFilePath = args[1];
      }

      String sCulture = "de";
      // The UI culture is set before InitializeComponent so that ApplyResources picks the
      // resources for this culture.
      System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(sCulture);

      InitializeComponent();

      cbMultiInputMode.Text = Properties.Resources.lblInputMode;
      btnPrint.Text = Properties.Resources.lblBtnPrint;
      btnClose.Text = Properties.Resources.lblBtnClose;
      btnCommonSettings.Text = Properties.Resources.btnCommonSettings;
      btnFormSettings.Text = Properties.Resources.btnFormSettings;
      btnOutputSettings.Text = Properties.Resources.btnOutputSettings;
      btnSavePrintData.Text = Properties.Resources.btnSavePrintData;
      btnSavePrintData.AutoSize = true;
      btnSetToDefaultData.Text = Properties.Resources.btnSetToDefaultData;
      btnClearData.Text = Properties.Resources.btnClearData;

      // The dialogs must be built after m_qpSettings exists, which field initialization
      // guarantees.
      m_formSettings = new FormSettings(m_qpSettings);
      m_outputSettings = new OutputSettings(m_qpSettings);
      m_commonSettings = new CommonSettings(m_qpSettings);

    }

    private void frmMain_Load(System.Object sender, System.EventArgs e)
    {
      // Sizes the banner to its image and right-aligns it with the panel's right edge.
      pictureBox1.Size = new Size(pictureBox1.Image.Size.Width, pictureBox1.Image.Size.Height);
      pictureBox1.Location = new Point(panel1.Location.X + panel1.Size.Width - pictureBox1.Size.Width, pictureBox1.Location.Y);

      String sCulture = "";

      // Reads the config file only to find a culture; the settings themselves are loaded later by
      // newSession from frmMain_Shown.
      if (m_sConfigFilePath.Length > 0)
      {
        if (System.IO.File.Exists(m_sConfigFilePath))
        {
          try
          {
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(m_sConfigFilePath);

            // The culture is taken from the first row of the "language" table whose Key is
            // "culture"; without such a row sCulture stays empty and the culture set in the
            // constructor is kept.
            if ((dataSet.Tables.Count > 0) && (dataSet.Tables["language"] != null) && (dataSet.Tables["language"].Rows.Count > 0))
            {
              foreach (DataRow row in dataSet.Tables["language"].Rows)
              {
                if (row["Key"].ToString() == "culture")
                {
                  sCulture = row["Value"].ToString();
                  break;
                }
              }
            }
          }
          catch (Exception ex)
          {
            MessageBox.Show(String.Format(Properties.Resources.ErrFileReadConfig, m_sConfigFilePath, ex.ToString()),
              Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
        else
        {
          MessageBox.Show(String.Format(Properties.Resources.ErrFileNotFoundConfig, m_sConfigFilePath),
            Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
          // Clearing the path makes frmMain_Shown fall back to the last configuration stored in
          // the registry.
          m_sConfigFilePath = "";
        }
      }

      if (sCulture != "")
      {
        // Resource lookups after this point, including the menu texts set below, use the new
        // culture; the control texts assigned in the constructor keep the strings of the
        // constructor's culture.
        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(sCulture);
      }

      //Try to imperatively check for some specific permission sets, and handle
      //the failure elegantly
      System.Security.Permissions.FileIOPermission fileIOPerm;
      try
      {
        // A SecurityException from creating or asserting the permission shows a message and
        // requests application exit; RevertAll then drops any assertion on this frame.
        fileIOPerm = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.FileIOPermissionAccess.Write, System.Windows.Forms.Application.ExecutablePath);
        fileIOPerm.Assert();
      }
      catch (System.Security.SecurityException se)
      {
        MessageBox.Show(String.Format(Properties.Resources.ErrPermFileReadWrite, se.ToString()),
          Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
        Application.Exit();
      }
      System.Security.CodeAccessPermission.RevertAll();

      System.Security.Permissions.FileDialogPermission dlgPerm;
      try
      {
        dlgPerm = new System.Security.Permissions.FileDialogPermission(System.Security.Permissions.FileDialogPermissionAccess.Open);
        dlgPerm.Assert();
      }
      catch (System.Security.SecurityException se)
      {
        MessageBox.Show(String.Format(Properties.Resources.ErrPermFileDialogOpen, se.ToString()),
          Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
        Application.Exit();
      }
      System.Security.CodeAccessPermission.RevertAll();

      fileToolStripMenuItem.Text = Properties.Resources.lblMenFile;
      newToolStripMenuItem.Text = Properties.Resources.lblMenItemNew;
      newToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
      newToolStripMenuItem.ShowShortcutKeys = true;
      openToolStripMenuItem.Text = Properties.Resources.lblMenItemOpen;
      openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
      openToolStripMenuItem.ShowShortcutKeys = true;
      saveToolStripMenuItem.Text = Properties.Resources.lblMenItemSave;
      saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
      saveToolStripMenuItem.ShowShortcutKeys = true;
      // Print gets Ctrl+P; its text is set two lines further down.
      printToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.P;
      printToolStripMenuItem.ShowShortcutKeys = true;
      saveAsToolStripMenuItem.Text = Properties.Resources.lblMenItemSaveAs;
      printToolStripMenuItem.Text = Properties.Resources.lblBtnPrint;
      exitToolStripMenuItem.Text = Properties.Resources.lblMenItemExit;
      configurationToolStripMenuItem.Text = Properties.Resources.lblMenConfiguration;
      helpToolStripMenuItem.Text = Properties.Resources.lblMenHelp;
      tECITWebsiteToolStripMenuItem.Text = Properties.Resources.lblMenItemWebsite;
      licensingToolStripMenuItem.Text = Properties.Resources.lblMenItemLicensing;
      aboutQuickPrintToolStripMenuItem.Text = Properties.Resources.lblMenItemAbout;
      quickPrintHelpToolStripMenuItem.Text = Properties.Resources.lblMenItemHelp;
      quickPrintHelpToolStripMenuItem.ShortcutKeys = Keys.F1;
      menItemConf0ToolStripMenuItem.Text = Properties.Resources.lblMenItemCommonS;
      menItemConf1ToolStripMenuItem.Text = Properties.Resources.lblMenItemFormS;
      menItemConf2ToolStripMenuItem.Text = Properties.Resources.lblMenItemOutputS;
      printmodeToolStripMenuItem.Text = Properties.Resources.lblMenItemPrintMode;

      // GetTempPath ends with a separator, so appending the folder name yields a path such as
      // "...\Temp\QuickPrintPreviewGifs\" for the GIF previews.
      this.m_sPreviewDir = System.IO.Path.GetTempPath();
      if(this.m_sPreviewDir == "")
      {
        this.m_sPreviewDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
      }
      this.m_sPreviewDir += "QuickPrintPreviewGifs";
      this.m_sPreviewDir += System.IO.Path.DirectorySeparatorChar;
      if (!System.IO.Directory.Exists(this.m_sPreviewDir))
      {
        System.IO.Directory.CreateDirectory(this.m_sPreviewDir);
      }

    }

    /// <summary>
    /// Starts over with empty settings, loads configFileName if it exists, and then refreshes every
    /// part of the window from m_qpSettings; an empty name gives an untitled session.
    /// </summary>
    private void newSession(String configFileName)
    {
      // Clears the shared settings object instead of creating a new one, so the settings dialogs
      // still see it.
      m_qpSettings.Clear();

      m_sConfigFilePath = configFileName;

      if (System.IO.File.Exists(m_sConfigFilePath))
      {
        // ReadConfigFile already refreshes labels, input form and preview; the calls below repeat
        // them for both branches.
        ReadConfigFile(m_sConfigFilePath);
        this.Text = String.Format(Properties.Resources.DlgCaptionMainFrame,
                                  System.IO.Path.GetFileName(m_sConfigFilePath),
                                  System.IO.Path.GetDirectoryName(m_sConfigFilePath));
      }
      else
      {
        if (m_sConfigFilePath.Length > 0)
        {
          MessageBox.Show(String.Format(Properties.Resources.ErrFileNotFound, m_sConfigFilePath),
            Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
          // A missing file is reported once and then treated like an untitled session.
          m_sConfigFilePath = "";
        }

        String sTitle = String.Format(Properties.Resources.DlgCaptionMainFrame,
                                      Properties.Resources.fileConfigUntitled,
                                      "");

        // The caption pattern is filled with the untitled name and an empty directory, and then
        // cut right after the last occurrence of that name, dropping whatever the pattern places
        // after it.
        this.Text = sTitle.Substring(0, sTitle.LastIndexOf(Properties.Resources.fileConfigUntitled) +
                                     Properties.Resources.fileConfigUntitled.Length);

        CreatePreview();
      }

      UpdateInputForm();

      UpdateLabel(UpdateAbleLables.eCommonSettings);
      UpdateLabel(UpdateAbleLables.eFormSettings);
      UpdateLabel(UpdateAbleLables.eOutputSettings);

      EnablePrintButton();

      // Runs after UpdateInputForm, so the enabled state it gives cbMultiInputMode is the one that
      // stays.
      ApplyMode();
    }


    private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Closing is cancelled when the user picks Cancel in the save prompt or the save itself
      // fails.
      if (m_qpSettings.IsDirty)
      {
        if (!SaveSettings(true))
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Fills the new row by column position, so list[0] goes to column 0; more values than columns
    /// makes the DataRow indexer throw.
    /// </summary>
    private void AddEntry(DataTable dt, params string[] list)
    {
      DataRow dr = dt.NewRow();

      for (int i = 0; i < list.Length; i++)
      {
        dr[i] = list[i];
      }

      dt.Rows.Add(dr);
    }

    /// <summary>
    /// Returns true when the caller may go on: No skips saving and returns true, Cancel returns
    /// false, and Yes or bAskBeforeSaving false saves to the current file name.
    /// </summary>
    private bool SaveSettings(bool bAskBeforeSaving)
    {
      if (bAskBeforeSaving && m_qpSettings.IsDirty)
      {
        DialogResult dlgResult = MessageBox.Show(Properties.Resources.DlgSaveChanges, Properties.Resources.DlgCaptionQuestion,
          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

        if (dlgResult == DialogResult.Cancel)
        {
          return false;
        }
        else if (dlgResult == DialogResult.No)
        {
          return true;
        }
      }

      // An empty FileName makes SaveSettingsAs show the Save dialog, so a first save behaves like
      // Save As.
      return SaveSettingsAs(m_qpSettings.FileName);
    }

    /// <summary>
    /// An empty name opens the Save dialog; the start folder comes from the current file, then the
    /// recent folder, then the user's documents folder.
    /// </summary>
    private bool SaveSettingsAs(String sFileName)
    {
      if (sFileName == "")
      {
        if (m_qpSettings.FileName.Length > 0)
        {
          saveConfigFile.InitialDirectory = System.IO.Path.GetDirectoryName(m_qpSettings.FileName);
        }
        else if (m_sDirRecentQP.Length > 0)
        {
          saveConfigFile.InitialDirectory = m_sDirRecentQP;
        }
        else
        {
          saveConfigFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        saveConfigFile.Filter = Properties.Resources.DlgFileOpenConfigFilter;

        DialogResult dlgResult = saveConfigFile.ShowDialog(this);
        if (dlgResult == DialogResult.OK)
        {
          sFileName = saveConfigFile.FileName;
        }
        else
        {
          // Dismissing the dialog counts as a failed save, so callers such as FormClosing stop.
          return false;
        }
      }

      try
      {
        m_qpSettings.Save(sFileName);
        // Uses m_qpSettings.FileName after Save, so the caption and recent folder follow the name
        // the settings object now holds.
        m_sDirRecentQP = System.IO.Path.GetDirectoryName(m_qpSettings.FileName);

        this.Text = String.Format(Properties.Resources.DlgCaptionMainFrame, 
                                  System.IO.Path.GetFileName(m_qpSettings.FileName),
                                  System.IO.Path.GetDirectoryName(m_qpSettings.FileName));
      }
      catch (Exception e)
      {
        MessageBox.Show(String.Format(Properties.Resources.ErrFileWriteConfig, sFileName, e.ToString()),
          Properties.Resources.DlgCaptionError, MessageBoxButtons.OK);
        return false;
      }

      //Try/Catch our final responsibility attempt to write our data to the registry so that we can hold on to
      //root key, which will be automatically restored at each subsequent app startup
      try
      {
        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
        // Stores the saved path under HKCU; frmMain_Shown reads this LastConfiguration value when
        // no file is given on the command line. Registry errors are ignored and do not affect the
        // result.
        rk = rk.CreateSubKey(Properties.Resources.RegKeyLastConfig);

        //Set the value of our key and close the registry entry
        rk.SetValue("LastConfiguration", sFileName);
        rk.Close();
      }
      catch (Exception)
      {
        //Do nothing
      }

      return true;
    }

    private void ReadConfigFile(String filename)
    {
      try
      {
        // Any exception from reading or from the refreshes below is reported as an invalid
        // configuration; the settings may then be partly loaded.
        m_qpSettings.Read(filename);

        m_sDirRecentQP = System.IO.Path.GetDirectoryName(m_qpSettings.FileName);

        if (m_qpSettings.DataView == QPSettings.DataViews.Table)
        {
          // Only switches the checkbox on; a file with the single-record view leaves it as it was.
          cbMultiInputMode.Checked = true;
        }

        UpdateLabel(UpdateAbleLables.eCommonSettings);
        UpdateLabel(UpdateAbleLables.eFormSettings);
        UpdateLabel(UpdateAbleLables.eOutputSettings);

        UpdateInputForm();

        CreatePreview();
      }
      catch (Exception e)
      {
        MessageBox.Show(String.Format(Properties.Resources.ErrInvalidFileConfiguration, e.ToString()),
          Properties.Resources.DlgCaptionError, MessageBoxButtons.OK);
      }
    }

    private void EnablePrintButton()
    {
      // Printing needs valid form settings, a repository file that exists on disk and valid output
      // settings; otherwise button and menu item are both disabled.
      if (m_qpSettings.HasValidFormSettings && System.IO.File.Exists(m_qpSettings.Repository) &&
          m_qpSettings.HasValidOutputSettings)
      {
        btnPrint.Enabled = true;
        printToolStripMenuItem.Enabled = true;
      }
      else
      {
        btnPrint.Enabled = false;
        printToolStripMenuItem.Enabled = false;
      }
    }

    /// <summary>
    /// UseShellExecute lets the shell open files and URLs with their registered application; a
    /// Win32Exception is shown and gives false.
    /// </summary>
    private bool OpenDocument(String sPath)
    {
      System.Diagnostics.Process process = new System.Diagnostics.Process();
      process.StartInfo.FileName = sPath;
      process.StartInfo.UseShellExecute = true;

      try
      {
        process.Start();
      }
      catch (System.ComponentModel.Win32Exception e)
      {
        MessageBox.Show(String.Format(Properties.Resources.ErrFileOpenExtApp, process.StartInfo.FileName, e.Message),            
         Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);

        return false;
      }

      return true;
    }
		#region UpdateTFORMer
    /// <summary>
    /// This method will be called to display the correct input form. If no 
    /// repository or form exists display a single input form.
    /// If no project and no form is specify, look for global data fields only
    /// </summary>
		private void UpdateInputForm()
		{
			// globalProject is only set when a named project is used, so the visibility check
			// below can also look at global fields.
			Project     globalProject = null;
			Project     project = null;
			FormLayout  formLayout = null;

			using (new Utilities.HourGlass())
			{
				try
				{
					// If the repository cannot be opened, a disabled single-record mask fills the
					// panel and nothing else is updated.
					m_repository = new Repository(m_qpSettings.Repository, false, true);
				}
				catch (TFORMerException)
				{
					m_control = new ucSingleInputMask();
					panel1.Controls.Clear();
					panel1.Controls.Add(m_control);
					cbMultiInputMode.Enabled = false;
					m_control.Enabled = false;
					m_control.Dock = DockStyle.Fill;
					return;
				}

				// With no project name the global project and its first form layout are used.
				if (m_qpSettings.Project == "")
				{
					project = m_repository.GlobalProject;
					formLayout = project.FirstFormLayout;
				}
				else
				{
					if (m_qpSettings.Form == "")
					{
						// A project without a form name is rejected: a disabled mask is shown
						// along with the error message.
						m_control = new ucSingleInputMask();
						panel1.Controls.Clear();
						panel1.Controls.Add(m_control);
						cbMultiInputMode.Enabled = false;
						m_control.Enabled = false;

						MessageBox.Show(Properties.Resources.ErrTfNoProjectOrForm,
							Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}

					globalProject = m_repository.GlobalProject;
					project = m_repository.GetProject(m_qpSettings.Project);
					formLayout = project.GetFormLayout(m_qpSettings.Form);
				}

				// If project or formLayout is null, the loop is skipped and m_bTableViewAllowed
				// keeps its value from the previous call.
				if (project != null && formLayout != null)
				{
					m_bTableViewAllowed = false;

					// Stops at the first data field whose usage in the layout is Visible; the
					// global project is searched only when the project itself has none.
					for (DataField dfield = project.FirstDataField; dfield != null && !m_bTableViewAllowed; dfield = dfield.Next)
					{
						DataFieldUsage usage = formLayout.GetDataFieldUsage(dfield.Name);
						if (usage == DataFieldUsage.Visible)
						{
							m_bTableViewAllowed = true;
						}
					}

					if (globalProject != null && !m_bTableViewAllowed)
					{
						for (DataField dfield = globalProject.FirstDataField; dfield != null && !m_bTableViewAllowed; dfield = dfield.Next)
						{
							DataFieldUsage usage = formLayout.GetDataFieldUsage(dfield.Name);
							if (usage == DataFieldUsage.Visible)
							{
								m_bTableViewAllowed = true;
							}
						}
					}
				}

				// The table view can be chosen only when allowed and not in printing mode.
				cbMultiInputMode.Enabled = m_bTableViewAllowed && m_qpSettings.StartUpMode != QPSettings.StartUpModes.Printing ;

				if (m_bTableViewAllowed && m_qpSettings.DataView == QPSettings.DataViews.Table)
				{
					m_control = new ucMultipleInputMask();
				}
				else
				{
					m_control = new ucSingleInputMask();
				}

				// Folders and user name must be set on the new mask before ShowDataFields fills
				// it.
				m_control.DataFolder = m_qpSettings.DataDirFull;
				m_control.SerialsFolder = m_qpSettings.SerialDirFull;
				m_control.UserName = m_qpSettings.User;

				// Removing the old mask from the panel before adding the new one keeps exactly one
				// input control docked there.
				panel1.Controls.Clear();
				panel1.Controls.Add(m_control);
				m_control.Dock = DockStyle.Fill;
				m_control.Enabled = true;

				if (m_qpSettings.Project == "")
				{
					// For the global project, ShowDataFields is skipped when the repository has no
					// form layout; the named-project branch calls it without that check.
					if (project != null && formLayout != null)
					{
						// With UseDataFile the field values come from the data file, otherwise
						// ShowDataFields is called without one.
						if (m_qpSettings.UseDataFile)
						{
							m_control.ShowDataFields(m_repository, project, formLayout, m_qpSettings.DataFile);
						}
						else
						{
							m_control.ShowDataFields(m_repository, project, formLayout);
						}
					}
				}
				else
				{
					if (m_qpSettings.UseDataFile)
					{
						m_control.ShowDataFields(m_repository, project, formLayout, m_qpSettings.DataFile);
					}
					else
					{
						m_control.ShowDataFields(m_repository, project, formLayout);
					}
				}
			}
		}
		#endregion

    /// <summary>
    /// Renders page 1 of the current form with an empty record set to a GIF, scales it to 15
    /// percent and shows it in imgPreview; TFORMer and other errors are shown as text in
    /// tbPreviewFailed instead.
    /// </summary>
    private void CreatePreview()
    {
      tbPreviewFailed.Visible = false;

      if (!m_qpSettings.HasValidFormSettings)
      {
        imgPreview.Visible = false;
        return;
      }
      else
      {
        imgPreview.Visible = true;
      }

      // Without a form name the job has only repository and project set.
      Job job = new Job();

      try
      {
        JobDataRecordSet records = new JobDataRecordSet();

        job.RepositoryName = m_qpSettings.Repository;
        job.ProjectName = m_qpSettings.Project;
        if (m_qpSettings.Form != "")
        {
          job.FormName = m_qpSettings.Form;
        }
        // An empty record set gives the form's layout without entered data.
        job.JobData = records;

        // only print the first preview page
        job.FromPage = 1;
        job.ToPage = 1;

        // cleanup the tmp folder before printing a new preview
        try
        {
          // Old preview GIFs are deleted first so the folder does not keep one file per preview.
          System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(m_sPreviewDir);
          foreach(System.IO.FileInfo file in di.GetFiles("*.gif"))
          {
              file.Delete(); 
          }
        }
        catch
        {
          //Fail silently, other users may be concurrently creating previews
        }

				// The file name ends in the current millisecond, 0 to 999, so project "P", form
				// "F" at millisecond 42 gives "PF42.gif" in the preview folder.
				String sPreviewFilename = this.m_sPreviewDir + job.ProjectName + job.FormName + DateTime.UtcNow.Millisecond + ".gif";
				// The IMGGIF: prefix makes the TFORMer job write a GIF file to this path instead
				// of printing.
				job.PrinterName = "IMGGIF:" + sPreviewFilename;

				job.Print();

				// No file after printing hides both the preview and the error text without a
				// message.
				if (!System.IO.File.Exists(sPreviewFilename))
				{
					this.tbPreviewFailed.Text = "";
					this.tbPreviewFailed.Visible = false;
					this.imgPreview.Visible = false;
					return;
				}

				//scale the preview image according to our ui element position and size
				int preview_image_scale = 15;

				// Image.FromFile keeps the file open, so img is disposed before img2 is saved over
				// the same path.
				Image img = Image.FromFile(sPreviewFilename);

				int width = img.Width;
				int height = img.Height;

				// At 15 percent a 2480 x 3508 pixel page becomes 372 x 526.
				width = (int)(width * (preview_image_scale / 100.0));
				height = (int)(height * (preview_image_scale / 100.0));

				Image.GetThumbnailImageAbort myCallback =
					new Image.GetThumbnailImageAbort(this.AbortThumbnailGeneration);

				Image img2 = img.GetThumbnailImage(width, height, myCallback, IntPtr.Zero);

				img.Dispose();

				img2.Save(sPreviewFilename);
				img2.Dispose();

				// Reopened only to read the scaled size, then disposed so ImageLocation can load
				// the file.
				img = Image.FromFile(sPreviewFilename);
				Size s = img.Size;
				img.Dispose();

				// When the image orientation differs from the box, the box's width and height are
				// swapped.
				if ((s.Width > s.Height && imgPreview.Width < imgPreview.Height) ||
				 (s.Width < s.Height && imgPreview.Width > imgPreview.Height))
				{
					//switch height width
					int tmp = imgPreview.Height;
					// The box is moved by half the difference so its center stays put: a 100 x 140
					// box turned to 140 x 100 for a landscape image moves left 20 and down 20.
					imgPreview.Height = imgPreview.Width;
					imgPreview.Width = tmp;

					//calculate size difference of height and width
					int size = Math.Abs((imgPreview.Width - imgPreview.Height) / 2);

					int locationX = imgPreview.Location.X;
					int locationY = imgPreview.Location.Y;

					//resize preview
					if (s.Width > s.Height)
					{
						locationX -= size;
						locationY += size;
					}
					else
					{
						locationX += size;
						locationY -= size;
					}

					imgPreview.Location = new Point(locationX, locationY);

				}

				imgPreview.ImageLocation = sPreviewFilename;
			}
			catch (TFORMerException tfe)
			{
				tbPreviewFailed.Text = String.Format(Properties.Resources.lblPreviewFailedTFORMer, tfe.ToString());
				tbPreviewFailed.Visible = true;
				imgPreview.Visible = false;
			}
			catch (Exception e)
			{
				tbPreviewFailed.Text = String.Format(Properties.Resources.lblPreviewFailedGeneral, e.ToString());
				tbPreviewFailed.Visible = true;
				imgPreview.Visible = false;
			}

		}




    /// <summary>
    /// Callback GetThumbnailImage requires; returning false never aborts the thumbnail.
    /// </summary>
    public bool AbortThumbnailGeneration()
    {
      return false;
    }

    private enum UpdateAbleLables
    {
      eCommonSettings,
      eFormSettings,
      eOutputSettings,
    }

    /// <summary>
    /// Rebuilds one settings summary label from m_qpSettings; callers pass the label whose settings
    /// changed.
    /// </summary>
    private void UpdateLabel(UpdateAbleLables label)
    {
      switch (label)
      {
        case UpdateAbleLables.eCommonSettings:
          if (m_qpSettings.SerialDir != "")
          {
            // With a serial folder the label shows serial folder, data folder and user; without
            // one only the data folder.
            lblCommonSettings.Text = String.Format(Properties.Resources.lblCommonSettings, m_qpSettings.SerialDir, m_qpSettings.DataDir, m_qpSettings.User);
          }
          else
          {
            lblCommonSettings.Text = String.Format(Properties.Resources.lblNoSerialDir, m_qpSettings.DataDir);
          }
          break;

        case UpdateAbleLables.eFormSettings:
          // Valid form settings that use neither a TFF file nor a repository form leave the label
          // unchanged.
          if (m_qpSettings.HasValidFormSettings)
          {
            if (m_qpSettings.UsesTFFForm)
            {
              lblFormSettings.Text = String.Format(Properties.Resources.lblFormSettings, System.IO.Path.GetFileName(m_qpSettings.Repository),
                                                   System.IO.Path.GetDirectoryName(m_qpSettings.Repository));
            }
            else if (m_qpSettings.UsesRepositoryForm)
            {
              lblFormSettings.Text = String.Format(Properties.Resources.lblFormSettingsRepo, System.IO.Path.GetFileName(m_qpSettings.Repository),
                                                   m_qpSettings.Project, m_qpSettings.Form);
            }
          }
          else
          {
            lblFormSettings.Text = String.Format(Properties.Resources.lblNoForm);
          }
          break;

        case UpdateAbleLables.eOutputSettings:
          if (m_qpSettings.HasValidOutputSettings)
          {
            // Placeholder 0 gets null; placeholder 1 is the printer name, the default printer text
            // when none is set, or the output path for file output.
            lblOutputSettings.Text = String.Format(Properties.Resources.lblOutputSettings, null,
                                                   (m_qpSettings.IsPrinterOutputType ? (m_qpSettings.Printer.Length > 0 ? m_qpSettings.Printer : Properties.Resources.cbOutputPrinterDefault) : m_qpSettings.OutputPath));
          }
          else
          {
            lblOutputSettings.Text = String.Format(Properties.Resources.lblNoOutput);
          }
          break;
      }
    }

    /// <summary>
    /// Checks settings only, not the entered data; the error message shown tells the user what is
    /// missing.
    /// </summary>
    private bool validateInput()
    {
      //make sure that preview and form doesnt hold contradicting information 
      if (m_qpSettings.IsFileOutputType && !m_qpSettings.HasValidOutputSettings)
      {
        MessageBox.Show(Properties.Resources.ErrFileNoFilenameOutput,
          Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
        return false;
      }

      if (!m_qpSettings.HasValidFormSettings)
      {
        MessageBox.Show(Properties.Resources.ErrTfNoProjectOrForm, Properties.Resources.DlgCaptionError,
          MessageBoxButtons.OK, MessageBoxIcon.Information);
        return false;
      }

      return true;
    }

		#region UI EVENTS

		private void pictureBox1_Click(object sender, EventArgs e)
    {
      OpenDocument(Properties.Resources.urlWebsite);
    }

		/// <summary>
		/// Validates settings, locks the serial file, builds records from the input mask, points a
		/// Job at a printer or file and prints; on failure or a declined overwrite the records are
		/// rolled back, and the serial lock is released in finally.
		/// </summary>
		private void btn_print_Click(object sender, EventArgs e)
		{
			if (!validateInput())
			{
				return;
			}

			string sAbsoluteOutputPath = "";
			JobDataRecordSet recordSet = new JobDataRecordSet();

			// When serial numbers are used, printing stops if the serial file cannot be locked;
			// this return happens before the try, so no unlock is needed.
			if (m_control.SerialsFolder != "" && !m_control.LockSerialFile())
			{
				return;
			}

			int iRecords = 0;

			using (new Utilities.HourGlass())
			{
				try
				{
					// Create job data recordset for printing.
					iRecords = m_control.BuildRecordSet(recordSet);

					// Zero records shows a message; a negative count returns without one. Both
					// returns still run the finally block and unlock the serial file.
					if (iRecords <= 0)
					{
						if (iRecords == 0)
						{
							MessageBox.Show(Properties.Resources.ErrInputNoData,
											Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}

						return;
					}

					Job job = new Job();

					if (m_qpSettings.IsPrinterOutputType)
					{
						// A plain printer is used by name; other printer-like output types get
						// their prefix and a colon before the printer name.
						if (m_qpSettings.OutputType == QPSettings.OutputTypes.Printer)
						{
							job.PrinterName = m_qpSettings.Printer;
						}
						else
						{
							job.PrinterName = m_qpSettings.OutputPrefix + ":" + m_qpSettings.Printer;
						}
					}
					else
					{
						// Check for file name
						string[] pathparts = m_qpSettings.OutputPath.Split(new char[] { '/', '\\' });
						// A path with no slash or backslash is taken as a bare file name and
						// placed in the user's documents folder, so "out.pdf" becomes
						// "<documents>\out.pdf".
						if (pathparts.Length == 1)
						{
							sAbsoluteOutputPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\";
							if (sAbsoluteOutputPath.Length == 0)
							{
								sAbsoluteOutputPath = Application.StartupPath + "\\";
							}
						}

						sAbsoluteOutputPath += m_qpSettings.OutputPath;

						if (System.IO.File.Exists(sAbsoluteOutputPath))
						{
							DialogResult dlgResult = MessageBox.Show(String.Format(Properties.Resources.ErrFileAlreadyExists, m_qpSettings.OutputPath),
							  Properties.Resources.DlgCaptionQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

							// Declining to overwrite rolls back the records taken for this print.
							if (dlgResult == DialogResult.No)
							{
								m_control.Rollback(iRecords);
								return;
							}
						}

						if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(sAbsoluteOutputPath)))
						{
							MessageBox.Show(String.Format(Properties.Resources.ErrDirNotFound, System.IO.Path.GetDirectoryName(sAbsoluteOutputPath), Properties.Resources.fileSerials, m_control.LastError),
											Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
							m_control.Rollback(iRecords);
							return;
						}

						// append the file name to path for single formats
						if (string.IsNullOrEmpty(System.IO.Path.GetFileNameWithoutExtension(sAbsoluteOutputPath)))
						{
							if (m_qpSettings.UsesTFFForm)
							{
								sAbsoluteOutputPath =
									System.IO.Path.GetDirectoryName(sAbsoluteOutputPath) + "\\" +
									System.IO.Path.GetFileNameWithoutExtension(m_qpSettings.Repository) +
									System.IO.Path.GetExtension(sAbsoluteOutputPath);
							}
							else // has to be one form in a repository
							{
								sAbsoluteOutputPath =
									System.IO.Path.GetDirectoryName(sAbsoluteOutputPath) + "\\" +
									m_qpSettings.Form +
									System.IO.Path.GetExtension(sAbsoluteOutputPath);
							}
						}

						job.PrinterName = m_qpSettings.OutputPrefix + ":" + sAbsoluteOutputPath;
					}

					job.RepositoryName = m_qpSettings.Repository;

					// TFF-based output sets only the repository; project and form are set for
					// repository forms.
					if (m_qpSettings.UsesRepositoryForm)
					{
						job.ProjectName = m_qpSettings.Project;
						if (m_qpSettings.Form != "")
						{
							job.FormName = m_qpSettings.Form;
						}
					}

					job.JobData = recordSet;

					job.Print();

					// Serial numbers are written only after Print returned; a failed update is
					// reported but the print is not undone.
					if (m_control.SerialsFolder != "")
					{
						if (!m_control.UpdateSerialNumbers())
						{
							MessageBox.Show(String.Format(Properties.Resources.ErrFileUpdateSerials, m_qpSettings.SerialDir,
														  Properties.Resources.fileSerials, m_control.LastError),
							  Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}

					if (m_qpSettings.AutoSaveData)
					{
						btnSavePrintData_Click(null, null);
					}

					// File output is opened with its associated application after printing.
					if (m_qpSettings.IsFileOutputType)
					{
						OpenDocument(sAbsoluteOutputPath);
					}
				}
				catch (TFORMerException tfe)
				{
					// Any print error rolls back the iRecords records built for this job.
					m_control.Rollback(iRecords);
					MessageBox.Show(String.Format(Properties.Resources.ErrTfGeneralError, tfe.Message, tfe.Source, tfe.Information, tfe.ToString()),
					 Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception ex)
				{
					m_control.Rollback(iRecords);
					MessageBox.Show(String.Format(Properties.Resources.ErrPrintExc, ex.ToString()),
					 Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				finally
				{
					if (m_control.SerialsFolder != "")
					{
						m_control.UnLockSerialFile();
					}
				}
			}

			// Empties the record set after the job, whether it succeeded or not.
			recordSet.Records.Clear();
		}

		private void cbMultiInputMode_Clicked(object sender, System.EventArgs e)
		{
			using (new Utilities.HourGlass())
			{
				// For a CheckBox, Checked already holds the new state when Click fires, so the
				// view stored in the settings follows the click.
				if (cbMultiInputMode.Checked)
				{
					m_qpSettings.DataView = QPSettings.DataViews.Table;
				}
				else
				{
					m_qpSettings.DataView = QPSettings.DataViews.SingleRecord;
				}

				UpdateInputForm();
			}
		}

		private void btn_Close_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void btnCommonSettings_Click(object sender, System.EventArgs e)
		{
			// Labels and input form are refreshed only when the dialog reports a change.
			m_commonSettings.StartPosition = FormStartPosition.CenterParent;
			m_commonSettings.ShowDialog(this);

			if (m_commonSettings.HasModifiedSettings)
			{
				UpdateLabel(UpdateAbleLables.eCommonSettings);
				UpdateInputForm();
			}
		}

		private void btnFormSettings_Click(object sender, System.EventArgs e)
		{
			m_formSettings.ShowDialog(this);

			// Saving the current print data happens before UpdateInputForm replaces m_control, so
			// the old mask's data is written.
			if (m_formSettings.SaveCurrentPrintData)
			{
				btnSavePrintData_Click(null, null);
			}

			if (m_formSettings.HasModifiedSettings)
			{
				UpdateLabel(UpdateAbleLables.eFormSettings);

				// A form change needs a new input mask, a new preview and a new check of the print
				// button.
				UpdateInputForm();
				CreatePreview();
				EnablePrintButton();
			}
		}

		private void btnOutputSettings_Click(object sender, System.EventArgs e)
		{
			m_outputSettings.ShowDialog(this);

			if (m_outputSettings.HasModifiedSettings)
			{
				// Output changes affect neither the input mask nor the preview.
				UpdateLabel(UpdateAbleLables.eOutputSettings);

				EnablePrintButton();
			}
		}

		private void newToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Unsaved changes are offered for saving first; Cancel or a failed save keeps the
			// current session.
			if (m_qpSettings.IsDirty)
			{
				if (!SaveSettings(true))
				{
					return;
				}
			}

			newSession("");
		}

		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_qpSettings.IsDirty)
			{
				if (!SaveSettings(true))
				{
					return;
				}
			}

			if (m_qpSettings.FileName.Length > 0)
			{
				openConfigFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(m_qpSettings.FileName);
			}
			else if (m_sDirRecentQP.Length > 0)
			{
				openConfigFileDialog.InitialDirectory = m_sDirRecentQP;
			}
			else
			{
				openConfigFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

			openConfigFileDialog.FileName = "";
			openConfigFileDialog.Filter = Properties.Resources.DlgFileOpenConfigFilter;
			openConfigFileDialog.Multiselect = false;

			DialogResult dlgResult = openConfigFileDialog.ShowDialog(this);

			// Choosing the file that is already loaded does nothing.
			if (dlgResult == DialogResult.OK && m_qpSettings.FileName != openConfigFileDialog.FileName)
			{
				newSession(openConfigFileDialog.FileName);
			}
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// With no file name yet, this still opens the Save dialog through SaveSettingsAs.
			SaveSettings(false);
		}

		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveSettingsAs("");
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		private void quickPrintHelpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			String sHelpDir = "";

			try
			{
				// The help folder is the default value of a key under HKLM; without the key it is
				// the documentation folder under the program folder. An ArgumentException leaves
				// the folder empty, so only the help file name is opened.
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Properties.Resources.RegKeyTFORMer + Properties.Resources.RegKeyHelpDir);
				if (rk != null)
				{
					sHelpDir = rk.GetValue("", "").ToString();
					rk.Close();
				}
				else
				{
					sHelpDir = Application.StartupPath + "\\" + Properties.Resources.dirDocumentation + "\\";
				}
			}
			catch (ArgumentException)
			{
				//do nothing; fail gracefully
			}

			sHelpDir += Properties.Resources.fileHelpMain;
			OpenDocument(sHelpDir);
		}

		private void tECITWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenDocument(Properties.Resources.urlWebsite);
		}

		private void licensingToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show(Properties.Resources.DlgLicensing, Properties.Resources.DlgCaptionInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void aboutQuickPrintToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AboutDialog aboutDialog = new AboutDialog();
			aboutDialog.StartPosition = FormStartPosition.CenterParent;
			aboutDialog.ShowDialog(this);
		}

    /// <summary>
    /// Loads the settings once the window is visible: the command-line file if one is set,
    /// otherwise the last file stored under HKCU, otherwise an untitled session.
    /// </summary>
    private void frmMain_Shown(object sender, EventArgs e)
    {
      if (m_sConfigFilePath.Length == 0)
      {
        try
        {
          Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Properties.Resources.RegKeyLastConfig);

          if (rk != null && rk.GetValue("LastConfiguration") != null)
          {
            // The path from the registry goes through newSession, which reports it as not found if
            // the file is gone.
            newSession(rk.GetValue("LastConfiguration").ToString());
          }
          else
          {
            newSession("");
          }

          // When the key is absent, rk is null; newSession("") has already run, and the
          // NullReferenceException from Close is absorbed by the first catch.
          rk.Close();
        }
        catch (System.NullReferenceException)
        {
          //GetValue returns null if key has not yet been set, thus no configurations are loaded
        }
        catch (Exception ex)
        {
          MessageBox.Show(String.Format(Properties.Resources.ErrRegistryAccess, ex.ToString()),
            Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      else
      {
        newSession(m_sConfigFilePath);
      }

      // Also runs when reading the registry failed, so the mode matches whatever settings are
      // loaded.
      ApplyMode();
    }

    private void ApplyMode()
    {
      // Printing mode locks out all configuration menu items, settings buttons, the view checkbox
      // and data saving; configuration mode enables them all.
      if (m_qpSettings.StartUpMode == QPSettings.StartUpModes.Printing)
      {
        menItemConf0ToolStripMenuItem.Enabled = false;
        menItemConf1ToolStripMenuItem.Enabled = false;
        menItemConf2ToolStripMenuItem.Enabled = false;
        cbMultiInputMode.Enabled = false;
        btnCommonSettings.Enabled = false;
        btnFormSettings.Enabled = false;
        btnOutputSettings.Enabled = false;
        btnSavePrintData.Enabled = false;
        printmodeToolStripMenuItem.Checked = true;
      }
      else
      {
        menItemConf0ToolStripMenuItem.Enabled = true;
        menItemConf1ToolStripMenuItem.Enabled = true;
        menItemConf2ToolStripMenuItem.Enabled = true;
        cbMultiInputMode.Enabled = true;
        btnCommonSettings.Enabled = true;
        btnFormSettings.Enabled = true;
        btnOutputSettings.Enabled = true;
        btnSavePrintData.Enabled = true;
        printmodeToolStripMenuItem.Checked = false;
      }
    }

    private void btnSavePrintData_Click(object sender, EventArgs e)
    {
      try
      {
        using (new Utilities.HourGlass())
        {
          // Data goes to the data file when one is configured, otherwise back into the
          // repository's project and form.
          if (m_qpSettings.UseDataFile)
          {
            if (!m_control.SaveData(m_qpSettings.DataFile))
            {
              MessageBox.Show(Properties.Resources.ErrInputUpdateFields, Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
          else
          {
            if (!m_control.SaveData(m_qpSettings.Repository, m_qpSettings.Project, m_qpSettings.Form))
            {
              MessageBox.Show(Properties.Resources.ErrInputUpdateFields, Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void btnSetToDefaultData_Click(object sender, EventArgs e)
    {
      // Acts on the current input mask only; settings are not touched.
      m_control.ResetToDefault();
    }

    private void printmodeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Toggles between the two startup modes and applies the new one at once; the mode is stored
      // in the settings, so it is saved with them.
      if (m_qpSettings.StartUpMode == QPSettings.StartUpModes.Printing)
      {
        m_qpSettings.StartUpMode = QPSettings.StartUpModes.Configuration;
      }
      else
      {
        m_qpSettings.StartUpMode = QPSettings.StartUpModes.Printing;
      }

      ApplyMode();
    }
    private void btnClearData_Click(object sender, EventArgs e)
    {
      // Clears the entries of the current mask without changing settings.
      m_control.ClearData();
    }
		
		#endregion

		/// <summary>
		/// IComparer for DataField objects that sorts by display order when set, then by caption,
		/// then by name.
		/// </summary>
		public class SortByDisplayOrder: System.Collections.IComparer
		{
			public int Compare(object obj1, object obj2)
			{
				DataField dfield1 = (DataField)obj1;
				DataField dfield2 = (DataField)obj2;

				// Keys are compared as strings, so display orders "10" and "9" sort with "10"
				// first.
				string sortBy1 = (dfield1.DisplayOrder == "" ?
					(dfield1.Caption == "" ? dfield1.Name : dfield1.Caption)
					: dfield1.DisplayOrder);
				string sortBy2 = (dfield2.DisplayOrder == "" ?
					(dfield2.Caption == "" ? dfield2.Name : dfield2.Caption)
					: dfield2.DisplayOrder);

				// String.CompareTo is culture-sensitive, so the order follows the current
				// culture's rules.
				return sortBy1.CompareTo(sortBy2);
			}
		}
	}
}
