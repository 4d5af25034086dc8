namespace TFORMerNET_QuickPrint
{
    partial class CommonSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonSettings));
            this.lblDirSerials = new System.Windows.Forms.Label();
            this.lblDirData = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.tbSerials = new System.Windows.Forms.TextBox();
            this.btnSerials = new System.Windows.Forms.Button();
            this.tbDirData = new System.Windows.Forms.TextBox();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.btnDirData = new System.Windows.Forms.Button();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chooseDirSerials = new System.Windows.Forms.FolderBrowserDialog();
            this.chooseDirData = new System.Windows.Forms.FolderBrowserDialog();
            this.btnConfigureSerials = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDirSerials
            // 
            this.lblDirSerials.AutoSize = true;
            this.lblDirSerials.Location = new System.Drawing.Point(2, 48);
            this.lblDirSerials.Name = "lblDirSerials";
            this.lblDirSerials.Size = new System.Drawing.Size(35, 13);
            this.lblDirSerials.TabIndex = 2;
            this.lblDirSerials.Text = "label1";
            // 
            // lblDirData
            // 
            this.lblDirData.AutoSize = true;
            this.lblDirData.Location = new System.Drawing.Point(2, 87);
            this.lblDirData.Name = "lblDirData";
            this.lblDirData.Size = new System.Drawing.Size(35, 13);
            this.lblDirData.TabIndex = 6;
            this.lblDirData.Text = "label2";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(2, 9);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(35, 13);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "label3";
            // 
            // tbSerials
            // 
            this.tbSerials.Location = new System.Drawing.Point(5, 64);
            this.tbSerials.Name = "tbSerials";
            this.tbSerials.Size = new System.Drawing.Size(297, 20);
            this.tbSerials.TabIndex = 3;
            // 
            // btnSerials
            // 
            this.btnSerials.Location = new System.Drawing.Point(308, 64);
            this.btnSerials.Name = "btnSerials";
            this.btnSerials.Size = new System.Drawing.Size(24, 21);
            this.btnSerials.TabIndex = 4;
            this.btnSerials.Text = "...";
            this.btnSerials.UseVisualStyleBackColor = true;
            this.btnSerials.Click += new System.EventHandler(this.btnSerials_Click);
            // 
            // tbDirData
            // 
            this.tbDirData.Location = new System.Drawing.Point(5, 103);
            this.tbDirData.Name = "tbDirData";
            this.tbDirData.Size = new System.Drawing.Size(386, 20);
            this.tbDirData.TabIndex = 7;
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(5, 25);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(418, 20);
            this.tbUser.TabIndex = 1;
            // 
            // btnDirData
            // 
            this.btnDirData.Location = new System.Drawing.Point(397, 102);
            this.btnDirData.Name = "btnDirData";
            this.btnDirData.Size = new System.Drawing.Size(24, 20);
            this.btnDirData.TabIndex = 8;
            this.btnDirData.Text = "...";
            this.btnDirData.UseVisualStyleBackColor = true;
            this.btnDirData.Click += new System.EventHandler(this.btnDirData_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new System.Drawing.Point(136, 129);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(74, 23);
            this.btnConfirm.TabIndex = 11;
            this.btnConfirm.Text = "button2";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(216, 129);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "button2";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnConfigureSerials
            // 
            this.btnConfigureSerials.Location = new System.Drawing.Point(338, 64);
            this.btnConfigureSerials.Name = "btnConfigureSerials";
            this.btnConfigureSerials.Size = new System.Drawing.Size(83, 21);
            this.btnConfigureSerials.TabIndex = 5;
            this.btnConfigureSerials.Text = "Configure ...";
            this.btnConfigureSerials.UseVisualStyleBackColor = true;
            this.btnConfigureSerials.Click += new System.EventHandler(this.btnConfigureSerials_Click);
            // 
            // CommonSettings
            // 
            this.AcceptButton = this.btnConfirm;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(427, 156);
            this.Controls.Add(this.btnConfigureSerials);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnDirData);
            this.Controls.Add(this.tbUser);
            this.Controls.Add(this.tbDirData);
            this.Controls.Add(this.btnSerials);
            this.Controls.Add(this.tbSerials);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.lblDirData);
            this.Controls.Add(this.lblDirSerials);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommonSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CommonSettings";
            this.Load += new System.EventHandler(this.CommonSettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDirSerials;
        private System.Windows.Forms.Label lblDirData;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox tbSerials;
        private System.Windows.Forms.Button btnSerials;
        private System.Windows.Forms.TextBox tbDirData;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Button btnDirData;
        private System.Windows.Forms.Button btnConfirm;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.FolderBrowserDialog chooseDirSerials;
        private System.Windows.Forms.FolderBrowserDialog chooseDirData;
        private System.Windows.Forms.Button btnConfigureSerials;
    }
}
