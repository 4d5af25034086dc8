/*
 * Shows a grid in which each row is one print record and each column is a data field that the form
 * layout marks as used, followed by a record-copies column and a print-copies column.
 * ShowDataFields builds the columns, fills them through LoadData, and locks every column whose
 * name has a serial entry, seeding it with that entry's first value. While the user edits, the
 * DefaultValuesNeeded, CellValueChanged and RowsRemoved handlers keep the serial columns counting
 * up row by row, largely through UpdateInputMask. BuildRecordSet turns each filled row into
 * records expanded by MakeCopies, and SaveData/LoadData keep one row in an XML "FormData" table of
 * Name/Value pairs. ShowDataFields has to run first, because the other methods look up the columns
 * and m_formSerials that it creates.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using TECIT.TFORMer;

namespace TFORMerNET_QuickPrint {
    /// <summary>
    /// this class should contain all the stuff needed for multiple data input
    /// </summary>
    public class ucMultipleInputMask : ucAbstractInputMask {
        /// <summary>
        /// One record per row; the grid keeps its new-row placeholder at the end, which is why
        /// BuildRecordSet stops at RowCount - 1 and SaveData reads RowCount - 2.
        /// </summary>
        protected System.Windows.Forms.DataGridView dg_Records;
        private System.ComponentModel.IContainer components;

        public ucMultipleInputMask() {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the index of the last column, which is the number of used fields plus one. For
        /// example, 3 used fields give 5 columns (indexes 0-2 for the fields, 3 for record copies,
        /// 4 for print copies) and a return of 4.
        /// </summary>
        public override int ShowDataFields(Repository repo, Project proj, FormLayout fl, string sDataFile) {

            // clear
            dg_Records.Columns.Clear();
            // The rows are emptied here so that LoadData below starts from an empty grid.
            dg_Records.Rows.Clear();
            dg_Records.CellBorderStyle = DataGridViewCellBorderStyle.Single;

            //load up the data field names and captions.
            ArrayList dataFields = new ArrayList();
            // Only fields marked dfUsed get a column, so after sorting, column i belongs to
            // dataFields[i] for every i below dfCount.
            int dfCount = 0;
            for (DataField df = proj.FirstDataField; df != null; df = df.Next) {
                DataFieldUsage dfUsage = fl.GetDataFieldUsage(df.Name);
                if (dfUsage == DataFieldUsage.dfUsed) {
                    // Columns are added unnamed here and named only after the sort, so their
                    // left-to-right order follows display order instead of project order.
                    dg_Records.ColumnCount++;
                    dataFields.Add(df);
                    dfCount++;
                }
            }
            // add a column for the number of copies
            dg_Records.ColumnCount++;
            
            // sort the data fields by order
            dataFields.Sort(new frmMain.SortByDisplayOrder());

            // c is declared outside the loop because it must still hold dfCount afterwards, the
            // index of the record-copies column.
            int c = 0;
            for (c = 0; c < dfCount; ++c) {
                DataField df = (DataField)dataFields[c];
                // When a field has an empty caption, its name is used as the header.
                string df_Caption = (df.Caption == "") ? df.Name : df.Caption;
                dg_Records.Columns[c].ToolTipText = (df.Description == "") ? Properties.Resources.DfTooltipNoDescription : df.Description;
                dg_Records.Columns[c].HeaderText = df_Caption;
                dg_Records.Columns[c].Name = df.Name;
                // Tag holds the field name, and BuildRecordSet, SaveData and LoadData key the
                // values by Tag rather than by header text.
                dg_Records.Columns[c].Tag = df.Name;
                // The field's default value is kept in DefaultCellStyle.Tag so that ResetToDefault
                // can write it back into editable cells.
                dg_Records.Columns[c].DefaultCellStyle.Tag = df.DefaultValue;
            }

            // add the special column for the copies
            dg_Records.Columns[c].HeaderText = Properties.Resources.DfColNameNumberOfCopies;
            // The record-copies column defaults to 1, and the same default is stored in
            // DefaultCellStyle.Tag for ResetToDefault.
            dg_Records.Columns[c].Name = sRecordCopyFieldName;
            dg_Records.Columns[c].Width = 116;
            dg_Records.Columns[c].Tag = sRecordCopyFieldName;
            dg_Records.Columns[c].ToolTipText = Properties.Resources.DfTooltipNumberOfCopies;
            dg_Records.Columns[c].DefaultCellStyle.Tag = 1;
            // Edits in the record-copies column shift the serials of every later row, so the
            // handler below renumbers them.
            dg_Records.CellValueChanged += new DataGridViewCellEventHandler(dg_Records_CellValueChanged);
            // add a column for the print copies
            dg_Records.ColumnCount++;
            // c moves to dfCount + 1, the print-copies column that was just added.
            c++;
            dg_Records.Columns[c].HeaderText = Properties.Resources.DfColNamePrintCopies;
            dg_Records.Columns[c].Name = sPrintCopyFieldName;
            dg_Records.Columns[c].Width = 116;
            dg_Records.Columns[c].Tag = sPrintCopyFieldName;
            dg_Records.Columns[c].ToolTipText = Properties.Resources.DfTooltipPrintCopies;
            dg_Records.Columns[c].DefaultCellStyle.Tag = 1;

            //load up the data (static)
            LoadData(sDataFile);

            // hashtable with the serials and its formats
            Hashtable formSerials = m_serialFile.GetEntries();
            // m_formSerials is rebuilt to hold only the serial entries whose names match used
            // fields; BuildRecordSet passes it to HasChanged, and DefaultValuesNeeded reads the
            // start value and step from it.
            m_formSerials = new Hashtable();
            
            //show the serialized fields
            for (int i = 0; i < dfCount; ++i) {
                DataField df = (DataField)dataFields[i];
                string df_Name = df.Name;
                if (formSerials.ContainsKey(df_Name)) {
                    m_formSerials.Add(df_Name, formSerials[df_Name]);
                    // Serial columns are grey and read-only, so their values come only from the
                    // serial entries.
                    dg_Records.Columns[i].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    dg_Records.Columns[i].ReadOnly = true;

                    // create one row with the first valid value 
                    dg_Records.Rows[0].Cells[df_Name].Value = ((ArrayList)formSerials[df_Name])[0].ToString();
                }
            }
                
            // we dont want the user to chage that, so we show it only, if there is a serial
            dg_Records.Columns[sRecordCopyFieldName].Visible = m_formSerials.Count > 0;

            // The number returned is the index of the last column (print copies), as traced in the
            // comment above the method.
            return dg_Records.ColumnCount - 1;
        }

        /// <summary>
        /// A FormatException raised while renumbering is reported with the column header and a
        /// 1-based row number instead of being thrown out of the grid event.
        /// </summary>
        private void dg_Records_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (dg_Records.Columns[e.ColumnIndex].Name == sRecordCopyFieldName) {
                try {
                    UpdateInputMask();
                } catch (FormatException ex) {
                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueNotLegal,
                                                    dg_Records.Columns[e.ColumnIndex].HeaderText,
                                                    e.RowIndex + 1,
                                                    ex.ToString()), 
                                                    Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Returns the number of records written, or -1 when the user cancels or a copy count is
        /// invalid. Each row's field data goes to Records[recordSetIndex], and recordSetIndex then
        /// advances by that row's record copies. For example, rows with 2 and 3 record copies leave
        /// recordSetIndex at 5, which is returned.
        /// </summary>
        public override int BuildRecordSet(JobDataRecordSet recordSet) {
            //
            // if serialnumbers are out of date, ask :o
            DialogResult dr;
            // RefreshSerialNumbers runs whatever the user answers, so the grid shows the current
            // serials even after a cancel.
            if (m_serialFile.HasChanged(m_formSerials)) {
                dr = MessageBox.Show(Properties.Resources.ErrSerialsOutOfDate, Properties.Resources.DlgCaptionQuestion,
                                     MessageBoxButtons.OKCancel);
                RefreshSerialNumbers(); //updates UI
                if (dr == DialogResult.Cancel) {
                    return -1;
                }
            }
            //
            // build record set
            int nRow = dg_Records.RowCount;
            int recordSetIndex = 0;
            // nRow - 1 leaves out the new-row placeholder.
            for (int r = 0; r < nRow - 1; ++r) {
                recordSet.Records.Add(new Record());
                // An empty copies cell leaves its count at 1.
                int nRecordCopies = 1, nPrintCopies = 1;
                for (int c = 0; c < dg_Records.Columns.Count; ++c) {
                    object _val = dg_Records[c, r].Value;
                    
                    // Empty cells are left out of Data instead of being added as empty strings.
                    if ((_val != null) && (_val.ToString().Length > 0)) {
                        switch (dg_Records.Columns[c].Tag.ToString()) {
                            case sRecordCopyFieldName:
                                try {
                                    nRecordCopies = Convert.ToInt32(_val.ToString());
                                } catch (OverflowException) {
                                    // A number too large for Int32 becomes 0, so the range check
                                    // below reports it as out of range rather than as a format
                                    // error.
                                    nRecordCopies = 0;
                                } catch (FormatException e) {
                                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueNotLegal,
                                                                    dg_Records.Columns[c].HeaderText,
                                                                    r + 1,
                                                                    e.ToString()), 
                                                                    Properties.Resources.DlgCaptionError, MessageBoxButtons.OK, 
                                                                    MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                                // continue skips the Data.Add below, so copy counts never reach
                                // the record as field data.
                                continue;
                            case sPrintCopyFieldName:
                                try {
                                    nPrintCopies = Convert.ToInt32(_val.ToString());
                                } catch (OverflowException) {
                                    nPrintCopies = 0;
                                } catch (FormatException e) {
                                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueNotLegal,
                                                                    dg_Records.Columns[c].HeaderText,
                                                                    r + 1,
                                                                    e.ToString()),
                                                                    Properties.Resources.DlgCaptionError, MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                                continue;
                        }
                        recordSet.Records[recordSetIndex].Data.Add(dg_Records.Columns[c].Tag.ToString(), _val.ToString());
                    }
                }
                try {
                    // Both counts must be within 1..10000. The exception is thrown so that every
                    // out-of-range case ends in the single message below.
                    if (nRecordCopies < 1 || nRecordCopies > 10000 || nPrintCopies < 1 || nPrintCopies > 10000) {
                        throw (new OverflowException());
                    }
                    MakeCopies(nRecordCopies, recordSetIndex, recordSet, nPrintCopies);
                    recordSetIndex += nRecordCopies;
                } catch (OverflowException o) {
                    // The header of the record-copies column is named when that count is the one
                    // out of range; otherwise the print-copies header is named.
                    string sColumnHeader = (nRecordCopies < 1 || nRecordCopies > 10000)
                                               ? dg_Records.Columns[sRecordCopyFieldName].HeaderText
                                               : dg_Records.Columns[sPrintCopyFieldName].HeaderText;
                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueOutOfRange,
                                                                    sColumnHeader, "1", "10.000", o.ToString()),
                                                                    Properties.Resources.DlgCaptionError, MessageBoxButtons.OK,
                                                                    MessageBoxIcon.Asterisk);
                    return -1;
                }
            }

            // When the grid has no columns at all, the method reports 1 instead of a record count.
            if (dg_Records.Columns.Count == 0) {
                return 1;
            }
            // With only the placeholder row present, no records are added and 0 is returned.
            return Math.Max(recordSetIndex, 0);
        }

        /// <summary>
        /// Renumbers every serial column from the top. Each row receives the running serial, and
        /// the running serial then grows by that row's record copies times the step (element 1 of
        /// the entry). For example, with start 100, step 5 and rows with 2 and 3 copies, the rows
        /// get 100 and 110, and the next row would get 125. A row whose copies cell is null leaves
        /// the running serial unchanged. Returns true when the grid holds more than one row.
        /// </summary>
        public override bool UpdateInputMask() {
            // hashtable with the serials and its formats
            Hashtable formSerials = m_serialFile.GetEntries();
            m_formSerials = new Hashtable();
            for (int i = 0; i < dg_Records.ColumnCount; ++i) {
                string df_Name = dg_Records.Columns[i].Name;
                // !!! if there are locked serials in our table, set them as read only 
                // !!! otherwise they will be editable if row is not empty!!
                if (formSerials.ContainsKey(df_Name)) {
                    // The running serial restarts from the entry's first value each time, so
                    // earlier edits to serial cells are overwritten.
                    ulong nextFormSerial = Convert.ToUInt64( ((ArrayList)formSerials[df_Name])[0].ToString() );
                    m_formSerials.Add(df_Name, formSerials[df_Name]);
                    for (int r = 0; r < dg_Records.RowCount; r++) {
                        
                        dg_Records.Rows[r].Cells[i].Value =  Convert.ToString(nextFormSerial);

                        // count  up from last entry, if any
                        string sRecordCopies = "";
                        if (dg_Records.Rows[r].Cells[sRecordCopyFieldName].Value != null) {
                            sRecordCopies = dg_Records.Rows[r].Cells[sRecordCopyFieldName].Value.ToString();
                            ulong iRecordCopies = 1;
                            // convert, with error handling
                            try {
                                iRecordCopies = Convert.ToUInt64(sRecordCopies);
                            } catch {
                                MessageBox.Show(string.Format(Properties.Resources.ErrInput,
                                                                         Properties.Resources.DfColNameNumberOfCopies,
                                                                         r + 1,
                                                                         sRecordCopies),
                                                                         Properties.Resources.DlgCaptionError, MessageBoxButtons.OK,
                                                                         MessageBoxIcon.Asterisk);
                                // After a failed conversion, iRecordCopies keeps its initial value
                                // of 1, so numbering continues as though the row had one copy.
                                dg_Records.Rows[r].Cells[sRecordCopyFieldName].Value = "1";
                            }
                            nextFormSerial += iRecordCopies * Convert.ToUInt64(((ArrayList)formSerials[df_Name])[1].ToString());
                        }
                    }
                }
            }
            return (dg_Records.RowCount > 1);
        }

        /// <summary>
        /// Returns true without writing anything when the file name is empty, and false only when
        /// the data directory cannot be created.
        /// </summary>
        public override bool SaveData(string sFileName) {
            if (sFileName.Length > 0) {
                DataSet storedData = new DataSet();
                storedData.Tables.Add("FormData");
                storedData.Tables["FormData"].Columns.Add("Name");
                storedData.Tables["FormData"].Columns.Add("Value");

                // Only the last real row (the one above the placeholder) is stored, as one
                // Name/Value row per column, including the copy columns. Null cells are stored as
                // "".
                if (dg_Records.RowCount > 1) {
                    //save only one row. a bit stupid, but anyway :/
                    for (int i = 0; i < dg_Records.ColumnCount; ++i) {
                        object val =  dg_Records.Rows[dg_Records.RowCount - 2].Cells[i].Value;
                        storedData.Tables["FormData"].Rows.Add(new object[]
                                                              {
                                                                  dg_Records.Columns[i].Tag, 
                                                                  val == null ? "" : val.ToString()
                                                              });
                    }
                }

                if (CreateDataDirectory(System.IO.Path.GetDirectoryName(sFileName))) {
                    storedData.WriteXml(sFileName);
                    return true;
                }
            } else {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restores one row from the FormData table by matching its names against the column Tags.
        /// Any read error is swallowed, which leaves the grid with its rows cleared. A duplicate
        /// name in the file makes Hashtable.Add throw, and that is also swallowed, so nothing is
        /// loaded.
        /// </summary>
        public override void LoadData(string sFileName) {
            if (sFileName.Length == 0) {
                return;
            }
            dg_Records.Rows.Clear();
            try {
                DataSet storedData = new DataSet();
                storedData.ReadXml(sFileName);
                if (storedData.Tables.Count > 0 && storedData.Tables.IndexOf("FormData") >= 0) {
                    DataTable storedDataTable = storedData.Tables["FormData"];
                    Hashtable dataValuePairs = new Hashtable();
                    string name = "";
                    string val = "";
                    foreach (DataRow dr in storedDataTable.Rows) {
                        name = dr["Name"].ToString();
                        val = dr["Value"].ToString();
                        dataValuePairs.Add(name, val);
                    }
                    // A row is added only when the file contains at least one pair; columns with
                    // no matching name stay empty.
                    if (storedDataTable.Rows.Count > 0) {
                        dg_Records.Rows.Add();
                        for (int i = 0; i < dg_Records.ColumnCount; i++) {
                            string name2 = dg_Records.Columns[i].Tag.ToString();
                            if (dataValuePairs.ContainsKey(name2)) {
                                dg_Records.Rows[0].Cells[i].Value = dataValuePairs[name2].ToString();
                            }
                        }
                    }
                }   
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Fills a new row as the user starts it: both copy counts default to 1, and each serial
        /// column continues from the previous row. The previous row's serial (or the entry's start
        /// value when that cell is empty) is increased by the previous row's record copies times
        /// the step. For example, a previous serial of 110 with 3 copies and step 5 gives 125.
        /// </summary>
        private void dg_Records_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e) {

            // set default values if missing
            if (e.Row.Cells[sRecordCopyFieldName].Value == null) {
                e.Row.Cells[sRecordCopyFieldName].Value = 1;
            }
            if (e.Row.Cells[sPrintCopyFieldName].Value == null) {
                e.Row.Cells[sPrintCopyFieldName].Value = 1;
            }

            // Row 0 has no predecessor, so its serials come from ShowDataFields or
            // UpdateInputMask.
            if (e.Row.Index > 0) {
                // also the serial numbers..
                for (int i = 0; i < e.Row.Cells.Count; ++i) {
                    if (m_formSerials.Contains(dg_Records.Columns[i].Name)) {
                        string s_startValue = ((ArrayList)m_formSerials[dg_Records.Columns[i].Name])[0].ToString();
                        // if there are rows default is last row - serial
                        if (dg_Records.Rows[e.Row.Index - 1].Cells[i].Value != null) {
                            s_startValue = dg_Records.Rows[e.Row.Index - 1].Cells[i].Value.ToString();
                        }
                        string s_nRecordCopies = "";
                        if (dg_Records.Rows[e.Row.Index - 1].Cells[sRecordCopyFieldName].Value != null) {
                            s_nRecordCopies = dg_Records.Rows[e.Row.Index - 1].Cells[sRecordCopyFieldName].Value.ToString();
                        }

                        ulong v_nRecordCopies = 1;
                        // convert, with error handling
                        try {
                            v_nRecordCopies = Convert.ToUInt64(s_nRecordCopies);
                        } catch {
                            // When the previous row's count is empty or not a number, that cell is
                            // reset to "1" and v_nRecordCopies stays at 1.
                            dg_Records.Rows[e.Row.Index - 1].Cells[sRecordCopyFieldName].Value = "1";
                        }

                        // now add the stuff..
                        ulong _stepSize = Convert.ToUInt64(((ArrayList)m_formSerials[dg_Records.Columns[i].Name])[1]);
                        e.Row.Cells[i].Value = Convert.ToString(Convert.ToUInt64(s_startValue) + (v_nRecordCopies*_stepSize));
                    }
                }
            }
        }

        /// <summary>
        /// Renumbering after a deletion closes the gap that the removed row's copies left in the
        /// serials.
        /// </summary>
        private void dg_Records_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
            UpdateInputMask();
        }

        /// <summary>
        /// Writes the column defaults from DefaultCellStyle.Tag into the current row. If there is
        /// no current row, or it is the placeholder, a new row is added and RowCount - 2 selects
        /// it, just above the placeholder. Read-only serial cells are skipped, and the serials are
        /// renumbered afterwards.
        /// </summary>
        public override void ResetToDefault() {
            // create last row if none exists
            DataGridViewRow theRow = dg_Records.CurrentRow;
            if ((theRow == null) || (theRow.IsNewRow)) {
                if (theRow != null) {
                    dg_Records.Rows.Add(theRow.Clone()); //get cells and serials
                } else {
                    dg_Records.Rows.Add();
                }
                theRow = dg_Records.Rows[dg_Records.RowCount - 2]; //get a row with full information
            }

            // A cell's ReadOnly follows its column, so cells in the locked serial columns keep
            // their values.
            foreach (DataGridViewCell dr in theRow.Cells) {
                if ((dr.ReadOnly == false) && (dr.OwningColumn.DefaultCellStyle != null) &&
                    (dr.OwningColumn.DefaultCellStyle.Tag != null)) {
                    dr.Value = dr.OwningColumn.DefaultCellStyle.Tag.ToString();
                }
            }
            UpdateInputMask();
        }

        /// <summary>
        /// All rows are removed, and the renumbering then applies to whatever rows remain.
        /// </summary>
        public override void ClearData() {
            dg_Records.Rows.Clear();
            UpdateInputMask();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only DefaultValuesNeeded and RowsRemoved are wired here; CellValueChanged is wired in
        /// ShowDataFields.
        /// </summary>
        private void InitializeComponent() {
            this.dg_Records = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dg_Records)).BeginInit();
            this.SuspendLayout();
            // 
            // dg_Records
            // 
            this.dg_Records.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dg_Records.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dg_Records.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_Records.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_Records.Location = new System.Drawing.Point(0, 0);
            this.dg_Records.Name = "dg_Records";
            this.dg_Records.Size = new System.Drawing.Size(566, 397);
            this.dg_Records.TabIndex = 23;
            this.dg_Records.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dg_Records_DefaultValuesNeeded);
            this.dg_Records.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dg_Records_RowsRemoved);
            // 
            // ucMultipleInputMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dg_Records);
            this.Name = "ucMultipleInputMask";
            this.Size = new System.Drawing.Size(566, 397);
            ((System.ComponentModel.ISupportInitialize)(this.dg_Records)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
