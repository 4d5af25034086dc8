/*
 * Drives the main window's input masks through reflection. The tests check the field order, the
 * record sets built from the grid, serial stepping and rollback, and saved, default and cleared
 * data. Each test starts from a new folder whose serial file begins at 100 with step 5, so
 * expected serials run 100, 105, 110. Message boxes are closed by Helpers.Dismissing, and their
 * texts are compared with resource strings.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TECIT.TFORMer;
using TFORMerNET_QuickPrint.Properties;
using Xunit;

namespace TFORMerNET_QuickPrint.Tests
{
	public class InputMaskTests
	{
		/// <summary>
		/// The grid belongs to whichever mask m_control holds at the moment, so callers fetch it
		/// again after switching modes.
		/// </summary>
		private static DataGridView Grid(frmMain main)
		{
			return Helpers.Get<DataGridView>(Helpers.Get<ucAbstractInputMask>(main, "m_control"), "dg_Records");
		}

		private static void SwitchToTableMode(frmMain main)
		{
			CheckBox tableMode = Helpers.Get<CheckBox>(main, "cbMultiInputMode");
			// Setting Checked raises no Click event, so the handler is called directly with the
			// box as sender.
			tableMode.Checked = true;
			Helpers.Call(main, "cbMultiInputMode_Clicked", tableMode, EventArgs.Empty);
		}

		[Fact]
		public void SingleMaskShowsFieldsInDisplayOrderWithTheSerialReadOnly()
		{
			string folder;
			DataGridView grid = Grid(Helpers.NewMainForm("Label", out folder));

			// Rows follow DisplayOrder (Serial 1, Price 2, Item 3) rather than file order. The
			// record-copies row and the print-copies row come last.
			Assert.Equal(new object[] { "Serial", "Price", "Item", Resources.DfColNameNumberOfCopies, Resources.DfColNamePrintCopies },
				grid.Rows.Cast<DataGridViewRow>().Select(r => r.HeaderCell.Value));
			// Cells are indexed column first: grid[0, 2] is the Item value.
			Assert.Equal("100", grid[0, 0].Value);
			Assert.True(grid[0, 0].ReadOnly);
			Assert.False(grid[0, 2].ReadOnly);
		}

		[Fact]
		public void SingleMaskMakesRecordAndPrintCopiesAndLeavesEmptyCellsOut()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			ucAbstractInputMask mask = Helpers.Get<ucAbstractInputMask>(main, "m_control");
			DataGridView grid = Grid(main);
			// Price is set to 12, there are 3 record copies, each printed twice, and Item is left
			// empty.
			grid[0, 1].Value = "12";
			grid[0, 3].Value = "3";
			grid[0, 4].Value = "2";

			JobDataRecordSet records = new JobDataRecordSet();
			// The three records carry serials 100, 105 and 110. Item is absent from the data, and
			// with ReuseValues on the job fills it from the previous record or from the field
			// default.
			Assert.Equal(3, mask.BuildRecordSet(records));
			Assert.Equal(3, records.Records.Count);
			Assert.All(records.Records, r => Assert.Equal(2, r.NumberOfCopies));
			Assert.Equal(new[] { "100", "105", "110" }, records.Records.Select(r => r.Data["Serial"]));
			Assert.Equal("12", records.Records[0].Data["Price"]);
			Assert.False(records.Records[0].Data.ContainsKey("Item"));
			Assert.True(records.ReuseValues);
		}

		[Fact]
		public void SingleMaskRefusesACopyCountOutsideOneToTenThousand()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			ucAbstractInputMask mask = Helpers.Get<ucAbstractInputMask>(main, "m_control");
			// 10001 is one above the allowed maximum, so exactly one range message appears and
			// BuildRecordSet returns -1.
			Grid(main)[0, 4].Value = "10001";

			int result = 0;
			Assert.Equal(new[] { string.Format(Resources.ErrTfValueOutOfRange, Resources.DfColNamePrintCopies, "1", "10.000", "") },
				Helpers.Dismissing(() => result = mask.BuildRecordSet(new JobDataRecordSet())));
			Assert.Equal(-1, result);
		}

		[Fact]
		public void TableModeContinuesTheSerialsDownTheRowsByTheirRecordCopies()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			SwitchToTableMode(main);
			ucAbstractInputMask mask = Helpers.Get<ucAbstractInputMask>(main, "m_control");
			Assert.IsType<ucMultipleInputMask>(mask);
			DataGridView grid = Grid(main);
			Assert.Equal(new[] { "Serial", "Price", "Item" }, grid.Columns.Cast<DataGridViewColumn>().Take(3).Select(c => c.Name));

			// The serials start blank and the mask fills them in. After row one gets 3 record
			// copies, row two's serial moves from 105 to 115, which is 100 plus 3 times step 5.
			grid.Rows.Add("", "1", "Cup", "1", "1");
			grid.Rows.Add("", "2", "Mug", "1", "1");
			grid[3, 0].Value = "3";
			Assert.Equal(new object[] { "100", "115" }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.Cells[0].Value));

			JobDataRecordSet records = new JobDataRecordSet();
			Assert.Equal(4, mask.BuildRecordSet(records));
			Assert.Equal(new[] { "100", "105", "110", "115" }, records.Records.Select(r => r.Data["Serial"]));
			Assert.Equal("Mug", records.Records[3].Data["Item"]);
		}

		[Fact]
		public void RollbackAfterAFailedPrintPutsTheSerialsBackInBothMasks()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			string serials = File.ReadAllText(Path.Combine(folder, "serials.xml"));
			QPSettings settings = Helpers.Get<QPSettings>(main, "m_qpSettings");
			// An output folder that does not exist makes the print fail, and afterwards the mask's
			// serial must still be 100.
			settings.OutputPath = Path.Combine(folder, "missing", "out.txt");
			Grid(main)[0, 3].Value = "3";
			Assert.Equal(new[] { string.Format(Resources.ErrDirNotFound, Path.Combine(folder, "missing")) },
				Helpers.Dismissing(() => Helpers.Call(main, "btn_print_Click", null, EventArgs.Empty)));
			Hashtable formSerials = Helpers.Get<Hashtable>(Helpers.Get<ucAbstractInputMask>(main, "m_control"), "m_formSerials");
			Assert.Equal("100", ((ArrayList)formSerials["Serial"])[0]);

			settings.OutputPath = Path.Combine(folder, "out.txt");
			SwitchToTableMode(main);
			Grid(main).Rows.Add("", "1", "Cup", "4", "1");
			// Without the repository the table-mode print fails with one message. The serial file
			// must then be unchanged and the lock file gone.
			File.Delete(Path.Combine(folder, "shop.tfr"));

			Assert.Single(Helpers.Dismissing(() => Helpers.Call(main, "btn_print_Click", null, EventArgs.Empty)));
			formSerials = Helpers.Get<Hashtable>(Helpers.Get<ucAbstractInputMask>(main, "m_control"), "m_formSerials");
			Assert.Equal("100", ((ArrayList)formSerials["Serial"])[0]);
			Assert.Equal(serials, File.ReadAllText(Path.Combine(folder, "serials.xml")));
			Assert.False(File.Exists(Path.Combine(folder, Resources.fileLock)));
		}

		[Fact]
		public void SavedPrintDataComesBackDefaultsAreSetAndClearKeepsSerialsAndCopies()
		{
			string folder;
			frmMain main = Helpers.NewMainForm("Label", out folder);
			DataGridView grid = Grid(main);
			grid[0, 2].Value = "Cup";
			grid[0, 4].Value = "3";
			Helpers.Call(main, "btnSavePrintData_Click", null, EventArgs.Empty);

			DataGridView reopened = Grid(Helpers.NewMainForm(Path.Combine(folder, "shop.tfr"), folder, "Label"));
			Assert.Equal("Cup", reopened[0, 2].Value);

			// Defaults restore 9, Box and copy counts of "1" while keeping serial 100. Clearing
			// empties the fields and sets both copy counts to the integer 1.
			Helpers.Call(main, "btnSetToDefaultData_Click", null, EventArgs.Empty);
			Assert.Equal(new object[] { "100", "9", "Box", "1", "1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

			Helpers.Call(main, "btnClearData_Click", null, EventArgs.Empty);
			Assert.Equal(new object[] { "100", null, null, 1, 1 }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
		}
	}
}
