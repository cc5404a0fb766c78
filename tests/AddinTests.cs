using System.Linq;
using BrilaRa.Logic;
using EA;
using Xunit;

namespace BrilaRa.Tests
{
    /// <summary>
    /// The add-in's jobs, started as EA starts them.
    /// </summary>
    public class AddinTests
    {
        [Fact]
        public void OpeningInsertsReferenceDataOnceAndDetectsTheStarWildcard()
        {
            using (var test = new TestRepository(sample: false))
            {
                // The operator is static and outlives each test, so it is set to "%" first; the
                // star can then only come back if opening probes the database again.
                DBLogic.SqlLikeOperator = "%";
                test.Addin.EA_FileOpen(test.Repository);

                Assert.Equal("*", DBLogic.SqlLikeOperator);
                // The pattern uses the star, the operator the opening has just detected.
                Assert.Equal(10, test.Query("select TRX from t_trxtypes where TRX like 'TELTETIX_*'", "TRX").Length);
                // Exactly two rows share this layer name, so inserting the reference data a second
                // time would raise the count.
                Assert.Equal(2, test.Query("select TRX from t_trxtypes where TRX = 'TELTETIX_Component_Layer'", "TRX").Length);
                Assert.Single(test.Query("select TemplateName from t_template", "TemplateName"));
                // Passing null checks the model itself, which needs no migration right after
                // opening.
                Assert.False(UpdateFactory.IsUpdateNeeded(test.Repository, null));
            }
        }

        [Fact]
        public void MigratingConvertsModelColoursAndElementVersionTags()
        {
            using (var test = new TestRepository())
            {
                // Both rows carry colours in the old format, so the migration has model colours to
                // convert.
                test.Repository.Execute("INSERT INTO t_trxtypes VALUES('matrixitem', 3, 'Name=Old;Color=12583167,0,0,0;', 'TELTETIX_Business_Layer', 99, '')");
                test.Repository.Execute("INSERT INTO t_xref (XrefID, Name, Type, Description) VALUES('{X1}', 'TELTETIX_Business_Layer', 'matrixitem', 'Color=33023,0,0,0;')");

                // Dialogs other than the migration form are closed unanswered.
                TestRepository.Answering(form =>
                {
                    if (form is Functions.Migration.MigrateElementsForm)
                    {
                        // Three elements are offered already checked, so clicking update migrates
                        // them all.
                        Assert.Equal(3, ((System.Windows.Forms.CheckedListBox)form.Controls.Find("listElements", true).Single()).CheckedItems.Count);
                        TestRepository.Click(form, "btnUpdate");
                    }
                    else
                    {
                        form.Close();
                    }
                }, () => test.Click("&Migrate Elements"));

                // Only the colour part is rewritten; the name before it stays as it was.
                Assert.Equal(new[] { "Name=Old;Color=0,0,0,15578623;" }, test.Query("select Notes from t_trxtypes where TRX_ID = 99", "Notes"));
                Assert.Equal(new[] { "Color=0,0,0,12574177;" }, test.Query("select Description from t_xref where XrefID = '{X1}'", "Description"));
                foreach (var name in new[] { "Order Goods", "Pay Invoice" })
                {
                    Element element = test.Element(name);
                    // The version tag is raised, while the element's own version is left at 1.0.
                    Assert.Equal("0.6", UpdateFactory.GetVersionTag(element).Value);
                    Assert.Equal("1.0", element.Version);
                }
                // After migrating, the model no longer reports an update.
                Assert.False(UpdateFactory.IsUpdateNeeded(test.Repository, null));
            }
        }

        [Fact]
        public void HidingNamespacesTogglesTheCurrentDiagram()
        {
            using (var test = new TestRepository())
            {
                int diagramId = test.OpenDiagram().DiagramID;

                test.Click("Hide &Namespaces", "Diagram");

                // One click turns the flag on, so the sample diagram starts with it off.
                Assert.True(test.Repository.GetDiagramByID(diagramId).HighlightImports);
            }
        }

        [Fact]
        public void HidingRelationshipsHidesTheLinksOfOtherLayers()
        {
            using (var test = new TestRepository())
            {
                int diagramId = test.OpenDiagram().DiagramID;

                test.Click("Hide &Relationships", "Diagram");

                var hidden = test.Repository.GetDiagramByID(diagramId).DiagramLinks.Cast<DiagramLink>()
                    .ToDictionary(link => test.Repository.GetConnectorByID(link.ConnectorID).Stereotype, link => link.IsHidden);
                Assert.True(hidden["Component Link"]);
                Assert.False(hidden["Information Flow"]);
            }
        }

        [Fact]
        public void ActivatingTheToolboxActivatesTheTELTETIXToolbox()
        {
            using (var test = new TestRepository(sample: false))
            {
                test.Click("&Activate Toolbox");

                Assert.Equal("TELTETIX Toolbox", test.Repository.ActiveToolbox);
            }
        }
    }
}
