/*
 * Opens the transformation, search and KPI dialogs directly and checks the logic behind them
 * against the sample repository. Add places new elements in the Business package and on the Layer
 * diagram so that extraction and transformation see them. Dialog tests answer each form as it
 * appears: the transformation form may open the search dialog, whose checked tree nodes decide
 * which entries of the repository file are created. The last tests call SearchModalLogic and
 * ModelElementLogic directly, checking how repository-file entries become typed children and which
 * neighbours become transform items.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using BrilaRa.Functions.KPI;
using BrilaRa.Functions.Transformation;
using BrilaRa.Logic;
using BrilaRa.Model;
using EA;
using Xunit;

namespace BrilaRa.Tests
{
    /// <summary>
    /// The dialogs that the Step Through window opens, opened directly, and the logic behind them.
    /// </summary>
    public class TransformationTests
    {
        /// <summary>
        /// Puts the new element in the Business package and onto the Layer diagram.
        /// </summary>
        private static Element Add(TestRepository test, string name, string type, string stereotype)
        {
            return EAHost.Sample.AddElement(EAHost.Sample.FindPackage(test.Repository.Models, "Business"), EAHost.Sample.FindDiagram(test.Repository.Models, "Layer"), name, type, stereotype, null);
        }

        [Fact]
        public void TransformingAHighLevelUseCaseCreatesItsItemsAndTheChildFromTheRepositoryFile()
        {
            using (var test = new TestRepository())
            {
                Element pay = test.Element("Pay Invoice");
                // Pay Invoice gets an invoked primary use case and an associated logical actor.
                EAHost.Sample.Connect(pay, Add(test, "Check Invoice", "UseCase", "TELTETIX::Primary Use Case"), "invokes");
                EAHost.Sample.Connect(pay, Add(test, "Accountant", "Actor", "TELTETIX::Logical Actor"), "");

                TestRepository.Answering(form =>
                {
                    if (form is ModelTransFrom)
                    {
                        ((ComboBox)form.Controls.Find("cbElements", true).Single()).SelectedIndex = 0;
                        TestRepository.Click(form, "btnAdd");
                        TestRepository.Click(form, "btnTransform");
                    }
                    else if (form is SearchModalForm)
                    {
                        ((TreeView)form.Controls.Find("tvElements", true).Single()).Nodes[0].Nodes[0].Checked = true;
                        TestRepository.Click(form, "btnChoose");
                    }
                }, () => new ModelTransFrom(test.Repository, TELTETIXMatrixTypes.None, true, ElementTypes.HighLevelUseCase).ShowDialog());

                // Output goes to a package named Transformations_ followed by the element's name.
                Package package = EAHost.Sample.FindPackage(test.Repository.Models, "Transformations_Pay Invoice");
                Element archive = test.Element("Archive Invoice");
                Assert.Equal(package.PackageID, archive.PackageID);
                Assert.Equal("Primary Use Case", archive.Stereotype);
                // The new Archive Invoice is linked from Pay Invoice with invokes.
                Assert.Equal("invokes", archive.Connectors.Cast<Connector>().Single(c => c.ClientID == pay.ElementID).Stereotype);
                var diagrams = package.Diagrams.Cast<Diagram>().ToDictionary(d => d.Name, d => d.DiagramObjects.Count);
                // The high-level use case diagram shows four objects, and the actor gets its own
                // diagram with one.
                Assert.Equal(4, diagrams["HighLevelUseCase_Pay Invoice"]);
                Assert.Equal(1, diagrams["LogicalActor_Accountant"]);
                Scenario path = test.Element("Pay Invoice").Scenarios.GetAt(0);
                // Pay Invoice's first scenario ends up with two steps.
                Assert.Equal(2, path.Steps.Count);
            }
        }

        [Fact]
        public void TransformingUseCasesListsTheUseCasesOfEveryKindAndTransformsTheChosenOne()
        {
            using (var test = new TestRepository())
            {
                string[] listed = null;
                TestRepository.Answering(form =>
                {
                    var elements = (ComboBox)form.Controls.Find("cbElements", true).Single();
                    listed = elements.Items.Cast<ModelElement>().Select(e => e.Element.Name).ToArray();
                    // The same handler answers every form; one with an empty list is closed rather
                    // than transformed.
                    if (listed.Length == 0)
                    {
                        form.Close();
                        return;
                    }
                    elements.SelectedIndex = 0;
                    TestRepository.Click(form, "btnTransform");
                }, () => new ModelTransFrom(test.Repository, TELTETIXMatrixTypes.None, false, ElementTypes.UseCase).ShowDialog());

                // Only the sample's use cases are listed, in this order.
                Assert.Equal(new[] { "Order Goods", "Pay Invoice" }, listed);
                Package package = EAHost.Sample.FindPackage(test.Repository.Models, "Transformations_Order Goods");
                Assert.Contains("BusinessUseCase_Order Goods", package.Diagrams.Cast<Diagram>().Select(d => d.Name));
            }
        }

        [Fact]
        public void ChoosingTakesTheResultWithACheckedChildAndOnlyTheCheckedChildren()
        {
            using (var test = new TestRepository())
            {
                var xml = new XmlDocument();
                // Two high-level use cases: Ship Order invokes Pack Parcel, of kind Primary, and
                // Label, which has none.
                xml.LoadXml("<R><UseCase name='Place Order' type='TELTETIX::High Level Use Case'><Invokes>Enter Order:Primary</Invokes></UseCase>"
                    + "<UseCase name='Ship Order' type='TELTETIX::High Level Use Case'><Invokes>Pack Parcel:Primary, Label</Invokes></UseCase></R>");
                // The item the search fills; it is renamed after the chosen result.
                var item = new TransformItem(ElementTypes.HighLevelUseCase, "Order");

                TestRepository.Answering(form =>
                {
                    ((SearchModalForm)form).XmlDoc = xml;
                    // XmlDoc is set before Search is clicked, so the search runs over this
                    // document.
                    TestRepository.Click(form, "btnSearch");
                    // "Label" has no kind, so its stereotype lacks the TELTETIX prefix.
                    ((TreeView)form.Controls.Find("tvElements", true).Single()).Nodes[1].Nodes[1].Checked = true;
                    TestRepository.Click(form, "btnChoose");
                }, () => new SearchModalForm { BaseItem = item, Toolbox = test.Addin }.ShowDialog());

                // The item takes the name of the result holding the checked child and keeps only
                // that child.
                Assert.Equal("Ship Order", item.Name);
                Assert.Equal(new[] { "Label" }, item.ChildItems.Select(child => child.Name));
            }
        }

        [Fact]
        public void CalculatingKPIsSumsTheClassifiedChildObjectsPerElementAndInTotal()
        {
            using (var test = new TestRepository())
            {
                Element capex = Add(test, "CAPEX", "Class", "TELTETIX_KPI");
                Element opex = Add(test, "OPEX", "Class", "TELTETIX_KPI");
                // Order Goods gets two CAPEX values and one OPEX value, Pay Invoice one OPEX
                // value.
                foreach (var entry in new[] { ("Order Goods", capex, "100"), ("Order Goods", capex, "50.5"), ("Order Goods", opex, "7"), ("Pay Invoice", opex, "3") })
                {
                    Element kpi = test.Element(entry.Item1).Elements.AddNew(entry.Item2.Name, "Object");
                    // ClassifierID ties each object to its KPI class, which decides the column it
                    // adds to.
                    kpi.ClassifierID = entry.Item2.ElementID;
                    // The value is kept in RunState between @VAR and @ENDVAR.
                    kpi.RunState = "@VAR;Variable=Value;Value=" + entry.Item3 + ";Op==;@ENDVAR;";
                    kpi.Update();
                }

                string[][] rows = null;
                TestRepository.Answering(form =>
                {
                    TestRepository.Click(form, "btnCalculate");
                    rows = ((ListView)form.Controls.Find("lvKPIs", true).Single()).Items.Cast<ListViewItem>()
                        .Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray()).ToArray();
                    form.Close();
                }, () => new KPICalculationForm { Repository = test.Repository }.ShowDialog());

                // Order Goods: 100 + 50.5 = 150.5 CAPEX and 7 OPEX; Pay Invoice: 3 OPEX; Customer
                // has none; Total sums each column, 150.5 and 7 + 3 = 10.
                Assert.Equal(new[] { new[] { "Order Goods", "150.5", "7" }, new[] { "Pay Invoice", "0", "3" }, new[] { "Customer", "0", "0" }, new[] { "Total", "150.5", "10" } }, rows);
            }
        }

        [Fact]
        public void SearchingTheRepositoryFileReadsActorsAndInvokesEntriesAsTypedChildren()
        {
            var xml = new XmlDocument();
            // A kind after the colon picks the type; entries without one take a default per list,
            // so Bank becomes a business actor and Book a plain use case.
            xml.LoadXml("<R><UseCase name='Pay Invoice' type='TELTETIX::High Level Use Case'><Actors>Clerk:Logical, Bank</Actors><Invokes> Archive:Primary,Book</Invokes></UseCase></R>");

            // 'Pay' matches Pay Invoice, and the children of the single hit are read.
            var children = SearchModalLogic.SearchFromXml(xml, "Pay", ElementTypes.HighLevelUseCase).Single().GetChildItems()
                .Select(child => child.Name + "/" + child.ElementType);

            // The leading space before Archive is dropped.
            Assert.Equal(new[] { "Clerk/LogicalActor", "Bank/BusinessActor", "Archive/PrimaryUseCase", "Book/UseCase" }, children);
        }

        [Fact]
        public void AddingTransformItemsDropsNeighboursThatSortBeforeTheParentItemsType()
        {
            using (var test = new TestRepository())
            {
                // A node without a stereotype is a component, which sorts after the business actor.
                EAHost.Sample.Connect(test.Element("Order Goods"), Add(test, "Server", "Node", ""), "");
                var elements = ModelElementLogic.ExtractElements(test.Repository);
                var parent = new TransformItem(ElementTypes.BusinessActor, "Parent");
                var items = new ObservableCollection<TransformItem>();

                // Both neighbours of Order Goods become items, and none becomes a child of parent.
                ModelElementLogic.AddTransformItems(items, elements, parent, elements.Single(e => e.Element.Name == "Order Goods"), true);

                Assert.Empty(parent.ChildItems);
                Assert.Equal(new[] { "Customer/BusinessActor", "Server/Component" }, items.Select(item => item.Name + "/" + item.ElementType));
            }
        }
    }
}
