/*
 * Shows a one-column grid in which each row is one used data field, captioned in its row header,
 * followed by a record-copies row (only when serial fields exist) and a print-copies row. All
 * values together form one record: BuildRecordSet puts every non-copy row into Records[0], keyed
 * by the row's Tag, and passes both counts to MakeCopies. Serial fields are read-only, grey and
 * filled with the entry's first value by ShowDataFields and UpdateInputMask. SaveData and LoadData
 * store the rows as Name/Value pairs in an XML "FormData" table. ShowDataFields has to run first,
 * because it sets the row Tags that every other method reads.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using TECIT.TFORMer;

namespace TFORMerNET_QuickPrint {
    /// <summary>
    /// user control for simple data input
    /// </summary>
    public class ucSingleInputMask : ucAbstractInputMask {
        /// <summary>
        /// Each row holds one field, and its only cell, Cells[0], holds the value.
        /// </summary>
        protected System.Windows.Forms.DataGridView dg_Records;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column1 is the only column and its header is hidden, so the row headers carry the field
        /// captions.
        /// </summary>
        private void InitializeComponent() {
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_Records = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dg_Records)).BeginInit();
            this.SuspendLayout();
            // 
            // dg_Records
            // 
            this.dg_Records.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dg_Records.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dg_Records.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg_Records.ColumnHeadersVisible = false;
            this.dg_Records.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1});
            this.dg_Records.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridView1_RowPrePaint);
            this.dg_Records.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dg_Records.Location = new System.Drawing.Point(0, 0);
            this.dg_Records.Name = "dg_Records";
            this.dg_Records.Size = new System.Drawing.Size(566, 397);
            this.dg_Records.TabIndex = 23;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            // 
            // ucSingleInputMask
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dg_Records);
            this.Name = "ucSingleInputMask";
            this.Size = new System.Drawing.Size(566, 397);
            ((System.ComponentModel.ISupportInitialize)(this.dg_Records)).EndInit();
            this.ResumeLayout(false);
        }

        public ucSingleInputMask() {
            InitializeComponent();
        }

        /// <summary>
        /// rips all the data fields, put them in the grid and show the grid
        /// </summary>
        /// <param name="proj">projet to print</param>
        public override int ShowDataFields(Repository repo, Project proj, FormLayout fl, string sDataFile) {
            dg_Records.Rows.Clear();
            dg_Records.CellBorderStyle = DataGridViewCellBorderStyle.Single;

            //load up the data field names and captions.
            ArrayList dataFields = new ArrayList();
            int dfCount = 0;
			for (DataField df = proj.FirstDataField; df != null; df = df.Next) {
                DataFieldUsage dfUsage = fl.GetDataFieldUsage(df.Name);
                if (dfUsage == DataFieldUsage.dfUsed) {
                    // Each used field gets a row, so after sorting, row i belongs to dataFields[i]
                    // for every i below dfCount.
                    dg_Records.RowCount++;
                    dataFields.Add(df);
                    dfCount++;
                }
            }
            // This extra row, at index dfCount, later becomes the record-copies row or the
            // print-copies row.
            dg_Records.RowCount++;
            
            //sort the data fields by order
            dataFields.Sort(new frmMain.SortByDisplayOrder());
            for (int i = 0; i < dfCount; ++i) {
                DataField df = (DataField)dataFields[i];
                // When a field has an empty caption, its name is used as the header.
                string df_Caption = (df.Caption == "") ? df.Name : df.Caption;
                dg_Records.Rows[i].HeaderCell.Value = df_Caption;
                // The row Tag holds the field name; BuildRecordSet, SaveData, LoadData and
                // UpdateInputMask key the values by it.
                dg_Records.Rows[i].Tag = df.Name; //we return later by reference to the df name
				dg_Records.Rows[i].HeaderCell.ToolTipText = (df.Description == "") ? Properties.Resources.DfTooltipNoDescription : df.Description;
                // Default in reseverd in the tag of the cell header
                dg_Records.Rows[i].HeaderCell.Tag = df.DefaultValue;
            }

            //load data for all fields that are not serialized
            LoadData(sDataFile);

            //show the serialized fields
            // hashtable with the serials and its formats
            Hashtable formSerials = m_serialFile.GetEntries();
            // m_formSerials keeps only the serial entries whose names match used fields;
            // BuildRecordSet passes it to HasChanged.
            m_formSerials = new Hashtable();
            for (int i = 0; i < dfCount; ++i) {
                DataField df = (DataField)dataFields[i];
                string df_Name = df.Name;
                if (formSerials.ContainsKey(df_Name)) {
                    m_formSerials.Add(df_Name, formSerials[df_Name]);
                    // Element 0 of a serial entry is used as the starting serial.
                    dg_Records.Rows[i].Cells[0].Value = ((ArrayList)formSerials[df_Name])[0];
                    //mark the cell as readonly and color it
                    dg_Records.Rows[i].Cells[0].ReadOnly = true;
                    dg_Records.Rows[i].Cells[0].Style.BackColor = System.Drawing.Color.LightGray;
                }
            }

            // h is the first row after the fields. It becomes the record-copies row when serials
            // exist, and otherwise the print-copies row.
            int h = dfCount;
            // we dont want the user to chage that, so we show it only, if there is a serial
            // if thats the case, add the rows 
            if (m_formSerials.Count > 0) {
                // we want that user to see that this is number of COPIES !!
                dg_Records.Rows[h].HeaderCell.Value = Properties.Resources.DfColNameNumberOfCopies;
                // The header Tag "1" set below is the default that ResetToDefault restores.
                dg_Records.Rows[h].Tag = sRecordCopyFieldName;
                dg_Records.Rows[h].HeaderCell.ToolTipText = Properties.Resources.DfTooltipNumberOfCopies;
                dg_Records.Rows[h].Cells[0].Value = "1";
                dg_Records.Rows[h].HeaderCell.Tag = "1";
                // A row is added for print copies, and h moves to it.
                dg_Records.RowCount++;
                h++;
            }

            dg_Records.Rows[h].HeaderCell.Value = Properties.Resources.DfColNamePrintCopies;
            dg_Records.Rows[h].Tag = sPrintCopyFieldName;
            dg_Records.Rows[h].HeaderCell.ToolTipText = Properties.Resources.DfTooltipPrintCopies;
            dg_Records.Rows[h].Cells[0].Value = "1";
            dg_Records.Rows[h].HeaderCell.Tag = "1";

            // The row headers take one third of the width and the value column takes the rest.
            dg_Records.RowHeadersWidth = dg_Records.Width/3;
            Column1.MinimumWidth = dg_Records.Width - dg_Records.RowHeadersWidth;

            //disable any addition of new rows
            dg_Records.AllowUserToAddRows = false;

            // The return value reports whether the grid ended up with more than one row.
            if (dg_Records.RowCount > 1) {
                return 1;
            } else {
                return -1;
            }
        }

        /// <summary>
        /// Builds exactly one record from all rows and returns its record-copy count, or -1 when
        /// the user cancels or a count is not a number within 1..10000.
        /// </summary>
        public override int BuildRecordSet(JobDataRecordSet recordSet) {
            //
            // if serialnumbers are out of date, ask other user wheter to continue or not
            DialogResult dr;
            if (m_serialFile.HasChanged(m_formSerials)) {
                dr = MessageBox.Show(Properties.Resources.ErrSerialsOutOfDate, Properties.Resources.DlgCaptionQuestion,
                                     MessageBoxButtons.OKCancel);
                // RefreshSerialNumbers runs whatever the user answers, so the grid shows the
                // current serials even after a cancel.
                RefreshSerialNumbers(); //updates UI
                if (dr == DialogResult.Cancel) {
                    return -1;
                }
            }
            //
            // build record set
            recordSet.Records.Clear();
            // Clearing the records first makes the single new record Records[0].
            recordSet.Records.Add(new Record());
            int nRow = dg_Records.RowCount;
            int nRecordCopies = 1;
            int nPrintCopies = 1;
            // Every row is read, because adding rows is switched off in ShowDataFields and so no
            // placeholder row is present.
            for (int r = 0; r < nRow; ++r) {
                for (int c = 0; c < dg_Records.Columns.Count; ++c) {
                    object _val = dg_Records[c, r].Value;
                    // Empty cells are left out of Data, and empty copy cells keep their default of
                    // 1.
                    if ((_val != null) && (_val.ToString().Length > 0)) {
                        // Copy rows are recognised by their Tag, not by their position.
                        switch (dg_Records.Rows[r].Tag.ToString()) {
                            case sRecordCopyFieldName:
                                try {
                                    nRecordCopies = Convert.ToInt32(_val.ToString());
                                    if (nRecordCopies < 1 || nRecordCopies > 10000) {
                                        throw (new OverflowException());
                                    }
                                } catch (FormatException e) {
                                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueNotLegalWithoutRowNo,
                                                                    dg_Records.Rows[r].HeaderCell.Value,
                                                                    e.ToString()),
                                                    Properties.Resources.DlgCaptionError, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
                                    return -1;
                                } catch (OverflowException o) {
                                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueOutOfRange,
                                                                    dg_Records.Rows[r].HeaderCell.Value.ToString(), "1",
                                                                    "10.000", o.ToString()),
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
                                    if (nPrintCopies < 1 || nPrintCopies > 10000) {
                                        throw (new OverflowException());
                                    }
                                } catch (FormatException e) {
                                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueNotLegalWithoutRowNo,
                                                                    dg_Records.Rows[r].HeaderCell.Value,
                                                                    e.ToString()),
                                                    Properties.Resources.DlgCaptionError, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
                                    return -1;
                                } catch (OverflowException o) {
                                    MessageBox.Show(string.Format(Properties.Resources.ErrTfValueOutOfRange,
                                                                    dg_Records.Rows[r].HeaderCell.Value.ToString(), "1",
                                                                    "10.000", o.ToString()),
                                                    Properties.Resources.DlgCaptionError, MessageBoxButtons.OK,
                                                    MessageBoxIcon.Asterisk);
                                    return -1;
                                }

                                continue;
                        }
                        // Records[c] is always Records[0], because the grid has only Column1.
                        recordSet.Records[c].Data.Add(dg_Records.Rows[r].Tag.ToString(), _val.ToString());
                    }
                }
            }
            // Copies are made starting from record index 0, the only record built.
            MakeCopies(nRecordCopies, 0, recordSet, nPrintCopies);
            return nRecordCopies;
        }

        /// <summary>
        /// Re-reads the serial entries and writes each entry's first value into the matching row,
        /// locking and greying that row. There is no counting up, because this mask holds a single
        /// record. Returns true when the grid holds more than one row.
        /// </summary>
        public override bool UpdateInputMask() {
            // hashtable with the serials and its formats
            Hashtable formSerials = m_serialFile.GetEntries();
            m_formSerials = new Hashtable();
            for (int i = 0; i < dg_Records.RowCount; ++i) {
                // Every row is expected to carry a Tag; a row without one would make ToString
                // throw here.
                string df_Name = dg_Records.Rows[i].Tag.ToString();
                if (formSerials.ContainsKey(df_Name)) {
                    m_formSerials.Add(df_Name, formSerials[df_Name]);
                    dg_Records.Rows[i].Cells[0].Value = ((ArrayList)formSerials[df_Name])[0];
                    //mark the cell as readonly and color it
                    dg_Records.Rows[i].Cells[0].ReadOnly = true;
                    dg_Records.Rows[i].Cells[0].Style.BackColor = System.Drawing.Color.LightGray;
                }
            }
            return (dg_Records.RowCount > 1);
        }

        /// <summary>
        /// Stores every row, including the copy rows, as its Tag plus the raw cell value. Returns
        /// true without writing when the file name is empty, and false only when the data directory
        /// cannot be created.
        /// </summary>
        public override bool SaveData(string sFileName) {
            if (sFileName.Length > 0) {
                DataSet storedData = new DataSet();
                storedData.Tables.Add("FormData");
                storedData.Tables["FormData"].Columns.Add("Name");
                storedData.Tables["FormData"].Columns.Add("Value");

                for (int i = 0; i < dg_Records.RowCount; ++i) {
                    storedData.Tables["FormData"].Rows.Add(new object[]
                                                          { 
                                                              dg_Records.Rows[i].Tag.ToString(),
                                                              dg_Records.Rows[i].Cells[0].Value
                                                          });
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
        /// Fills rows by matching their Tags against the stored names, leaving unmatched rows as
        /// they are. Any read error is swallowed, and so is the exception from a duplicate name in
        /// the file.
        /// </summary>
        public override void LoadData(string sFileName) {
            if (sFileName.Length == 0) {
                return;
            }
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
                        // The loop stops one row short, so the last row never receives a stored
                        // value.
                        for (int i = 0; i < dg_Records.RowCount - 1; i++) {
                            string name2 = dg_Records.Rows[i].Tag.ToString();
                            if (dataValuePairs.ContainsKey(name2)) {
                                dg_Records.Rows[i].Cells[0].Value = dataValuePairs[name2].ToString();
                            }
                        }   
                }
            } catch (System.Exception) {
            }
        }



        /// <summary>
        /// header texts: background and foreground paints was done, but still has same color.. so i enabled them
        /// to see.. they seem to be needed :o
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e) {
            // All cell parts are painted, then the row header is painted without ContentBackground
            // and ErrorIcon. Setting Handled stops the grid from painting the row again by
            // default.
            e.PaintCells(e.ClipBounds, DataGridViewPaintParts.All);
            //
            DataGridViewPaintParts p = DataGridViewPaintParts.Background | 
                                        DataGridViewPaintParts.Border | 
                                        DataGridViewPaintParts.ContentForeground | 
                                        DataGridViewPaintParts.Focus | 
                                        DataGridViewPaintParts.SelectionBackground;
            e.PaintHeader(p);
            //
            e.Handled = true;
        }

        /// <summary>
        /// Writes the default stored in each row's HeaderCell.Tag into its cell; the copy rows go
        /// back to "1", and read-only serial rows keep their values.
        /// </summary>
        public override void ResetToDefault() {
            foreach (DataGridViewRow dr in dg_Records.Rows) {
                if ((dr.Cells[0].ReadOnly==false) && (dr.HeaderCell != null) && (dr.HeaderCell.Tag != null)) {
                    dr.Cells[0].Value = dr.HeaderCell.Tag.ToString();
                }
            }
        }

        /// <summary>
        /// Sets the copy rows back to 1 and empties every other editable row; read-only serial rows
        /// keep their values.
        /// </summary>
        public override void ClearData() {
            
            foreach (DataGridViewRow dr in dg_Records.Rows) {
                // string.Equals(object) compares with the row Tag directly, so a row with a null
                // Tag simply counts as a field row.
                if ((sPrintCopyFieldName.Equals(dr.Tag)) || (sRecordCopyFieldName.Equals(dr.Tag))) {
                    dr.Cells[0].Value = 1;
                } else {
                    if (!dr.Cells[0].ReadOnly) {
                        dr.Cells[0].Value = null; //delete
                    }
                }
            }
        }
    }
}
