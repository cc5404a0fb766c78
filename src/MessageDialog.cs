/*
 * Shows a title, a short line and a longer read-only error text; set the three properties before
 * showing the form, because Load copies them into the controls once.
 */
using System;
using System.Windows.Forms;

namespace BrilaRa.BaseGUI
{
    public partial class MessageDialog : Form
    {
        public string Title { get; set; }
        public string ErrorMessageShort { get; set; }
        public string ErrorMessage { get; set; }

        public MessageDialog()
        {
            InitializeComponent();
        }

        private void MessageForm_Load(object sender, EventArgs e)
        {
            Text = Title;
            errorMessageShort.Text = ErrorMessageShort;
            errorMessage.Text = ErrorMessage;
        }
    }
}
