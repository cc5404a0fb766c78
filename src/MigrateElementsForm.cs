/*
 * Lets the user pick which out-of-date entries to migrate and then runs the migration on them.
 * Repository and Elements must be set before the form is shown, since Load filters Elements
 * through UpdateFactory.IsUpdateNeeded and adds the remaining entries already checked. Update
 * migrates each checked entry, collects the failures with their error text and reports them in a
 * MessageDialog. The two small buttons check or uncheck every row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EA;
using BrilaRa.BaseGUI;

namespace BrilaRa
{
    public partial class MigrateElementsForm : Form
    {
        private const string Caption = "Migration to current version";
        public Repository Repository { get; set; }
        public List<ElementContainer> Elements { get; set; }

        public MigrateElementsForm()
        {
            InitializeComponent();
        }

        private void TELTETIXElementsForm_Load(object sender, EventArgs e)
        {
            foreach (var container in Elements.Where(c => UpdateFactory.IsUpdateNeeded(Repository, c.Element)))
            {
                listElements.Items.Add(container, CheckState.Checked);
            }
            // With nothing to migrate, the dialog ends at once with OK, the same result the caller
            // gets after a run.
            if (listElements.Items.Count == 0)
            {
                MessageBox.Show("All TELTETIX-Elements are already up to date!", Caption);
                DialogResult = DialogResult.OK;
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            var success = true;
            var elementsFailed = new List<ElementContainer>();
            // UpdateElement runs lazily inside this loop, one checked entry at a time. As a
            // result, the static UpdateFactory.LastError read just below still belongs to the
            // entry that failed, before the next failure overwrites it.
            foreach (var container in listElements.CheckedItems.Cast<ElementContainer>().Where(container => !UpdateFactory.UpdateElement(Repository, container.Element)))
            {
                container.LastError = UpdateFactory.LastError;
                success = false;
                elementsFailed.Add(container);
            }
            if (success)
                MessageBox.Show("Selected TELTETIX-Elements successfully migrated to current version!", Caption);
            else
            {
                var stringBuilder = new StringBuilder();
                foreach (var container in elementsFailed)
                {
                    stringBuilder.AppendLine(container.ToString());
                    stringBuilder.AppendLine(container.LastError);
                }
                var messageDialog = new MessageDialog { Title = Caption, ErrorMessageShort = "Following TELTETIX-Elements could not be successfully migrated to current version:", ErrorMessage = stringBuilder.ToString() };
                messageDialog.ShowDialog();
                messageDialog.Dispose();
            }
            // The form closes with OK whether or not any migration failed.
            DialogResult = DialogResult.OK;
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listElements.Items.Count; i++)
            {
                listElements.SetItemChecked(i, true);
            }
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < listElements.Items.Count; i++)
            {
                listElements.SetItemChecked(i, false);
            }
        }
    }
}
