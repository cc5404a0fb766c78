/*
 * Each click recalculates a three-column list: one row per extracted element with its CAPEX and
 * OPEX sums, then a Total row. If the CAPEX or OPEX KPI class cannot be found, only a message is
 * shown.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using EA;
using BrilaRa.Logic;

namespace BrilaRa.Functions.KPI
{
    /// <summary>
    /// Calculates the CAPEX and OPEX of the elements by using the KPI definition: an element's KPI
    /// entries are its child objects classified by the CAPEX or OPEX class, each worth the value of
    /// its run state variable Value.
    /// </summary>
    public partial class KPICalculationForm : Form
    {
        public EA.Repository Repository { get; set; }

        public KPICalculationForm()
        {
            InitializeComponent();
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            // Earlier results are cleared so that repeated clicks do not stack rows.
            this.lvKPIs.Items.Clear();
            var capex = ModelElementLogic.GetKPIClassElement(this.Repository, "CAPEX");
            var opex = ModelElementLogic.GetKPIClassElement(this.Repository, "OPEX");
            if (capex == null || opex == null)
            {
                this.lblMessage.Text = "The KPI definition (TELTETIX_KPI classes CAPEX and OPEX) is missing.";
                return;
            }

            var total = new Pair<double, double>();
            foreach (var modelElement in ModelElementLogic.ExtractElements(this.Repository))
            {
                var sums = new Pair<double, double>();
                foreach (Element entry in modelElement.Element.Elements)
                {
                    var kpi = ModelElementLogic.GetClassifierElement(this.Repository, entry);
                    double amount;
                    // On a failed parse, TryParse leaves amount at 0, so a missing or unparsable
                    // Value adds nothing. Under the invariant culture "1.5" parses, while "1,5"
                    // fails and counts as 0.
                    double.TryParse(ModelElementLogic.GetObjectRunstate(this.Repository, entry, "Value"), NumberStyles.Float, CultureInfo.InvariantCulture, out amount);
                    // An entry with no classifier (kpi null) or with any other classifier matches
                    // neither branch and is ignored.
                    if (kpi?.ElementID == capex.ElementID)
                        sums.Item1 += amount;
                    else if (kpi?.ElementID == opex.ElementID)
                        sums.Item2 += amount;
                }

                // Every element gets a row, even when both sums are 0.
                this.AddRow(modelElement.Element.Name, sums);
                total.Item1 += sums.Item1;
                total.Item2 += sums.Item2;
            }

            // The Total row adds up the element rows: A with CAPEX 10 and OPEX 2 plus B with CAPEX
            // 5 gives 15 and 2.
            this.AddRow("Total", total);
            // Clears any earlier missing-definition message.
            this.lblMessage.Text = "";
        }

        private void AddRow(string name, Pair<double, double> sums)
        {
            // Invariant formatting keeps the output in step with the parsing, so 1.5 prints as
            // "1.5" on every locale.
            this.lvKPIs.Items.Add(new ListViewItem(new[] { name, sums.Item1.ToString(CultureInfo.InvariantCulture), sums.Item2.ToString(CultureInfo.InvariantCulture) }));
        }
    }
}
