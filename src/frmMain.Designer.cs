using System;
using System.Drawing;
using System.Windows.Forms;

namespace TFORMerNET_QuickPrint
{
	public partial class frmMain : System.Windows.Forms.Form
	{
    /// <summary>
    /// Menu items share the button click handlers; frmMain_Load replaces menu texts set here.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      this.btnPrint = new System.Windows.Forms.Button();
      this.printDialog1 = new System.Windows.Forms.PrintDialog();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.label2 = new System.Windows.Forms.Label();
      this.panel1 = new System.Windows.Forms.Panel();
      this.dg_Records = new System.Windows.Forms.DataGridView();
      this.cbMultiInputMode = new System.Windows.Forms.CheckBox();
      this.btnClose = new System.Windows.Forms.Button();
      this.btnCommonSettings = new System.Windows.Forms.Button();
      this.btnOutputSettings = new System.Windows.Forms.Button();
      this.btnFormSettings = new System.Windows.Forms.Button();
      this.lblCommonSettings = new System.Windows.Forms.Label();
      this.lblFormSettings = new System.Windows.Forms.Label();
      this.lblOutputSettings = new System.Windows.Forms.Label();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.menItemConf0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.menItemConf1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.menItemConf2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.printmodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.quickPrintHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.tECITWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.licensingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aboutQuickPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openConfigFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.saveConfigFile = new System.Windows.Forms.SaveFileDialog();
      this.imgPreview = new System.Windows.Forms.PictureBox();
      this.tbPreviewFailed = new System.Windows.Forms.TextBox();
      this.btnSavePrintData = new System.Windows.Forms.Button();
      this.btnSetToDefaultData = new System.Windows.Forms.Button();
      this.btnClearData = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dg_Records)).BeginInit();
      this.menuStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.imgPreview)).BeginInit();
      this.SuspendLayout();
      // 
      // btnPrint
      // 
      resources.ApplyResources(this.btnPrint, "btnPrint");
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.UseVisualStyleBackColor = true;
      this.btnPrint.Click += new System.EventHandler(this.btn_print_Click);
      // 
      // printDialog1
      // 
      this.printDialog1.UseEXDialog = true;
      // 
      // pictureBox1
      // 
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pictureBox1.Image = global::TFORMerNET_QuickPrint.Properties.Resources.CYVAVEL_Banner_120x29;
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Controls.Add(this.dg_Records);
      this.panel1.MinimumSize = new System.Drawing.Size(300, 100);
      this.panel1.Name = "panel1";
      // 
      // dg_Records
      // 
      resources.ApplyResources(this.dg_Records, "dg_Records");
      this.dg_Records.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.dg_Records.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dg_Records.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dg_Records.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.dg_Records.DefaultCellStyle = dataGridViewCellStyle2;
      this.dg_Records.MinimumSize = new System.Drawing.Size(600, 100);
      this.dg_Records.Name = "dg_Records";
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.dg_Records.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      // 
      // cbMultiInputMode
      // 
      resources.ApplyResources(this.cbMultiInputMode, "cbMultiInputMode");
      this.cbMultiInputMode.Name = "cbMultiInputMode";
      this.cbMultiInputMode.UseVisualStyleBackColor = true;
      this.cbMultiInputMode.Click += new System.EventHandler(this.cbMultiInputMode_Clicked);
      // 
      // btnClose
      // 
      resources.ApplyResources(this.btnClose, "btnClose");
      this.btnClose.Name = "btnClose";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btn_Close_Click);
      // 
      // btnCommonSettings
      // 
      resources.ApplyResources(this.btnCommonSettings, "btnCommonSettings");
      this.btnCommonSettings.Name = "btnCommonSettings";
      this.btnCommonSettings.UseVisualStyleBackColor = true;
      this.btnCommonSettings.Click += new System.EventHandler(this.btnCommonSettings_Click);
      // 
      // btnOutputSettings
      // 
      resources.ApplyResources(this.btnOutputSettings, "btnOutputSettings");
      this.btnOutputSettings.Name = "btnOutputSettings";
      this.btnOutputSettings.UseVisualStyleBackColor = true;
      this.btnOutputSettings.Click += new System.EventHandler(this.btnOutputSettings_Click);
      // 
      // btnFormSettings
      // 
      resources.ApplyResources(this.btnFormSettings, "btnFormSettings");
      this.btnFormSettings.Name = "btnFormSettings";
      this.btnFormSettings.UseVisualStyleBackColor = true;
      this.btnFormSettings.Click += new System.EventHandler(this.btnFormSettings_Click);
      // 
      // lblCommonSettings
      // 
      resources.ApplyResources(this.lblCommonSettings, "lblCommonSettings");
      this.lblCommonSettings.Name = "lblCommonSettings";
      // 
      // lblFormSettings
      // 
      resources.ApplyResources(this.lblFormSettings, "lblFormSettings");
      this.lblFormSettings.Name = "lblFormSettings";
      // 
      // lblOutputSettings
      // 
      resources.ApplyResources(this.lblOutputSettings, "lblOutputSettings");
      this.lblOutputSettings.Name = "lblOutputSettings";
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.configurationToolStripMenuItem,
            this.helpToolStripMenuItem});
      resources.ApplyResources(this.menuStrip1, "menuStrip1");
      this.menuStrip1.Name = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.printToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
      // 
      // newToolStripMenuItem
      // 
      this.newToolStripMenuItem.Name = "newToolStripMenuItem";
      resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
      this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
      // 
      // openToolStripMenuItem
      // 
      this.openToolStripMenuItem.Name = "openToolStripMenuItem";
      resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
      this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
      // 
      // saveToolStripMenuItem
      // 
      this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
      resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
      this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
      // 
      // saveAsToolStripMenuItem
      // 
      this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
      resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
      this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
      // 
      // printToolStripMenuItem
      // 
      resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
      this.printToolStripMenuItem.Name = "printToolStripMenuItem";
      this.printToolStripMenuItem.Click += new System.EventHandler(this.btn_print_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // exitToolStripMenuItem
      // 
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
      this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
      // 
      // configurationToolStripMenuItem
      // 
      this.configurationToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menItemConf0ToolStripMenuItem,
            this.menItemConf1ToolStripMenuItem,
            this.menItemConf2ToolStripMenuItem,
            this.toolStripSeparator2,
            this.printmodeToolStripMenuItem});
      this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
      resources.ApplyResources(this.configurationToolStripMenuItem, "configurationToolStripMenuItem");
      // 
      // menItemConf0ToolStripMenuItem
      // 
      this.menItemConf0ToolStripMenuItem.Name = "menItemConf0ToolStripMenuItem";
      resources.ApplyResources(this.menItemConf0ToolStripMenuItem, "menItemConf0ToolStripMenuItem");
      this.menItemConf0ToolStripMenuItem.Click += new System.EventHandler(this.btnCommonSettings_Click);
      // 
      // menItemConf1ToolStripMenuItem
      // 
      this.menItemConf1ToolStripMenuItem.Name = "menItemConf1ToolStripMenuItem";
      resources.ApplyResources(this.menItemConf1ToolStripMenuItem, "menItemConf1ToolStripMenuItem");
      this.menItemConf1ToolStripMenuItem.Click += new System.EventHandler(this.btnFormSettings_Click);
      // 
      // menItemConf2ToolStripMenuItem
      // 
      this.menItemConf2ToolStripMenuItem.Name = "menItemConf2ToolStripMenuItem";
      resources.ApplyResources(this.menItemConf2ToolStripMenuItem, "menItemConf2ToolStripMenuItem");
      this.menItemConf2ToolStripMenuItem.Click += new System.EventHandler(this.btnOutputSettings_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // printmodeToolStripMenuItem
      // 
      this.printmodeToolStripMenuItem.Name = "printmodeToolStripMenuItem";
      resources.ApplyResources(this.printmodeToolStripMenuItem, "printmodeToolStripMenuItem");
      this.printmodeToolStripMenuItem.Click += new System.EventHandler(this.printmodeToolStripMenuItem_Click);
      // 
      // helpToolStripMenuItem
      // 
      this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickPrintHelpToolStripMenuItem,
            this.tECITWebsiteToolStripMenuItem,
            this.licensingToolStripMenuItem,
            this.aboutQuickPrintToolStripMenuItem});
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
      // 
      // quickPrintHelpToolStripMenuItem
      // 
      this.quickPrintHelpToolStripMenuItem.Name = "quickPrintHelpToolStripMenuItem";
      resources.ApplyResources(this.quickPrintHelpToolStripMenuItem, "quickPrintHelpToolStripMenuItem");
      this.quickPrintHelpToolStripMenuItem.Click += new System.EventHandler(this.quickPrintHelpToolStripMenuItem_Click);
      // 
      // tECITWebsiteToolStripMenuItem
      // 
      this.tECITWebsiteToolStripMenuItem.Name = "tECITWebsiteToolStripMenuItem";
      resources.ApplyResources(this.tECITWebsiteToolStripMenuItem, "tECITWebsiteToolStripMenuItem");
      this.tECITWebsiteToolStripMenuItem.Click += new System.EventHandler(this.tECITWebsiteToolStripMenuItem_Click);
      // 
      // licensingToolStripMenuItem
      // 
      this.licensingToolStripMenuItem.Name = "licensingToolStripMenuItem";
      resources.ApplyResources(this.licensingToolStripMenuItem, "licensingToolStripMenuItem");
      this.licensingToolStripMenuItem.Click += new System.EventHandler(this.licensingToolStripMenuItem_Click);
      // 
      // aboutQuickPrintToolStripMenuItem
      // 
      this.aboutQuickPrintToolStripMenuItem.Name = "aboutQuickPrintToolStripMenuItem";
      resources.ApplyResources(this.aboutQuickPrintToolStripMenuItem, "aboutQuickPrintToolStripMenuItem");
      this.aboutQuickPrintToolStripMenuItem.Click += new System.EventHandler(this.aboutQuickPrintToolStripMenuItem_Click);
      // 
      // openConfigFileDialog
      // 
      this.openConfigFileDialog.FileName = "openConfigFileDialog";
      // 
      // imgPreview
      // 
      resources.ApplyResources(this.imgPreview, "imgPreview");
      this.imgPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.imgPreview.Name = "imgPreview";
      this.imgPreview.TabStop = false;
      // 
      // tbPreviewFailed
      // 
      resources.ApplyResources(this.tbPreviewFailed, "tbPreviewFailed");
      this.tbPreviewFailed.BackColor = System.Drawing.SystemColors.ControlDark;
      this.tbPreviewFailed.Name = "tbPreviewFailed";
      this.tbPreviewFailed.ReadOnly = true;
      // 
      // btnSavePrintData
      // 
      resources.ApplyResources(this.btnSavePrintData, "btnSavePrintData");
      this.btnSavePrintData.Name = "btnSavePrintData";
      this.btnSavePrintData.UseVisualStyleBackColor = true;
      this.btnSavePrintData.Click += new System.EventHandler(this.btnSavePrintData_Click);
      // 
      // btnSetToDefaultData
      // 
      resources.ApplyResources(this.btnSetToDefaultData, "btnSetToDefaultData");
      this.btnSetToDefaultData.Name = "btnSetToDefaultData";
      this.btnSetToDefaultData.UseVisualStyleBackColor = true;
      this.btnSetToDefaultData.Click += new System.EventHandler(this.btnSetToDefaultData_Click);
      // 
      // btnClearData
      // 
      resources.ApplyResources(this.btnClearData, "btnClearData");
      this.btnClearData.Name = "btnClearData";
      this.btnClearData.UseVisualStyleBackColor = true;
      this.btnClearData.Click += new System.EventHandler(this.btnClearData_Click);
      // 
      // frmMain
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnClearData);
      this.Controls.Add(this.btnSetToDefaultData);
      this.Controls.Add(this.btnSavePrintData);
      this.Controls.Add(this.tbPreviewFailed);
      this.Controls.Add(this.imgPreview);
      this.Controls.Add(this.lblOutputSettings);
      this.Controls.Add(this.lblFormSettings);
      this.Controls.Add(this.lblCommonSettings);
      this.Controls.Add(this.btnFormSettings);
      this.Controls.Add(this.btnOutputSettings);
      this.Controls.Add(this.btnCommonSettings);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.cbMultiInputMode);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.btnPrint);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "frmMain";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Load += new System.EventHandler(this.frmMain_Load);
      this.Shown += new System.EventHandler(this.frmMain_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dg_Records)).EndInit();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.imgPreview)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
