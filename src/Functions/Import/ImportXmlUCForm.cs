/*
 * Lets the user pick an XML file and hands it to UCImportLogic, which imports it into the package
 * selected in the project browser, with a new diagram if the check box is set.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using EA;
using BrilaRa.Logic;

namespace BrilaRa.Functions.Import
{
    public partial class ImportXmlUCForm : Form
    {
        private const string Caption = "Import Use Cases from XML";

        /// <summary>
        /// Must be set before Import is clicked; the handler reads the selected package from it.
        /// </summary>
        public Repository Repository { get; set; }

        public ImportXmlUCForm()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.tbFile.Text = this.openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Imports the file's actors and use cases into the package selected in the project tree.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // A missing file or a missing package shows a message and returns, leaving the dialog
            // open for another try.
            if (!File.Exists(this.tbFile.Text))
            {
                MessageBox.Show("Please choose an existing XML file!", Caption);
                return;
            }
            Package package = this.Repository.GetTreeSelectedPackage();
            if (package == null)
            {
                MessageBox.Show("Please select the destination package in the project browser!", Caption);
                return;
            }
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(this.tbFile.Text);
            UCImportLogic.CreateFromXML(xmlDoc, this.Repository, package, this.cbDiagram.Checked);
            // Setting DialogResult closes the modal dialog, and it does so only after a completed
            // import.
            this.DialogResult = DialogResult.OK;
        }
    }
}
