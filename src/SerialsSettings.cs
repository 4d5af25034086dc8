/*
 * Lets the user view and edit the serial numbers kept in one XML file. On load it points a
 * SerialFile at SerialDir, reads the entries and fills a three-column grid sorted by name. On
 * confirm it checks every row and writes the grid back as a DataSet with one table per serial.
 * SerialDir must be set before the form loads, because the load handler copies it into the
 * SerialFile. Cancel closes without writing.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace TFORMerNET_QuickPrint
{
	/// <summary>
	/// Edits the serial numbers of SerialDir + fileSerials: one table a serial, named after its data
	/// field, with the columns current and stepSize, as SerialFile reads them.
	/// </summary>
	public class SerialsSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dg_Serials;
		private System.Windows.Forms.DataGridViewTextBoxColumn colDataField;
		private System.Windows.Forms.DataGridViewTextBoxColumn colCurrent;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStepSize;
		private System.Windows.Forms.Button btnConfirm;
		private System.Windows.Forms.Button btnCancel;

		private SerialFile m_serialFile = new SerialFile();
		private string m_sSerialDir = "";

		/// <summary>
		/// Folder holding the serial file.
		/// </summary>
		public string SerialDir
		{
			get { return m_sSerialDir; }
			set { m_sSerialDir = value; }
		}

		public SerialsSettings()
		{
			InitializeComponent();

			Text = Properties.Resources.DlgCaptionSerialSettings;
			colDataField.HeaderText = Properties.Resources.dg_Serials_DataField_HeaderText;
			colDataField.ToolTipText = Properties.Resources.dg_Serials_DataField_Tooltip;
			colCurrent.HeaderText = Properties.Resources.dg_Serials_Current_HeaderText;
			colCurrent.ToolTipText = Properties.Resources.dg_Serials_Current_Tooltip;
			colStepSize.HeaderText = Properties.Resources.dg_Serials_StepSize_HeaderText;
			colStepSize.ToolTipText = Properties.Resources.dg_Serials_StepSize_Tooltip;
			btnConfirm.Text = Properties.Resources.btnOkay;
			btnCancel.Text = Properties.Resources.lblBtnCancel;
		}

		private string SerialFilePath
		{
			// The directory and file names are joined as they are, with no separator inserted
			// here.
			get { return m_serialFile.SerialDirectoryname + m_serialFile.SerialFilename; }
		}

		private void SerialsSettings_Load(object sender, EventArgs e)
		{
			dg_Serials.Rows.Clear();
			m_serialFile.SerialDirectoryname = m_sSerialDir;
			// Without a file the grid stays empty, and confirming then creates the file from the
			// rows typed in.
			if (!File.Exists(SerialFilePath))
			{
				MessageBox.Show(string.Format(Properties.Resources.ErrSerialsNoFileFound, SerialFilePath),
					Properties.Resources.DlgCaptionInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			Hashtable serials = m_serialFile.GetEntries();
			string sError = m_serialFile.LastError;
			// A read error is reported, but loading goes on and lists whatever entries GetEntries
			// returned.
			if (sError.Length > 0)
			{
				MessageBox.Show(string.Format(Properties.Resources.ErrSerialsReading, SerialFilePath, sError),
					Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			ArrayList names = new ArrayList(serials.Keys);
			names.Sort();
			foreach (string sName in names)
			{
				// Index 0 holds the current value and index 1 the step size, matching the grid's
				// column order.
				ArrayList serial = (ArrayList)serials[sName];
				dg_Serials.Rows.Add(sName, serial[0], serial[1]);
			}
		}

		private void btnConfirm_Click(object sender, EventArgs e)
		{
			DataSet dataSet = new DataSet();
			foreach (DataGridViewRow row in dg_Serials.Rows)
			{
				if (row.IsNewRow)
					continue;

				string[] values = new string[3];
				// A blank cell stops the save and reports the 1-based row number. The file is
				// written only after every row has passed.
				for (int c = 0; c < 3; c++)
				{
					values[c] = row.Cells[c].Value == null ? "" : row.Cells[c].Value.ToString().Trim();
					if (values[c].Length == 0)
					{
						MessageBox.Show(string.Format(Properties.Resources.ErrSerialsEmptyCell_Row, row.Index + 1),
							Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				long number;
				// Both numbers must be invariant-culture integers: "100" and "-5" pass, while
				// "1.5" and "1,000" fail. The parsed value is dropped, and the trimmed text is
				// what gets stored.
				if (!long.TryParse(values[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ||
					!long.TryParse(values[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				{
					MessageBox.Show(string.Format(Properties.Resources.ErrSerialsInvalidCellInput_Row, row.Index + 1),
						Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				// If two rows name the same data field, Tables.Add throws a
				// DuplicateNameException.
				DataTable table = dataSet.Tables.Add(values[0]);
				table.Columns.Add("current");
				table.Columns.Add("stepSize");
				table.Rows.Add(values[1], values[2]);
			}

			// WriteXml replaces the whole file, so serials removed from the grid disappear from
			// it. The default DataSet name makes the root element NewDataSet, with each serial as
			// an element holding current and stepSize.
			dataSet.WriteXml(SerialFilePath);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			this.dg_Serials = new System.Windows.Forms.DataGridView();
			this.colDataField = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colCurrent = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStepSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnConfirm = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dg_Serials)).BeginInit();
			this.SuspendLayout();
			// 
			// dg_Serials
			// 
			this.dg_Serials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dg_Serials.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dg_Serials.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dg_Serials.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.colDataField,
				this.colCurrent,
				this.colStepSize});
			this.dg_Serials.Location = new System.Drawing.Point(5, 5);
			this.dg_Serials.Name = "dg_Serials";
			this.dg_Serials.Size = new System.Drawing.Size(416, 200);
			this.dg_Serials.TabIndex = 0;
			// 
			// colDataField
			// 
			this.colDataField.Name = "colDataField";
			// 
			// colCurrent
			// 
			this.colCurrent.Name = "colCurrent";
			// 
			// colStepSize
			// 
			this.colStepSize.Name = "colStepSize";
			// 
			// btnConfirm
			// 
			this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnConfirm.Location = new System.Drawing.Point(136, 211);
			this.btnConfirm.Name = "btnConfirm";
			this.btnConfirm.Size = new System.Drawing.Size(74, 23);
			this.btnConfirm.TabIndex = 1;
			this.btnConfirm.UseVisualStyleBackColor = true;
			this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 211);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(74, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// SerialsSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(426, 240);
			this.Controls.Add(this.dg_Serials);
			this.Controls.Add(this.btnConfirm);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.Name = "SerialsSettings";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.SerialsSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.dg_Serials)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
