namespace BrilaRa.Functions.KPI
{
    partial class KPICalculationForm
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
            System.Windows.Forms.ColumnHeader columnElement;
            System.Windows.Forms.ColumnHeader columnCapex;
            System.Windows.Forms.ColumnHeader columnOpex;
            this.lvKPIs = new System.Windows.Forms.ListView();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            columnElement = new System.Windows.Forms.ColumnHeader();
            columnCapex = new System.Windows.Forms.ColumnHeader();
            columnOpex = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // columns
            columnElement.Text = "Element";
            columnElement.Width = 400;
            columnCapex.Text = "CAPEX";
            columnCapex.Width = 130;
            columnOpex.Text = "OPEX";
            columnOpex.Width = 130;
            // lvKPIs
            this.lvKPIs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvKPIs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnElement, columnCapex, columnOpex });
            this.lvKPIs.FullRowSelect = true;
            this.lvKPIs.Location = new System.Drawing.Point(12, 12);
            this.lvKPIs.Name = "lvKPIs";
            this.lvKPIs.Size = new System.Drawing.Size(688, 315);
            this.lvKPIs.TabIndex = 0;
            this.lvKPIs.UseCompatibleStateImageBehavior = false;
            this.lvKPIs.View = System.Windows.Forms.View.Details;
            // lblMessage
            this.lblMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessage.Location = new System.Drawing.Point(12, 333);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(688, 18);
            this.lblMessage.TabIndex = 1;
            // btnCalculate
            this.btnCalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCalculate.Location = new System.Drawing.Point(544, 357);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(75, 23);
            this.btnCalculate.TabIndex = 2;
            this.btnCalculate.Text = "Calculate";
            this.btnCalculate.UseVisualStyleBackColor = true;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // btnClose
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(625, 357);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // KPICalculationForm
            this.AcceptButton = this.btnCalculate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(712, 391);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCalculate);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lvKPIs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "KPICalculationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Calculate KPIs";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListView lvKPIs;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnCalculate;
        private System.Windows.Forms.Button btnClose;
    }
}
