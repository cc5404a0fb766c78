/*
 * Dialog that lists the given model elements needing a migration update, lets the user check or
 * uncheck them, and updates the checked ones through UpdateFactory. Repository and Elements must
 * be set before the form loads, since Load filters Elements against Repository. Failures are
 * gathered with their error text and shown in one MessageDialog, and either way the form closes
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BrilaRa.Model;

namespace BrilaRa.Functions.Migration
{
    public partial class MigrateElementsForm : Form
    {
        private static readonly string Caption = BrilaRa.Properties.Resources.MigrateElements_Caption;

        public EA.Repository Repository { get; set; }

        public List<ModelElement> Elements { get; set; }

        public MigrateElementsForm()
        {
            InitializeComponent();
        }

        private void TELTETIXElementsForm_Load(object sender, EventArgs e)
        {
            // Only elements for which IsUpdateNeeded returns true are listed, and every one of
            // them starts checked.
            this.Elements.Where(c => UpdateFactory.IsUpdateNeeded(this.Repository, c.Element)).ToList().ForEach(c => this.listElements.Items.Add(c, CheckState.Checked));

            if (this.listElements.Items.Count == 0)
            {
                MessageBox.Show(BrilaRa.Properties.Resources.MigrateElements_AlreadyUpToDate, Caption);
                // With nothing to migrate, setting DialogResult closes a modally shown form right
                // after the message.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                return;
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            bool success = true;
            List<ModelElement> failed = new List<ModelElement>();

            // Where is lazy, so each UpdateElement call runs while the loop enumerates, and the
            // body sees only elements whose update returned false.
            foreach (ModelElement container in this.listElements.CheckedItems.Cast<ModelElement>().Where(container => !UpdateFactory.UpdateElement(this.Repository, container.Element)))
            {
                // LastError is read right after the failing call, before the next element's update
                // runs.
                container.LastError = UpdateFactory.LastError;
                success = false;
                failed.Add(container);
            }

            if (success)
            {
                MessageBox.Show(BrilaRa.Properties.Resources.MigrateElements_Success, Caption);
            }
            else
            {
                StringBuilder sb = new StringBuilder();

                foreach (ModelElement f in failed)
                {
                    sb.AppendLine(f.ToString());
                    sb.AppendLine(f.LastError);
                }

                BrilaRa.BaseGUI.MessageDialog frmMessage = new BrilaRa.BaseGUI.MessageDialog
                {
                    Title = Caption,
                    ErrorMessageShort = BrilaRa.Properties.Resources.MigrateElements_Errors,
                    ErrorMessage = sb.ToString(),
                };

                frmMessage.ShowDialog();
                frmMessage.Dispose();
            }

            // OK is set even when some updates failed.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.listElements.Items.Count; i++)
            {
                this.listElements.SetItemChecked(i, true);
            }
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.listElements.Items.Count; i++)
            {
                this.listElements.SetItemChecked(i, false);
            }
        }
    }
}
