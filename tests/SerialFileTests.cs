/*
 * Checks SerialFile directly against lock and serials files written by hand into a new folder. A
 * lock held elsewhere is refused and reported until UnLock removes it, and Update rewrites only
 * the entries it is given.
 */
using System.Collections;
using System.IO;
using TFORMerNET_QuickPrint.Properties;
using Xunit;

namespace TFORMerNET_QuickPrint.Tests
{
	public class SerialFileTests
	{
		[Fact]
		public void ALockHeldElsewhereIsRefusedWithItsUserAndMachineUntilUnLocked()
		{
			string folder = Helpers.NewFolder();
			File.WriteAllText(Path.Combine(folder, Resources.fileLock), "<User name='eve' machine='desk9'/>");
			SerialFile serials = new SerialFile();
			serials.SerialDirectoryname = folder;
			Hashtable info = new Hashtable();

			// Lock fails because the lock file already exists, and it fills info with the user and
			// machine attributes from that file.
			Assert.False(serials.Lock(info));
			Assert.Equal("eve", info["User"]);
			Assert.Equal("desk9", info["Machine"]);

			Assert.True(serials.UnLock());
			Assert.True(serials.Lock(new Hashtable()));
		}

		[Fact]
		public void UpdateWritesOnlyTheSerialsNamed()
		{
			string folder = Helpers.NewFolder();
			File.WriteAllText(Path.Combine(folder, Resources.fileSerials),
				"<NewDataSet><A><current>1</current><stepSize>1</stepSize></A><B><current>50</current><stepSize>10</stepSize></B></NewDataSet>");
			SerialFile serials = new SerialFile();
			serials.SerialDirectoryname = folder;

			// Each entry maps a name to its current value and its step, and A must stay at 1 and
			// 1.
			Assert.True(serials.Update(new Hashtable { { "B", new ArrayList { "70", "10" } } }));
			Hashtable read = serials.GetEntries();
			Assert.Equal(new ArrayList { "1", "1" }, read["A"]);
			Assert.Equal(new ArrayList { "70", "10" }, read["B"]);
		}
	}
}
