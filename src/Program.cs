using System;
using System.Windows.Forms;

namespace TFORMerNET_QuickPrint
{
	/// <summary>
	/// Zusammenfassung für Program.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main(){		
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Any exception escaping the message loop is shown in a message box, and the
                // program ends after that.
                try {
                    Application.Run(new frmMain());
                } catch (Exception e) {
                    System.Windows.Forms.MessageBox.Show(e.ToString());
                }
		}
	}
}
