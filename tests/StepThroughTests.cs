/*
 * Exercises the jobs behind the Step Through window by opening their dialogs directly and
 * answering them through TestRepository.Answering: importing use cases from XML, choosing a layer
 * matrix for a diagram, and reporting KPI validation items. One import test checks a full
 * document, from which actors, use cases, extends links, scenario steps, extensions and a diagram
 * are created. Another checks that a missing file is reported and that names that cannot be
 * resolved are skipped. The matrix test repeats the calls made after the dialog closes, in order:
 * remove, close, create, reopen.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BrilaRa.Functions.Import;
using BrilaRa.Functions.Transformation;
using BrilaRa.Logic;
using BrilaRa.Model;
using EA;
using Xunit;

namespace BrilaRa.Tests
{
    /// <summary>
    /// The Step Through window's jobs from the first code that runs under Mono: the dialogs its view
    /// model opens and the calls it makes after them.
    /// </summary>
    public class StepThroughTests
    {
        /// <summary>
        /// Key Customer extends Customer, and Express Order extends Order; extension 1a branches
        /// from step 1 and rejoins at step 2.
        /// </summary>
        private const string UseCases = @"<usecases>
  <actor name='Customer' type='TELTETIX::Business Actor'>Buys goods</actor>
  <actor name='Key Customer' type='TELTETIX::Business Actor' extends='Customer' />
  <usecase name='Order' type='TELTETIX::Business Use Case'>
    <description>Orders goods</description>
    <actors>Customer, Key Customer</actors>
    <main>
      <step number='1'><action>Choose goods</action></step>
      <step number='2'><action>Confirm order</action></step>
    </main>
    <extension number='1a' extending='1' joining='2'>
      <step number='1'><action>Goods out of stock</action></step>
    </extension>
  </usecase>
  <usecase name='Express Order' type='TELTETIX::Business Use Case' extends='Order' />
</usecases>";

        /// <summary>
        /// Returns the path of a new temporary file holding the XML.
        /// </summary>
        private static string WriteFile(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        /// <summary>
        /// Fills the file box and clicks Import on the import form; any other form, such as a
        /// message box, is closed so ShowDialog can return.
        /// </summary>
        private static void Import(TestRepository test, string path)
        {
            TestRepository.Answering(form =>
            {
                if (form is ImportXmlUCForm)
                {
                    form.Controls.Find("tbFile", true).Single().Text = path;
                    TestRepository.Click(form, "btnImport");
                }
                else
                {
                    form.Close();
                }
            }, () => new ImportXmlUCForm { Repository = test.Repository }.ShowDialog());
        }

        [Fact]
        public void ImportingUseCasesCreatesActorsUseCasesStepsConnectorsAndTheDiagram()
        {
            using (var test = new TestRepository())
            {
                Package package = EAHost.Sample.FindPackage(test.Repository.Models, "Business");
                // The import goes into the package selected in the tree, so that package is
                // selected first.
                test.Repository.TreeSelectedPackage = package;

                Import(test, WriteFile(UseCases));

                Element order = test.Element("Order");
                Assert.Equal("Business Use Case", order.Stereotype);
                Assert.Equal("Orders goods", order.Notes);
                // Key Customer's extends becomes exactly one Trace connector.
                Assert.Single(test.Element("Key Customer").Connectors.Cast<Connector>(), c => c.Type == "Trace");
                // Both listed actors get an association to Order.
                Assert.Equal(2, order.Connectors.Cast<Connector>().Count(c => c.Type == "Association"));
                // Express Order extending Order becomes an invokes connector on Order whose
                // supplier is Express Order.
                Assert.Single(order.Connectors.Cast<Connector>(), c => c.Stereotype == "invokes" && c.SupplierID == test.Element("Express Order").ElementID);

                // Sorted by Pos, so the check does not depend on collection order.
                ScenarioStep[] steps = order.Scenarios.Cast<Scenario>().Single(s => s.Type == "Basic Path").Steps.Cast<ScenarioStep>().OrderBy(s => s.Pos).ToArray();
                Assert.Equal(new[] { "Choose goods", "Confirm order" }, steps.Select(s => s.Name));
                // Extension 1a hangs on step 1, index 0, and its Join comes from joining.
                ScenarioExtension extension = steps[0].Extensions.Cast<ScenarioExtension>().Single();
                Assert.Equal("2", extension.Join);
                // The extension step's action is stored in Uses.
                Assert.Equal("Goods out of stock", extension.Scenario.Steps.Cast<ScenarioStep>().Single().Uses);

                Diagram diagram = EAHost.Sample.FindDiagram(test.Repository.Models, "Business_ucImport");
                // Four diagram objects, matching the two actors and two use cases imported.
                Assert.Equal(4, diagram.DiagramObjects.Count);
            }
        }

        [Fact]
        public void ImportSaysWhatIsMissingAndSkipsWhatItCannotResolve()
        {
            using (var test = new TestRepository(sample: false))
            {
                string said = null;
                TestRepository.Answering(form =>
                {
                    if (form is ImportXmlUCForm)
                    {
                        // A file that does not exist makes the form show a message, whose caption
                        // is kept below.
                        form.Controls.Find("tbFile", true).Single().Text = "/nonexistent.xml";
                        TestRepository.Click(form, "btnImport");
                        form.Close();
                    }
                    else
                    {
                        said = form.Text;
                        form.Close();
                    }
                }, () => new ImportXmlUCForm { Repository = test.Repository }.ShowDialog());
                Assert.Equal("Import Use Cases from XML", said);

                // A fresh package in an empty repository, handed straight to CreateFromXML.
                Package package = test.Repository.Models.AddNew("Model", "");
                package.Update();
                var xml = new XmlDocument();
                xml.LoadXml(@"<usecases>
  <actor name='Clerk' type='TELTETIX::Logical Actor' extends='Boss' />
  <actor name='Boss' type='TELTETIX::Logical Actor' />
  <usecase name='File' type='TELTETIX::Primary Use Case' extends='Archive'>
    <actors>Clerk ,Boss</actors>
    <main><step number='first'><action>Sort</action></step></main>
    <extension number='0a' extending='0'><step number='1'><action>Nothing to sort</action></step></extension>
  </usecase>
  <usecase name='Archive' type='TELTETIX::Primary Use Case' />
</usecases>");

                UCImportLogic.CreateFromXML(xml, test.Repository, package, false);

                // Clerk's extends names Boss, declared after it, and yields no connector.
                Assert.Empty(test.Element("Clerk").Connectors);
                Element file = test.Element("File");
                // File ends with one connector, to Boss; neither Clerk from its actor list nor the
                // later-declared Archive it extends is linked.
                Assert.Equal(new[] { test.Element("Boss").ElementID }, file.Connectors.Cast<Connector>().Select(c => c.SupplierID));
                // The step numbered 'first' still becomes the one basic-path step, and extension
                // 0a, extending step 0, attaches to it.
                ScenarioStep step = file.Scenarios.Cast<Scenario>().Single(s => s.Type == "Basic Path").Steps.Cast<ScenarioStep>().Single();
                Assert.Equal("Nothing to sort", step.Extensions.Cast<ScenarioExtension>().Single().Scenario.Steps.Cast<ScenarioStep>().Single().Uses);
                // No diagram is created in this run.
                Assert.Empty(package.Diagrams);
            }
        }

        [Fact]
        public void GeneratingALayerTheUserPicksReplacesTheDiagramsMatrix()
        {
            using (var test = new TestRepository())
            {
                Diagram diagram = test.OpenDiagram();
                // A business layer matrix first, so its replacement shows.
                MatrixLogic.CreateMatrixInDiagram(test.Repository, diagram, TELTETIXMatrixTypes.BusinessLayer);

                // As OnGenerateProperLayer does with the parameter 0.
                var selectMatrixForm = new SelectMatrixForm();
                DialogResult result = DialogResult.None;
                TestRepository.Answering(form =>
                {
                    ((ComboBox)form.Controls.Find("cbLayers", true).Single()).SelectedItem = TELTETIXMatrixTypes.ComponentLayer;
                    TestRepository.Click(form, "btnOk");
                }, () => result = selectMatrixForm.ShowDialog());
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(TELTETIXMatrixTypes.BusinessLayer, MatrixLogic.CheckForExistingMatrix(test.Repository, diagram.DiagramGUID));
                MatrixLogic.RemoveExistingMatrixFromDiagram(test.Repository, diagram.DiagramID, diagram.DiagramGUID);
                test.Repository.CloseDiagram(diagram.DiagramID);
                // The diagram is closed while the matrix is swapped and opened again afterwards.
                MatrixLogic.CreateMatrixInDiagram(test.Repository, diagram, selectMatrixForm.MatrixType);
                test.Repository.OpenDiagram(diagram.DiagramID);

                // Both t_xref rows now carry the component layer's name.
                Assert.Equal("TELTETIX_Component_Layer,TELTETIX_Component_Layer", test.Repository.Storage.Scalar("SELECT group_concat(Name) FROM t_xref WHERE Client = @p0", diagram.DiagramGUID));
                Assert.Contains("MatrixActive=1;", diagram.StyleEx);

                // A layer the repository has no matrix for changes nothing.
                MatrixLogic.CreateMatrixInDiagram(test.Repository, diagram, TELTETIXMatrixTypes.Unknown);
                // The rows are unchanged.
                Assert.Equal("TELTETIX_Component_Layer,TELTETIX_Component_Layer", test.Repository.Storage.Scalar("SELECT group_concat(Name) FROM t_xref WHERE Client = @p0", diagram.DiagramGUID));

                TestRepository.Answering(form => TestRepository.Click(form, "btnCancel"), () => result = new SelectMatrixForm().ShowDialog());
                // Cancel yields DialogResult.Cancel.
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void ValidatingKPIsReportsEachElementWithItsMessagesInTheOutputWindow()
        {
            using (var test = new TestRepository())
            {
                // As OnValidateKPIs does for each extracted element.
                foreach (ModelElement element in ModelElementLogic.ExtractElements(test.Repository))
                {
                    // Two fixed messages for every element.
                    test.Addin.ReportKPIValidationItem(ReportItemFactory.NewReportItem(element.Element, new[] { "Missing CAPEX KPI Element", "Missing OPEX Value" }));
                }

                // Nine lines: three extracted elements, each a name line and two messages.
                Assert.Equal(9, test.Repository.Output.Count);
                // The element line comes first, and its messages follow indented by four spaces.
                Assert.Equal(new[] { "[System] Order Goods", "[System]     Missing CAPEX KPI Element", "[System]     Missing OPEX Value" }, test.Repository.Output.Take(3));
            }
        }
    }
}
