using System;
using System.Windows.Forms;

using BrilaRa.BaseGUI.Views;

namespace BrilaRa.BaseGUI
{
    partial class StepThroughDockable
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(
            bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        private StepThroughView      stepThroughView;
        private System.Windows.Forms.Integration.ElementHost elementHost;

        private void InitializeComponent()
        {
            elementHost = new System.Windows.Forms.Integration.ElementHost();
            stepThroughView = new StepThroughView();
            this.SuspendLayout();

            // Set up the ElementHost
            this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost.Location = new System.Drawing.Point(0, 0);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(500, 318);
            this.elementHost.TabIndex = 1;
            this.elementHost.Text = "elementHost";
            this.elementHost.Child = stepThroughView;

            // 
            // StepThroughDockable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost);
            this.Name = "StepThroughDockable";
            this.Size = new System.Drawing.Size(500, 318);
            this.Load += new System.EventHandler(this.StepThroughDockable_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
