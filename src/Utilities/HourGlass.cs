using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace TFORMerNET_QuickPrint.Utilities
{
	// Simple class to show/hide the hourglass.  Create an instance of the 
	// class to show it.  When the instance is disposed the 
	// hourglass is hidden again.
	//
	class HourGlass : System.IDisposable
	{
		/// <summary>
		/// Enabled is a single static flag with no count, so disposing a nested instance clears the
		/// wait cursor while an outer one is still alive.
		/// </summary>
		public HourGlass()  {  Enabled = true;  }
		public void Dispose()  { Enabled = false; }
		public static bool Enabled
		{
			get  { return Application.UseWaitCursor;  }
			set
			{
				if(value == Application.UseWaitCursor)
					return;

				Application.UseWaitCursor = value;
				Form f = Form.ActiveForm;

				// Makes the active form update its cursor now, instead of on the next mouse move.
				if(f != null && f.Handle != IntPtr.Zero)
					SendMessage(f.Handle, WM_SETCURSOR, f.Handle, (IntPtr)HTCLIENT );
			}
		}

		[DllImport("user32.dll")]  private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);
		private const int WM_SETCURSOR = 0x0020, HTCLIENT = 0x0001;
	}

}
