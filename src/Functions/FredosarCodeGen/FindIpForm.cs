using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Toolbox.Core.Interfaces;

namespace BrilaRa.Functions.FredosarCodeGen
{
    /// <summary>
    /// Lists the Raspberry Pis that the ARP scan of the network finds; the chosen address goes to
    /// the FREDOSAR form.
    /// </summary>
    public partial class FindIpForm : Form
    {
        /// <summary>
        /// The start of a Raspberry Pi's hardware address, as arp prints it.
        /// </summary>
        private const string PiMacPrefix = "b8-27-eb";

        public IToolboxInfo Toolbox { get; set; }

        public FredosarCodeForm fredosarForm { get; set; }

        private List<string> ips = new List<string>();

        public FindIpForm()
        {
            InitializeComponent();
        }

        public void scanNetwork()
        {
            this.ips = GenerateCode.Deployment.GetArpResult().Where(entry => entry.MacAddress.StartsWith(PiMacPrefix))
                .Select(entry => entry.Ip).ToList();
        }

        public bool showIps()
        {
            if (this.ips.Count == 0)
            {
                MessageBox.Show("No Raspberry Pi was found in the network.", "Find IPs of Pis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            this.listBoxIps.DataSource = this.ips;
            return true;
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            this.fredosarForm.setIp((string)this.listBoxIps.SelectedItem);
            this.Close();
        }
    }
}
