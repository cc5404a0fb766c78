// Stand-in for the host EA's automation object ScenarioExtension: an alternate path that branches
// off a scenario step, stored in t_scenarioextensions. As in EA, the path is a scenario of its own
// (listed with the element's scenarios), made when the extension is first stored.
using System;
using System.Globalization;

namespace EA
{
    public class ScenarioExtension
    {
        private readonly Repository repository;
        private readonly StoredRow row;
        private readonly string scenarioType;
        private Scenario scenario;

        private ScenarioExtension(Repository repository, StoredRow row, string scenarioType)
        {
            this.repository = repository;
            this.row = row;
            this.scenarioType = scenarioType;
        }

        internal static ScenarioExtension Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_scenarioextensions", "ExtensionID", id);
            return row == null ? null : new ScenarioExtension(repository, row, "Alternate");
        }

        internal static ScenarioExtension New(Repository repository, string name, string type, Func<int> stepId)
        {
            var row = new StoredRow(repository, "t_scenarioextensions", "ExtensionID");
            row.Set("Name", name ?? "");
            row.Set("Joining", "");
            row.Set("ScenarioID", 0);
            row.Set("ea_guid", Storage.NewGuid());
            row.Owner("StepID", stepId);
            return new ScenarioExtension(repository, row, string.IsNullOrEmpty(type) ? "Alternate" : type);
        }

        internal int ExtensionID
        {
            get { return row.Id; }
        }

        public string Name
        {
            get { return row.Text("Name"); }
            set { row.Set("Name", value ?? ""); }
        }

        /// <summary>
        /// Where the path joins the scenario again.
        /// </summary>
        public string Join
        {
            get { return row.Text("Joining"); }
            set { row.Set("Joining", value ?? ""); }
        }

        /// <summary>
        /// The extension's own scenario, with its steps; null until the extension is stored.
        /// </summary>
        public Scenario Scenario
        {
            get
            {
                if (scenario == null && row.Number("ScenarioID") != 0)
                {
                    scenario = Scenario.Fetch(repository, row.Number("ScenarioID"));
                }
                return scenario;
            }
        }

        public bool Update()
        {
            if (!row.Save())
            {
                return false;
            }
            if (row.Number("ScenarioID") != 0)
            {
                return true;
            }
            object elementId = repository.Storage.Scalar(
                "SELECT s.Object_ID FROM t_scenariosteps st JOIN t_objectscenarios s ON s.ScenarioID = st.ScenarioID WHERE st.StepID = @p0",
                row.Number("StepID"));
            var path = Scenario.New(repository, Name, scenarioType, () => elementId == null ? 0 : Convert.ToInt32(elementId, CultureInfo.InvariantCulture));
            if (!path.Update())
            {
                return false;
            }
            scenario = path;
            row.Set("ScenarioID", path.ScenarioID);
            return row.Save();
        }
    }
}
