// Stand-in for the host EA's automation object Scenario: a scenario of an element (e.g. a use
// case's "Basic Path"), stored in t_objectscenarios, with its steps.
using System;
using System.Globalization;
using System.Linq;

namespace EA
{
    /// <summary>
    /// EA's Scenario also has Notes, Weight and XMLContent; this stub keeps only the name, type,
    /// GUID and steps, so code that reads those other properties does not compile against it.
    /// </summary>
    public class Scenario
    {
        private readonly Repository repository;
        private readonly StoredRow row;
        private Collection steps;

        private Scenario(Repository repository, StoredRow row)
        {
            this.repository = repository;
            this.row = row;
        }

        internal static Scenario Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_objectscenarios", "ScenarioID", id);
            return row == null ? null : new Scenario(repository, row);
        }

        internal static Scenario New(Repository repository, string name, string type, Func<int> elementId)
        {
            var row = new StoredRow(repository, "t_objectscenarios", "ScenarioID");
            row.Set("Scenario", name ?? "");
            row.Set("ScenarioType", type ?? "");
            row.Set("ea_guid", Storage.NewGuid());
            row.Owner("Object_ID", elementId);
            return new Scenario(repository, row);
        }

        internal int ScenarioID
        {
            get { return row.Id; }
        }

        public string ScenarioGUID
        {
            get { return row.Text("ea_guid"); }
        }

        public string Name
        {
            get { return row.Text("Scenario"); }
            set { row.Set("Scenario", value ?? ""); }
        }

        public string Type
        {
            get { return row.Text("ScenarioType"); }
            set { row.Set("ScenarioType", value ?? ""); }
        }

        /// <summary>
        /// The steps by position. AddNew's type is the step type as a number ("0" system, "1"
        /// actor) or name.
        /// </summary>
        public Collection Steps
        {
            get
            {
                if (steps == null)
                {
                    steps = new Collection(
                        () => repository.Storage.Ids("SELECT StepID FROM t_scenariosteps WHERE ScenarioID = @p0 AND ScenarioID <> 0 ORDER BY Pos, StepID", ScenarioID)
                            .Select(id => (object)ScenarioStep.Fetch(repository, id)),
                        (name, type) => ScenarioStep.New(repository, name, StepType(type), () => ScenarioID),
                        item => repository.Storage.DeleteStep(((ScenarioStep)item).StepID));
                }
                return steps;
            }
        }

        private static ScenarioStepType StepType(string type)
        {
            int number;
            if (int.TryParse(type, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return (ScenarioStepType)number;
            }
            return type.IndexOf("actor", StringComparison.OrdinalIgnoreCase) >= 0 ? ScenarioStepType.stActor : ScenarioStepType.stSystem;
        }

        public bool Update()
        {
            return row.Save();
        }
    }
}
