/*
 * Drives the common, serials, form and output settings dialogs by filling in their controls and
 * calling their confirm handlers. It then checks what reached the QPSettings object or the serials
 * file. Each dialog is shown before its controls are touched. Refused input is checked through the
 * messages that Helpers.Dismissing returns, together with the settings or files staying unchanged.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TFORMerNET_QuickPrint.Properties;
using Xunit;

namespace TFORMerNET_QuickPrint.Tests
{
	public class SettingsDialogTests
	{
		[Fact]
		public void CommonSettingsRefuseAMissingFolderAndStoreAChange()
		{
			string folder = Helpers.NewFolder();
			QPSettings settings = new QPSettings();
			CommonSettings dialog = new CommonSettings(settings);
			dialog.Show();
			Helpers.Get<TextBox>(dialog, "tbUser").Text = "ann";
			Helpers.Get<TextBox>(dialog, "tbSerials").Text = Path.Combine(folder, "missing");

			Assert.Equal(new[] { string.Format(Resources.ErrDirNotFound, Path.Combine(folder, "missing")) },
				Helpers.Dismissing(() => Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty)));
			Assert.NotEqual("ann", settings.User);
			Assert.False(dialog.HasModifiedSettings);

			Helpers.Get<TextBox>(dialog, "tbSerials").Text = folder;
			Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty);
			Assert.Equal("ann", settings.User);
			Assert.Equal(folder, settings.SerialDir);
			Assert.True(dialog.HasModifiedSettings);
			Assert.True(settings.IsDirty);

			// A folder browser that is cancelled leaves relative folders as they are.
			settings.SerialDir = "serials";
			settings.DataDir = "data";
			dialog = new CommonSettings(settings);
			dialog.Show();
			Helpers.Dismissing(() => Helpers.Call(dialog, "btnSerials_Click", null, EventArgs.Empty));
			Helpers.Dismissing(() => Helpers.Call(dialog, "btnDirData_Click", null, EventArgs.Empty));
			Assert.Equal("serials", settings.SerialDir);
			Assert.Equal("data", settings.DataDir);
			Assert.False(dialog.HasModifiedSettings);
		}

		/// <summary>
		/// Creates the serials dialog for a folder and returns it together with its grid, so tests
		/// can edit rows directly.
		/// </summary>
		private static SerialsSettings ShowSerials(string folder, out DataGridView grid)
		{
			SerialsSettings dialog = new SerialsSettings();
			dialog.SerialDir = folder;
			dialog.Show();
			grid = Helpers.Get<DataGridView>(dialog, "dg_Serials");
			return dialog;
		}

		[Fact]
		public void SerialsListedAndAddedAreWhatSerialFileReadsBack()
		{
			string folder;
			Helpers.NewRepository(out folder);
			DataGridView grid;
			SerialsSettings dialog = ShowSerials(folder, out grid);
			// The repository's serials file holds one entry, Serial, shown as name, current value
			// and step: 100 and 5.
			Assert.Equal(new object[] { "Serial", "100", "5" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));

			grid.Rows.Add("Lot", "7", "2");
			Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty);

			SerialFile file = new SerialFile();
			file.SerialDirectoryname = folder;
			Hashtable serials = file.GetEntries();
			// Exactly two entries: confirming writes the whole grid, both the existing row and the
			// added one.
			Assert.Equal(2, serials.Count);
			Assert.Equal(new ArrayList { "100", "5" }, serials["Serial"]);
			Assert.Equal(new ArrayList { "7", "2" }, serials["Lot"]);
		}

		[Fact]
		public void SerialsStartEmptyWithoutAFileAndOkCreatesIt()
		{
			string folder = Helpers.NewFolder();
			DataGridView grid = null;
			SerialsSettings dialog = null;
			// Without a serials file, the dialog shows one message and the grid has a single row.
			Assert.Single(Helpers.Dismissing(() => dialog = ShowSerials(folder, out grid)));
			Assert.Equal(1, grid.RowCount);

			grid.Rows.Add("Lot", "1", "1");
			Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty);
			SerialFile file = new SerialFile();
			file.SerialDirectoryname = folder;
			Assert.Equal(new ArrayList { "1", "1" }, file.GetEntries()["Lot"]);
		}

		[Fact]
		public void SerialsWithAnEmptyCellOrAStepThatIsNoWholeNumberAreRefused()
		{
			string folder;
			Helpers.NewRepository(out folder);
			string before = File.ReadAllText(Path.Combine(folder, "serials.xml"));
			DataGridView grid;
			SerialsSettings dialog = ShowSerials(folder, out grid);

			grid.Rows.Add("Lot", "7", "");
			Assert.Equal(new[] { string.Format(Resources.ErrSerialsEmptyCell_Row, 2) },
				Helpers.Dismissing(() => Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty)));
			// Column 2 is the step; 1.5 fills the cell but is not a whole number, so a different
			// message appears.
			grid[2, 1].Value = "1.5";
			Assert.Equal(new[] { string.Format(Resources.ErrSerialsInvalidCellInput_Row, 2) },
				Helpers.Dismissing(() => Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty)));
			Assert.Equal(before, File.ReadAllText(Path.Combine(folder, "serials.xml")));
		}

		[Fact]
		public void FormSettingsListTheRepositoryAndStoreTheChosenForm()
		{
			string folder;
			string repository = Helpers.NewRepository(out folder);
			QPSettings settings = new QPSettings();
			FormSettings dialog = new FormSettings(settings);
			dialog.Show();
			ComboBox projects = Helpers.Get<ComboBox>(dialog, "cbProjects");
			ComboBox forms = Helpers.Get<ComboBox>(dialog, "cbFormLayouts");

			// What the repository button does with the file chosen in its dialog.
			Helpers.Get<TextBox>(dialog, "tbRepository").Text = repository;
			Assert.True((bool)Helpers.Call(dialog, "RefreshForm"));
			// The repository lists the projects Shop and Empty, and the forms shown, Label and
			// Blank, are those of Shop.
			Assert.Equal(new object[] { "Shop", "Empty" }, projects.Items.Cast<object>());
			Assert.Equal(new object[] { "Label", "Blank" }, forms.Items.Cast<object>());

			// Only the form changes, so the project stays at the preselected Shop.
			forms.SelectedItem = "Blank";
			Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty);
			Assert.Equal(repository, settings.Repository);
			Assert.Equal("Shop", settings.Project);
			Assert.Equal("Blank", settings.Form);
			Assert.True(dialog.HasModifiedSettings);
		}

		[Fact]
		public void FormSettingsRefuseAProjectWithoutForms()
		{
			string folder;
			string repository = Helpers.NewRepository(out folder);
			QPSettings settings = new QPSettings();
			FormSettings dialog = new FormSettings(settings);
			dialog.Show();
			Helpers.Get<TextBox>(dialog, "tbRepository").Text = repository;
			Helpers.Call(dialog, "RefreshForm");
			Helpers.Get<ComboBox>(dialog, "cbProjects").SelectedItem = "Empty";
			Helpers.Call(dialog, "projectChanged", null, EventArgs.Empty);

			Assert.Equal(new[] { Resources.ErrTfNoProjectOrForm },
				Helpers.Dismissing(() => Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty)));
			Assert.Equal("", settings.Repository);
			Assert.Equal("", settings.Project);
		}

		[Fact]
		public void OutputKindSetsTheFileExtensionAndAPrinterKindStoresThePrinter()
		{
			QPSettings settings = new QPSettings();
			OutputSettings dialog = new OutputSettings(settings);
			dialog.Show();
			ComboBox kinds = Helpers.Get<ComboBox>(dialog, "cbOutput");
			TextBox file = Helpers.Get<TextBox>(dialog, "tbFilename");
			ComboBox printers = Helpers.Get<ComboBox>(dialog, "cbPrinters");

			file.Text = "/tmp/a.b/out.pdf";
			kinds.SelectedItem = Resources.cbOutputTypePNG;
			Helpers.Call(dialog, "outputChanged", null, EventArgs.Empty);
			// Only the last extension changes: the dot in the folder a.b is kept, and out.pdf
			// becomes out.png.
			Assert.Equal("/tmp/a.b/out.png", file.Text);
			Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty);
			Assert.Equal(QPSettings.OutputTypes.PNG, settings.OutputType);
			Assert.Equal("/tmp/a.b/out.png", settings.OutputPath);

			dialog = new OutputSettings(settings);
			dialog.Show();
			kinds = Helpers.Get<ComboBox>(dialog, "cbOutput");
			file = Helpers.Get<TextBox>(dialog, "tbFilename");
			printers = Helpers.Get<ComboBox>(dialog, "cbPrinters");
			kinds.SelectedItem = Resources.cbOutputTypeZebraPrinter;
			Helpers.Call(dialog, "outputChanged", null, EventArgs.Empty);
			Assert.True(printers.Visible);
			Assert.False(file.Visible);
			// A printer installed on the machine, chosen in the list.
			printers.SelectedIndex = printers.Items.Add("Labels");
			Helpers.Call(dialog, "btnConfirm_Click", null, EventArgs.Empty);
			Assert.Equal(QPSettings.OutputTypes.ZPL2Printer, settings.OutputType);
			Assert.Equal("Labels", settings.Printer);
			// The Zebra printer kind stores ZPL2Printer as the output type and ZPLPRINTER as the
			// output prefix.
			Assert.Equal("ZPLPRINTER", settings.OutputPrefix);
		}
	}
}
