namespace BrilaRa.Functions.FredosarCodeGen
{
    partial class FindIpForm
    {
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
            this.listBoxIps = new System.Windows.Forms.ListBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxIps
            // 
            this.listBoxIps.FormattingEnabled = true;
            this.listBoxIps.Location = new System.Drawing.Point(12, 12);
            this.listBoxIps.Name = "listBoxIps";
            this.listBoxIps.Size = new System.Drawing.Size(260, 121);
            this.listBoxIps.TabIndex = 0;
            // 
            // buttonSelect
            // 
            this.buttonSelect.Location = new System.Drawing.Point(178, 142);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(94, 28);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "Use IP";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // FindIpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 182);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.listBoxIps);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindIpForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find IPs of Pis";
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ListBox listBoxIps;
        private System.Windows.Forms.Button buttonSelect;
    }
}
