/*
 * Exercises the main window by calling its private handlers and reading its fields by name through
 * Helpers, against folders and a repository that Helpers sets up. Most tests build their own
 * frmMain, set QPSettings or grid cells directly, call the handler a menu item or button would
 * call, and then check the settings, the window caption, the preview controls or the files written
 * to the folder. Calls that raise dialogs run inside Helpers.Dismissing, and some tests compare
 * the texts it returns with resource strings. The help test writes a key under HKEY_LOCAL_MACHINE
 * and removes it in a finally block.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TFORMerNET_QuickPrint.Properties;
using Xunit;

namespace TFORMerNET_QuickPrint.Tests
{
	public class MainWindowTests
	{
		/// <summary>
		/// Saves with Save As and then with plain Save, reopens the file through newSession in a
		/// second window, and checks that every field set below survives. It also checks that the
		/// reopened settings count as unchanged and that the caption names the file.
		/// </summary>
		[Fact]
		public void SaveThenOpenBringsBackEverySettingAndNamesTheFile()
		{
			string folder;
			string repository = Helpers.NewRepository(out folder);
			string config = Path.Combine(folder, "shop.xml");
			frmMain main = Helpers.NewMainForm();
			// The window's own settings object is edited in place, so the save calls below write
			// these values without any settings dialog.
			QPSettings settings = Helpers.Get<QPSettings>(main, "m_qpSettings");
			settings.User = "ann";
			settings.DataDir = Path.Combine(folder, "data");
			settings.SerialDir = folder;
			settings.Repository = repository;
			settings.Project = "Shop";
			settings.Form = "Label";
			settings.AutoSaveData = false;
			settings.UseDataFile = true;
			settings.DataFile = Path.Combine(folder, "records.xml");
			settings.OutputType = QPSettings.OutputTypes.PNG;
			settings.OutputPath = Path.Combine(folder, "out.png");
			settings.DataView = QPSettings.DataViews.Table;
			settings.StartUpMode = QPSettings.StartUpModes.Printing;

			// Save As with the file chosen in its dialog, then Save into the same file.
			Assert.True((bool)Helpers.Call(main, "SaveSettingsAs", config));
			// Changed after Save As, so the value read back proves the later plain Save wrote into
			// the same file.
			settings.User = "bob";
			Helpers.Call(main, "saveToolStripMenuItem_Click", null, EventArgs.Empty);

			// Open with the file chosen in its dialog.
			frmMain opened = Helpers.NewMainForm();
			Helpers.Call(opened, "newSession", config);
			QPSettings read = Helpers.Get<QPSettings>(opened, "m_qpSettings");
			Assert.Equal("bob", read.User);
			Assert.Equal(Path.Combine(folder, "data"), read.DataDir);
			Assert.Equal(folder, read.SerialDir);
			Assert.Equal(repository, read.Repository);
			Assert.Equal("Shop", read.Project);
			Assert.Equal("Label", read.Form);
			Assert.False(read.AutoSaveData);
			Assert.True(read.UseDataFile);
			Assert.Equal(Path.Combine(folder, "records.xml"), read.DataFile);
			Assert.Equal(QPSettings.OutputTypes.PNG, read.OutputType);
			Assert.Equal(Path.Combine(folder, "out.png"), read.OutputPath);
			Assert.Equal(QPSettings.DataViews.Table, read.DataView);
			Assert.Equal(QPSettings.StartUpModes.Printing, read.StartUpMode);
			// A freshly opened configuration must count as unchanged.
			Assert.False(read.IsDirty);
			// The caption comes from the resource format with the file name first and its folder
			// second, here shop.xml and the test folder.
			Assert.Equal(string.Format(Resources.DlgCaptionMainFrame, "shop.xml", folder), opened.Text);

			// Folders saved relative to the configuration's folder come back as they are.
			settings.DataDir = "data";
			settings.SerialDir = "data";
			// The first window saves again and the second reads the file afresh, so neither side
			// may turn the relative "data" into an absolute path.
			Helpers.Call(main, "saveToolStripMenuItem_Click", null, EventArgs.Empty);
			Helpers.Call(opened, "newSession", config);
			read = Helpers.Get<QPSettings>(opened, "m_qpSettings");
			Assert.Equal("data", read.DataDir);
			Assert.Equal("data", read.SerialDir);
		}

		/// <summary>
		/// Shows a window twice: once with a configuration path set beforehand, which must be the
		/// one opened, and once without, which must open the configuration saved most recently.
		/// </summary>
		[Fact]
		public void StartOpensTheGivenConfigurationElseTheLastOneSaved()
		{
			string folder = Helpers.NewFolder();
			frmMain main = Helpers.NewMainForm();
			Helpers.Call(main, "SaveSettingsAs", Path.Combine(folder, "given.xml"));
			// Saved second, so last.xml is the file the fallback must pick.
			Helpers.Call(main, "SaveSettingsAs", Path.Combine(folder, "last.xml"));

			frmMain given = Helpers.NewMainForm();
			// Set before frmMain_Shown runs, because that handler decides which file to open.
			Helpers.Set(given, "m_sConfigFilePath", Path.Combine(folder, "given.xml"));
			Helpers.Call(given, "frmMain_Shown", given, EventArgs.Empty);
			Assert.Equal(Path.Combine(folder, "given.xml"), Helpers.Get<QPSettings>(given, "m_qpSettings").FileName);

			frmMain last = Helpers.NewMainForm();
			Helpers.Call(last, "frmMain_Shown", last, EventArgs.Empty);
			Assert.Equal(Path.Combine(folder, "last.xml"), Helpers.Get<QPSettings>(last, "m_qpSettings").FileName);
		}

		/// <summary>
		/// Saves a named configuration, starts a new session, then changes a setting and tries to
		/// close the window.
		/// </summary>
		[Fact]
		public void NewStartsAnUntitledSessionAndClosingWithChangesAsks()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			Helpers.Call(main, "SaveSettingsAs", Path.Combine(folder, "shop.xml"));

			Helpers.Call(main, "newToolStripMenuItem_Click", null, EventArgs.Empty);
			// After New, the caption ends with the untitled name and the repository is emptied, so
			// nothing of shop.xml remains.
			Assert.EndsWith(Resources.fileConfigUntitled, main.Text);
			Assert.Equal("", Helpers.Get<QPSettings>(main, "m_qpSettings").Repository);

			// Editing the settings directly leaves the session with unsaved changes, which is what
			// makes closing ask.
			Helpers.Get<QPSettings>(main, "m_qpSettings").User = "changed";
			FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
			// Exactly one prompt appears, the save-changes question, and the close ends up
			// cancelled, as checked below.
			Assert.Equal(new[] { Resources.DlgSaveChanges },
				Helpers.Dismissing(() => Helpers.Call(main, "frmMain_FormClosing", main, closing)));
			Assert.True(closing.Cancel);
		}

		/// <summary>
		/// The preview is an image while the form file exists, and becomes a text box naming that
		/// file once it is gone.
		/// </summary>
		[Fact]
		public void PreviewShowsTheFirstPageOrSaysWhyNot()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			PictureBox preview = Helpers.Get<PictureBox>(main, "imgPreview");
			TextBox failed = Helpers.Get<TextBox>(main, "tbPreviewFailed");
			Assert.True(preview.Visible);
			Assert.False(failed.Visible);
			// The rendered first page of the Label form is taller than it is wide.
			using (Image image = Image.FromFile(preview.ImageLocation))
				Assert.True(image.Height > image.Width);

			// Deleting the form file and rebuilding the preview drives the failure path, whose
			// message must name the missing file.
			File.Delete(Path.Combine(folder, "shop.tfr"));
			Helpers.Call(main, "CreatePreview");
			Assert.False(preview.Visible);
			Assert.True(failed.Visible);
			Assert.Contains("shop.tfr", failed.Text);
		}

		/// <summary>
		/// Blank uses no fields, so table input is turned off and the input grid holds a single
		/// row.
		/// </summary>
		[Fact]
		public void FormWithoutUsedFieldsOffersNoTableModeAndPrintsItsName()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Blank", out folder);
			Assert.False(Helpers.Get<CheckBox>(main, "cbMultiInputMode").Enabled);
			ucAbstractInputMask mask = Helpers.Get<ucAbstractInputMask>(main, "m_control");
			Assert.Equal(1, Helpers.Get<DataGridView>(mask, "dg_Records").RowCount);

			Helpers.Dismissing(() => Helpers.Call(main, "btn_print_Click", null, EventArgs.Empty));
			// The text output holds one page whose content is only the form name.
			Assert.Equal(new[] { "--- Page 1 ---", "Blank" }, File.ReadAllLines(Path.Combine(folder, "out.txt")));
		}

		/// <summary>
		/// Two record copies times two print copies give four pages, and the Serial value, which
		/// starts at 100 with step 5, advances once for each record copy.
		/// </summary>
		[Fact]
		public void PrintWritesEveryRecordCopyAndAdvancesTheSerials()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			DataGridView grid = Helpers.Get<DataGridView>(Helpers.Get<ucAbstractInputMask>(main, "m_control"), "dg_Records");
			// Rows: Serial, Price, Item, record copies, print copies.
			grid[0, 2].Value = "Cup";
			// Record copies set to 2 and print copies to 2, which gives the four pages counted
			// below.
			grid[0, 3].Value = "2";
			grid[0, 4].Value = "2";

			Helpers.Dismissing(() => Helpers.Call(main, "btn_print_Click", null, EventArgs.Empty));

			// Splitting on the page marker with empty entries removed leaves one entry per page.
			string[] pages = File.ReadAllText(Path.Combine(folder, "out.txt")).Split(new[] { "--- Page " }, StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal(4, pages.Length);
			// The second page still shows 100 and the third shows 105, so print copies repeat a
			// serial and each record copy steps it by 5. After two record copies, both the serials
			// file and the grid hold 110.
			Assert.Contains("Serial: 100", pages[1]);
			Assert.Contains("Serial: 105", pages[2]);
			Assert.Contains("Item: Cup", pages[3]);
			Assert.Contains("Price: 9", pages[3]);
			SerialFile serials = new SerialFile();
			serials.SerialDirectoryname = folder;
			Assert.Equal("110", ((ArrayList)serials.GetEntries()["Serial"])[0]);
			Assert.Equal("110", grid[0, 0].Value);
			// After printing, the lock file in the serials folder is gone and the printed records
			// are stored as Label_QP.xml under data/Shop.
			Assert.False(File.Exists(Path.Combine(folder, Resources.fileLock)));
			Assert.True(File.Exists(Path.Combine(folder, "data", "Shop", "Label_QP.xml")));
		}

		/// <summary>
		/// Print mode toggles: the first click disables the settings buttons, the table-mode check
		/// box and the configuration menu item and checks the print-mode item, and the second click
		/// enables them again.
		/// </summary>
		[Fact]
		public void PrintModeLocksTheSettingsAndUnlocksThemAgain()
		{
			frmMain main = Helpers.NewMainForm();
			string[] locked = { "btnCommonSettings", "btnFormSettings", "btnOutputSettings", "btnSavePrintData", "cbMultiInputMode" };
			Helpers.Call(main, "printmodeToolStripMenuItem_Click", null, EventArgs.Empty);
			foreach (string name in locked)
				Assert.False(Helpers.Get<Control>(main, name).Enabled, name);
			Assert.False(Helpers.Get<ToolStripMenuItem>(main, "menItemConf1ToolStripMenuItem").Enabled);
			Assert.True(Helpers.Get<ToolStripMenuItem>(main, "printmodeToolStripMenuItem").Checked);

			Helpers.Call(main, "printmodeToolStripMenuItem_Click", null, EventArgs.Empty);
			foreach (string name in locked)
				Assert.True(Helpers.Get<Control>(main, name).Enabled, name);
			Assert.True(Helpers.Get<ToolStripMenuItem>(main, "menItemConf1ToolStripMenuItem").Enabled);
		}

		/// <summary>
		/// The test needs rights to create this key under HKEY_LOCAL_MACHINE, and it deletes the
		/// key whatever the outcome.
		/// </summary>
		[Fact]
		public void HelpOpensThePageInTheFolderTheRegistryNames()
		{
			// The trailing slash matters, because the expected text is the folder followed
			// directly by the help file name.
			string folder = Helpers.NewFolder() + "/";
			string key = Resources.RegKeyTFORMer + Resources.RegKeyHelpDir;
			using (Microsoft.Win32.RegistryKey help = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(key))
				help.SetValue("", folder);
			try
			{
				frmMain main = Helpers.NewMainForm();
				// One dialog is expected, and its text holds the help page path followed by a
				// space.
				Assert.Contains(folder + Resources.fileHelpMain + " ", Assert.Single(
					Helpers.Dismissing(() => Helpers.Call(main, "quickPrintHelpToolStripMenuItem_Click", null, EventArgs.Empty))));
			}
			finally
			{
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(key);
			}
		}

		[Fact]
		public void AboutShowsTheSplashAndContactTexts()
		{
			using (AboutDialog about = new AboutDialog())
			{
				about.Show();
				Assert.Equal(Resources.DlgCaptionAbout, about.Text);
				string texts = "";
				foreach (Control control in about.Controls)
				{
					texts += control.Text + "\n";
					// Any picture box on the about box must have an image loaded.
					if (control is PictureBox)
						Assert.NotNull(((PictureBox)control).Image);
				}
				Assert.Contains(Resources.lblCopyright, texts);
				Assert.Contains(Resources.lblContactInformation, texts);
				Assert.Contains(Resources.lblContactAddress, texts);
			}
		}
	}
}
