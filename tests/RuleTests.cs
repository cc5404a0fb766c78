/*
 * Checks, without the UI, how VersionString parses and orders version texts, when UpdateFactory
 * asks for a model update, which LIKE wildcard DBLogic chooses, and how MatrixLogic adds and
 * removes a layer matrix on an open diagram. Each repository test opens its own temporary
 * repository and disposes it.
 */
using BrilaRa.Logic;
using BrilaRa.Model;
using EA;
using Xunit;

namespace BrilaRa.Tests
{
    /// <summary>
    /// The rules that opening, migrating and the layer matrices rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void VersionStringStopsAtTheFirstPartThatIsNoNumberAndComparesMissingPartsAsZero()
        {
            // Parsing stops at 'x', so Minor and Build stay null and Version keeps only the part
            // read.
            var version = new VersionString("1.x.3");
            Assert.Equal(1, version.Major);
            Assert.Null(version.Minor);
            Assert.Null(version.Build);
            Assert.Equal("1", version.Version);

            // Missing parts count as 0: 0.6 equals 0.6.0, and 0.5.9 is below 0.6 because the minor
            // part decides before the build part.
            Assert.True(new VersionString("0.6").Equals(new VersionString("0.6.0")));
            Assert.True(new VersionString("0.5.9").CompareTo(new VersionString("0.6")) < 0);
            Assert.True(new VersionString("1").CompareTo(new VersionString("0.9.9")) > 0);
        }

        [Fact]
        public void UpdateIsNeededForElementsBelowTheCurrentVersionAndForOldModelColours()
        {
            using (var test = new TestRepository())
            {
                // Two sample elements need an update; Customer does not.
                Assert.True(UpdateFactory.IsUpdateNeeded(test.Repository, test.Element("Order Goods")));
                Assert.True(UpdateFactory.IsUpdateNeeded(test.Repository, test.Element("Pay Invoice")));
                Assert.False(UpdateFactory.IsUpdateNeeded(test.Repository, test.Element("Customer")));

                // With no element only the layer colours count; the colour written next makes the
                // function layer count as old.
                Assert.False(UpdateFactory.IsUpdateNeeded(test.Repository, null));
                test.Repository.Execute("UPDATE t_trxtypes SET Notes = 'Color=12583167,0,0,0;' WHERE TRX = 'TELTETIX_Function_Layer'");
                Assert.True(UpdateFactory.IsUpdateNeeded(test.Repository, null));
            }
        }

        [Fact]
        public void LikeProbeFallsBackToPercentWhereTheStarMatchesNothing()
        {
            using (var test = new TestRepository(sample: false))
            {
                // With usystables empty, the '*' probe matches nothing and the operator falls back
                // to '%'.
                test.Repository.Execute("DELETE FROM usystables");

                DBLogic.SetSqlLikeOperatorAccordingToDb(test.Repository);

                Assert.Equal("%", DBLogic.SqlLikeOperator);
            }
        }

        [Fact]
        public void MatrixIsCheckedCreatedAndRemovedOnADiagram()
        {
            using (var test = new TestRepository())
            {
                Diagram diagram = test.OpenDiagram();
                Assert.Equal(TELTETIXMatrixTypes.None, MatrixLogic.CheckForExistingMatrix(test.Repository, diagram.DiagramGUID));

                MatrixLogic.CreateMatrixInDiagram(test.Repository, diagram, TELTETIXMatrixTypes.CommunicationLayer);

                Assert.Equal(TELTETIXMatrixTypes.CommunicationLayer, MatrixLogic.CheckForExistingMatrix(test.Repository, diagram.DiagramGUID));
                // The communication layer matrix writes two t_xref rows for the diagram, in
                // partitions 0 and 1.
                Assert.Equal("0,1", test.Repository.Storage.Scalar("SELECT group_concat(Partition) FROM (SELECT Partition FROM t_xref WHERE Client = @p0 ORDER BY Partition)", diagram.DiagramGUID));
                // StyleEx toggles only MatrixActive; SwimlanesActive stays 0 both ways.
                Assert.Equal("MatrixActive=1;SwimlanesActive=0;", diagram.StyleEx);

                MatrixLogic.RemoveExistingMatrixFromDiagram(test.Repository, diagram.DiagramID, diagram.DiagramGUID);

                Assert.Equal(TELTETIXMatrixTypes.None, MatrixLogic.CheckForExistingMatrix(test.Repository, diagram.DiagramGUID));
                Assert.Equal("MatrixActive=0;SwimlanesActive=0;", diagram.StyleEx);
            }
        }
    }
}
