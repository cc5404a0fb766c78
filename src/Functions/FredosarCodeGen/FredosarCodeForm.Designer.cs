namespace BrilaRa.Functions.FredosarCodeGen {
    partial class FredosarCodeForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FredosarCodeForm));
            this.groupboxDestinationFolder = new System.Windows.Forms.GroupBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textboxPath = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.checkboxDeploy = new System.Windows.Forms.CheckBox();
            this.groupboxActivityDiag = new System.Windows.Forms.GroupBox();
            this.listboxActivityDiag = new System.Windows.Forms.ListBox();
            this.groupboxStatus = new System.Windows.Forms.GroupBox();
            this.textBoxResult = new System.Windows.Forms.TextBox();
            this.textboxStatus = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupboxSelected = new System.Windows.Forms.GroupBox();
            this.textboxSelected = new System.Windows.Forms.TextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.groupBoxDeploy = new System.Windows.Forms.GroupBox();
            this.checkBoxBuild = new System.Windows.Forms.CheckBox();
            this.checkBoxDeployRepo = new System.Windows.Forms.CheckBox();
            this.buttonFindIp = new System.Windows.Forms.Button();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxIp = new System.Windows.Forms.TextBox();
            this.groupboxDestinationFolder.SuspendLayout();
            this.groupboxActivityDiag.SuspendLayout();
            this.groupboxStatus.SuspendLayout();
            this.groupboxSelected.SuspendLayout();
            this.groupBoxDeploy.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupboxDestinationFolder
            // 
            this.groupboxDestinationFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupboxDestinationFolder.Controls.Add(this.buttonBrowse);
            this.groupboxDestinationFolder.Controls.Add(this.textboxPath);
            this.groupboxDestinationFolder.Location = new System.Drawing.Point(12, 270);
            this.groupboxDestinationFolder.Margin = new System.Windows.Forms.Padding(6);
            this.groupboxDestinationFolder.Name = "groupboxDestinationFolder";
            this.groupboxDestinationFolder.Padding = new System.Windows.Forms.Padding(6);
            this.groupboxDestinationFolder.Size = new System.Drawing.Size(720, 50);
            this.groupboxDestinationFolder.TabIndex = 0;
            this.groupboxDestinationFolder.TabStop = false;
            this.groupboxDestinationFolder.Text = "Choose Destination Folder";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(617, 21);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(94, 20);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.TabStop = false;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textboxPath
            // 
            this.textboxPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.textboxPath.Cursor = System.Windows.Forms.Cursors.Default;
            this.textboxPath.Enabled = false;
            this.textboxPath.Location = new System.Drawing.Point(9, 21);
            this.textboxPath.Name = "textboxPath";
            this.textboxPath.ReadOnly = true;
            this.textboxPath.Size = new System.Drawing.Size(585, 20);
            this.textboxPath.TabIndex = 0;
            this.textboxPath.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(629, 439);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 28);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Close";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGenerate.Location = new System.Drawing.Point(512, 439);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(94, 28);
            this.buttonGenerate.TabIndex = 1;
            this.buttonGenerate.Text = "Generate";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // checkboxDeploy
            // 
            this.checkboxDeploy.AutoSize = true;
            this.checkboxDeploy.Location = new System.Drawing.Point(9, 60);
            this.checkboxDeploy.Name = "checkboxDeploy";
            this.checkboxDeploy.Size = new System.Drawing.Size(134, 17);
            this.checkboxDeploy.TabIndex = 3;
            this.checkboxDeploy.TabStop = false;
            this.checkboxDeploy.Text = "Deploy to Raspberry Pi";
            this.checkboxDeploy.UseVisualStyleBackColor = true;
            this.checkboxDeploy.CheckedChanged += new System.EventHandler(this.checkboxDeploy_CheckedChanged);
            // 
            // groupboxActivityDiag
            // 
            this.groupboxActivityDiag.Controls.Add(this.listboxActivityDiag);
            this.groupboxActivityDiag.Location = new System.Drawing.Point(12, 8);
            this.groupboxActivityDiag.Name = "groupboxActivityDiag";
            this.groupboxActivityDiag.Padding = new System.Windows.Forms.Padding(6);
            this.groupboxActivityDiag.Size = new System.Drawing.Size(295, 206);
            this.groupboxActivityDiag.TabIndex = 4;
            this.groupboxActivityDiag.TabStop = false;
            this.groupboxActivityDiag.Text = "Activity Diagrams";
            // 
            // listboxActivityDiag
            // 
            this.listboxActivityDiag.FormattingEnabled = true;
            this.listboxActivityDiag.Location = new System.Drawing.Point(9, 23);
            this.listboxActivityDiag.Name = "listboxActivityDiag";
            this.listboxActivityDiag.Size = new System.Drawing.Size(277, 173);
            this.listboxActivityDiag.TabIndex = 0;
            this.listboxActivityDiag.TabStop = false;
            this.listboxActivityDiag.SelectedIndexChanged += new System.EventHandler(this.listboxActivityDiag_SelectedIndexChanged);
            // 
            // groupboxStatus
            // 
            this.groupboxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupboxStatus.Controls.Add(this.textBoxResult);
            this.groupboxStatus.Controls.Add(this.textboxStatus);
            this.groupboxStatus.Location = new System.Drawing.Point(313, 8);
            this.groupboxStatus.Name = "groupboxStatus";
            this.groupboxStatus.Padding = new System.Windows.Forms.Padding(6);
            this.groupboxStatus.Size = new System.Drawing.Size(419, 206);
            this.groupboxStatus.TabIndex = 5;
            this.groupboxStatus.TabStop = false;
            this.groupboxStatus.Text = "Status";
            // 
            // textBoxResult
            // 
            this.textBoxResult.Enabled = false;
            this.textBoxResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxResult.Location = new System.Drawing.Point(10, 177);
            this.textBoxResult.Multiline = true;
            this.textBoxResult.Name = "textBoxResult";
            this.textBoxResult.ReadOnly = true;
            this.textBoxResult.Size = new System.Drawing.Size(400, 19);
            this.textBoxResult.TabIndex = 1;
            this.textBoxResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textboxStatus
            // 
            this.textboxStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textboxStatus.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textboxStatus.Cursor = System.Windows.Forms.Cursors.Default;
            this.textboxStatus.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.textboxStatus.Location = new System.Drawing.Point(10, 23);
            this.textboxStatus.Multiline = true;
            this.textboxStatus.Name = "textboxStatus";
            this.textboxStatus.ReadOnly = true;
            this.textboxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textboxStatus.Size = new System.Drawing.Size(400, 147);
            this.textboxStatus.TabIndex = 0;
            this.textboxStatus.TabStop = false;
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // groupboxSelected
            // 
            this.groupboxSelected.Controls.Add(this.textboxSelected);
            this.groupboxSelected.Location = new System.Drawing.Point(12, 220);
            this.groupboxSelected.Name = "groupboxSelected";
            this.groupboxSelected.Size = new System.Drawing.Size(720, 45);
            this.groupboxSelected.TabIndex = 6;
            this.groupboxSelected.TabStop = false;
            this.groupboxSelected.Text = "Selected Activity Diagram";
            // 
            // textboxSelected
            // 
            this.textboxSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.textboxSelected.Cursor = System.Windows.Forms.Cursors.Default;
            this.textboxSelected.Enabled = false;
            this.textboxSelected.Location = new System.Drawing.Point(9, 17);
            this.textboxSelected.Name = "textboxSelected";
            this.textboxSelected.ReadOnly = true;
            this.textboxSelected.Size = new System.Drawing.Size(702, 20);
            this.textboxSelected.TabIndex = 4;
            this.textboxSelected.TabStop = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(12, 446);
            this.progressBar.Margin = new System.Windows.Forms.Padding(8);
            this.progressBar.Maximum = 20;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(489, 16);
            this.progressBar.TabIndex = 7;
            // 
            // groupBoxDeploy
            // 
            this.groupBoxDeploy.Controls.Add(this.checkBoxBuild);
            this.groupBoxDeploy.Controls.Add(this.checkBoxDeployRepo);
            this.groupBoxDeploy.Controls.Add(this.buttonFindIp);
            this.groupBoxDeploy.Controls.Add(this.textBoxPassword);
            this.groupBoxDeploy.Controls.Add(this.label3);
            this.groupBoxDeploy.Controls.Add(this.label2);
            this.groupBoxDeploy.Controls.Add(this.textBoxIp);
            this.groupBoxDeploy.Controls.Add(this.checkboxDeploy);
            this.groupBoxDeploy.Location = new System.Drawing.Point(12, 329);
            this.groupBoxDeploy.Name = "groupBoxDeploy";
            this.groupBoxDeploy.Size = new System.Drawing.Size(720, 106);
            this.groupBoxDeploy.TabIndex = 8;
            this.groupBoxDeploy.TabStop = false;
            this.groupBoxDeploy.Text = "Build and Deploy";
            // 
            // checkBoxBuild
            // 
            this.checkBoxBuild.AutoSize = true;
            this.checkBoxBuild.Location = new System.Drawing.Point(9, 21);
            this.checkBoxBuild.Name = "checkBoxBuild";
            this.checkBoxBuild.Size = new System.Drawing.Size(127, 17);
            this.checkBoxBuild.TabIndex = 11;
            this.checkBoxBuild.TabStop = false;
            this.checkBoxBuild.Text = "Build generated code";
            this.checkBoxBuild.UseVisualStyleBackColor = true;
            // 
            // checkBoxDeployRepo
            // 
            this.checkBoxDeployRepo.AutoSize = true;
            this.checkBoxDeployRepo.Location = new System.Drawing.Point(9, 40);
            this.checkBoxDeployRepo.Name = "checkBoxDeployRepo";
            this.checkBoxDeployRepo.Size = new System.Drawing.Size(124, 17);
            this.checkBoxDeployRepo.TabIndex = 10;
            this.checkBoxDeployRepo.TabStop = false;
            this.checkBoxDeployRepo.Text = "Deploy to Repository";
            this.checkBoxDeployRepo.UseVisualStyleBackColor = true;
            this.checkBoxDeployRepo.CheckedChanged += new System.EventHandler(this.checkBoxDeployRepo_CheckedChanged);
            // 
            // buttonFindIp
            // 
            this.buttonFindIp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFindIp.Enabled = false;
            this.buttonFindIp.Location = new System.Drawing.Point(9, 81);
            this.buttonFindIp.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.buttonFindIp.Name = "buttonFindIp";
            this.buttonFindIp.Size = new System.Drawing.Size(133, 20);
            this.buttonFindIp.TabIndex = 9;
            this.buttonFindIp.Text = "Find IPs of Pis";
            this.buttonFindIp.UseVisualStyleBackColor = true;
            this.buttonFindIp.Click += new System.EventHandler(this.buttonFindIp_Click);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Enabled = false;
            this.textBoxPassword.Location = new System.Drawing.Point(148, 81);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(563, 20);
            this.textBoxPassword.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(145, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(301, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Enter the password of the Raspberry Pi (only if it is not default):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(145, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Enter the IP Address of the Raspberry Pi:";
            // 
            // textBoxIp
            // 
            this.textBoxIp.Enabled = false;
            this.textBoxIp.Location = new System.Drawing.Point(148, 37);
            this.textBoxIp.Name = "textBoxIp";
            this.textBoxIp.Size = new System.Drawing.Size(563, 20);
            this.textBoxIp.TabIndex = 4;
            // 
            // FredosarCodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 476);
            this.Controls.Add(this.groupBoxDeploy);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.groupboxSelected);
            this.Controls.Add(this.groupboxStatus);
            this.Controls.Add(this.groupboxActivityDiag);
            this.Controls.Add(this.buttonGenerate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupboxDestinationFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FredosarCodeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generate Code for FREDOSAR";
            this.groupboxDestinationFolder.ResumeLayout(false);
            this.groupboxDestinationFolder.PerformLayout();
            this.groupboxActivityDiag.ResumeLayout(false);
            this.groupboxStatus.ResumeLayout(false);
            this.groupboxStatus.PerformLayout();
            this.groupboxSelected.ResumeLayout(false);
            this.groupboxSelected.PerformLayout();
            this.groupBoxDeploy.ResumeLayout(false);
            this.groupBoxDeploy.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupboxDestinationFolder;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textboxPath;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonGenerate;
        private System.Windows.Forms.CheckBox checkboxDeploy;
        private System.Windows.Forms.GroupBox groupboxActivityDiag;
        private System.Windows.Forms.ListBox listboxActivityDiag;
        private System.Windows.Forms.GroupBox groupboxStatus;
        private System.Windows.Forms.TextBox textboxStatus;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.GroupBox groupboxSelected;
        private System.Windows.Forms.TextBox textboxSelected;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TextBox textBoxResult;
        private System.Windows.Forms.GroupBox groupBoxDeploy;
        private System.Windows.Forms.TextBox textBoxIp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonFindIp;
        private System.Windows.Forms.CheckBox checkBoxDeployRepo;
        private System.Windows.Forms.CheckBox checkBoxBuild;
    }
}
