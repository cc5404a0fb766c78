/*
 * Shows a dialog for choosing one of five matrix layers. OK copies the chosen layer into
 * MatrixType and closes the dialog. Cancel closes it without setting MatrixType.
 */
using System;
using System.Windows.Forms;
using BrilaRa.Model;

namespace BrilaRa.Functions.Transformation
{
    public partial class SelectMatrixForm : Form
    {
        /// <summary>
        /// The layer the user picked; None until OK is clicked.
        /// </summary>
        public TELTETIXMatrixTypes MatrixType { get; private set; }

        public SelectMatrixForm()
        {
            InitializeComponent();
            this.cbLayers.Items.AddRange(new object[] { TELTETIXMatrixTypes.BusinessLayer, TELTETIXMatrixTypes.FunctionLayer, TELTETIXMatrixTypes.InformationLayer, TELTETIXMatrixTypes.CommunicationLayer, TELTETIXMatrixTypes.ComponentLayer });
            // Selecting the first layer up front keeps SelectedItem from being null, so the cast
            // on OK cannot fail on an empty choice.
            this.cbLayers.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.MatrixType = (TELTETIXMatrixTypes)this.cbLayers.SelectedItem;
            this.DialogResult = DialogResult.OK;
        }
    }
}
