using System;
using System.IO;
using System.Windows.Forms;

namespace TFORMerNET_QuickPrint
{
    /// <summary>
    /// Handles all application-wide settings, e.g. data and serial folders
    /// and the user name.
    /// </summary>
    public partial class CommonSettings : Form
    {
        /// <summary>
        /// Application start-up modes
        /// </summary>
        public enum StartUpModes
        {
            /// <summary>
            /// Configuration mode = full access to all items of data and code structure
            /// </summary>
            Configuration = 0,
            /// <summary>
            /// Data input mode = only print without changing any data or setting
            /// </summary>
            Printing = 1
        };

        /// <summary>
        /// Handles all application-wide settings.
        /// </summary>
        private QPSettings m_rQPSettings;

        /// <summary>
        /// Specifies whether a setting has been modified during the call of this dialog.
        /// </summary>
        private bool m_bModifiedSettings;

        /// <summary>
        /// Specifies whether a setting has been modified during the call of this dialog.
        /// </summary>
        public bool HasModifiedSettings { get { return m_bModifiedSettings; } }

        /// <summary>
        /// Initializes a new instance of the CommonSettings class.
        /// </summary>
        public CommonSettings(QPSettings rQPSettings)
        {
            // The dialog keeps a reference to the caller's settings object, not a copy. The browse
            // buttons write into it at once, so a folder picked there stays set even if the dialog
            // is then cancelled.
            m_rQPSettings = rQPSettings;
            InitializeComponent();
            lblDirData.Text = Properties.Resources.lblDirData;
            lblDirSerials.Text = Properties.Resources.lblDirSerials;
            lblUser.Text = Properties.Resources.lblUser;

            btnConfirm.Text = Properties.Resources.btnOkay;
            btnCancel.Text = Properties.Resources.lblBtnCancel;

        }

        /// <summary>
        /// Handles the OnLoad event, initializes the window and all controls.
        /// </summary>
        /// <param name="sender">The object which has sent the event.</param>
        /// <param name="e">A System.EventArgs that contains no event information.</param>
        private void CommonSettings_Load(object sender, EventArgs e)
        {
            tbDirData.Text = m_rQPSettings.DataDir;
            tbSerials.Text = m_rQPSettings.SerialDir;
            btnConfigureSerials.Text = Properties.Resources.btnConfSerials;
            Text = Properties.Resources.DlgCaptionCommonSettings;
            tbUser.Text = m_rQPSettings.User;
            // Reset on every load so HasModifiedSettings only reflects the current showing of the
            // dialog.
            m_bModifiedSettings = false;
        }

        /// <summary>
        /// Handles the Click event for the serials directory selection.
        /// </summary>
        /// <param name="sender">The object which has sent the event.</param>
        /// <param name="e">A System.EventArgs that contains no event information.</param>
        private void btnSerials_Click(object sender, EventArgs e)
        {
            // Preselect the resolved absolute path, so the browser opens at the current folder
            // even when SerialDir is stored relative.
            chooseDirSerials.SelectedPath = m_rQPSettings.SerialDirFull;
            if (chooseDirSerials.ShowDialog() == DialogResult.OK && m_rQPSettings.SerialDir != chooseDirSerials.SelectedPath)
            {
                m_rQPSettings.SerialDir = chooseDirSerials.SelectedPath;
                tbSerials.Text = chooseDirSerials.SelectedPath;
                m_bModifiedSettings = true;
            }
        }

        /// <summary>
        /// Handles the Click event for the data input directory selection.
        /// </summary>
        /// <param name="sender">The object which has sent the event.</param>
        /// <param name="e">A System.EventArgs that contains no event information.</param>
        private void btnDirData_Click(object sender, EventArgs e)
        {
            chooseDirData.SelectedPath = m_rQPSettings.DataDirFull;
            if (chooseDirData.ShowDialog(this) == DialogResult.OK && tbDirData.Text != chooseDirData.SelectedPath)
            {
                m_rQPSettings.DataDir = chooseDirData.SelectedPath;
                tbDirData.Text = chooseDirData.SelectedPath;
                m_bModifiedSettings = true;
            }
        }

        /// <summary>
        /// Handles the Click event for the confirm button.
        /// </summary>
        /// <param name="sender">The object which has sent the event.</param>
        /// <param name="e">A System.EventArgs that contains no event information.</param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // An empty folder is accepted. Only a non-empty path that does not exist keeps the
            // dialog open, and the data folder is checked before the serials folder.
            if (tbDirData.Text.Length > 0 && Directory.Exists(tbDirData.Text) == false)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrDirNotFound,tbDirData.Text), Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (tbSerials.Text.Length > 0 && Directory.Exists(tbSerials.Text) == false)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrDirNotFound, tbSerials.Text), Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Write back only when a value differs, so confirming unchanged values leaves both
            // flags as they were.
            if (m_rQPSettings.User != tbUser.Text
                || m_rQPSettings.DataDir != tbDirData.Text
                || m_rQPSettings.SerialDir != tbSerials.Text)
            {
                m_rQPSettings.SerialDir = tbSerials.Text;
                m_rQPSettings.DataDir = tbDirData.Text;
                m_rQPSettings.User = tbUser.Text;
                m_bModifiedSettings = true;
            }
            // No DialogResult is set for this button, so callers learn whether anything changed
            // from HasModifiedSettings.
            Close();
        }
       
        /// <summary>
        /// Handles the Click event for the button used to edit the serial numbers.
        /// </summary>
        /// <param name="sender">The object which has sent the event.</param>
        /// <param name="e">A System.EventArgs that contains no event information.</param>
        private void btnConfigureSerials_Click(object sender, EventArgs e)
        {
            // The serials editor needs an existing folder. An empty box and a missing folder are
            // reported with different messages.
            if (tbSerials.Text.Length == 0)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrNoSerialsDir), Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (Directory.Exists(tbSerials.Text) == false)
            {
                MessageBox.Show(string.Format(Properties.Resources.ErrDirNotFound, tbSerials.Text), Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SerialsSettings dlg = new SerialsSettings(); 
            // Use the text box rather than the stored setting, so a folder typed but not yet
            // confirmed is the one being configured.
            dlg.SerialDir = tbSerials.Text;
            dlg.StartPosition = FormStartPosition.CenterParent;
            dlg.ShowDialog(this); 
            dlg.Dispose();
            // Set regardless of what happened in the serials dialog, because its changes are not
            // visible from here.
            m_bModifiedSettings = true;
        }
    };

}
