// Stand-in for the host EA's automation object ScenarioStep: a step of a scenario, stored in
// t_scenariosteps, with the extensions (alternate paths) that branch off it.
using System;
using System.Globalization;
using System.Linq;

namespace EA
{
    public class ScenarioStep
    {
        private readonly Repository repository;
        private readonly StoredRow row;
        private Collection extensions;

        private ScenarioStep(Repository repository, StoredRow row)
        {
            this.repository = repository;
            this.row = row;
        }

        internal static ScenarioStep Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_scenariosteps", "StepID", id);
            return row == null ? null : new ScenarioStep(repository, row);
        }

        internal static ScenarioStep New(Repository repository, string name, ScenarioStepType type, Func<int> scenarioId)
        {
            var row = new StoredRow(repository, "t_scenariosteps", "StepID");
            row.Set("Name", name ?? "");
            row.Set("StepType", (int)type);
            row.Set("Link", "");
            row.Set("Uses", "");
            row.Set("ea_guid", Storage.NewGuid());
            row.Owner("ScenarioID", scenarioId);
            return new ScenarioStep(repository, row);
        }

        internal int StepID
        {
            get { return row.Id; }
        }

        public string Name
        {
            get { return row.Text("Name"); }
            set { row.Set("Name", value ?? ""); }
        }

        /// <summary>
        /// The step's position; a new step whose position is not set comes after the scenario's
        /// last step.
        /// </summary>
        public int Pos
        {
            get { return row.Number("Pos"); }
            set { row.Set("Pos", value); }
        }

        /// <summary>
        /// The GUID of the element the step links to.
        /// </summary>
        public string Link
        {
            get { return row.Text("Link"); }
            set { row.Set("Link", value ?? ""); }
        }

        public string Uses
        {
            get { return row.Text("Uses"); }
            set { row.Set("Uses", value ?? ""); }
        }

        public ScenarioStepType StepType
        {
            get { return (ScenarioStepType)row.Number("StepType"); }
            set { row.Set("StepType", (int)value); }
        }

        /// <summary>
        /// The extensions of the step. AddNew's type is the type of the extension's own scenario,
        /// e.g. "Alternate".
        /// </summary>
        public Collection Extensions
        {
            get
            {
                if (extensions == null)
                {
                    extensions = new Collection(
                        () => repository.Storage.Ids("SELECT ExtensionID FROM t_scenarioextensions WHERE StepID = @p0 AND StepID <> 0 ORDER BY ExtensionID", StepID)
                            .Select(id => (object)ScenarioExtension.Fetch(repository, id)),
                        (name, type) => ScenarioExtension.New(repository, name, type, () => StepID),
                        item => repository.Storage.DeleteExtension(((ScenarioExtension)item).ExtensionID));
                }
                return extensions;
            }
        }

        public bool Update()
        {
            if (row.Id == 0 && row.Get("Pos") == null)
            {
                int scenarioId = row.Number("ScenarioID");
                object last = scenarioId == 0 ? null : repository.Storage.Scalar("SELECT MAX(Pos) FROM t_scenariosteps WHERE ScenarioID = @p0", scenarioId);
                row.Set("Pos", last == null ? 1 : Convert.ToInt32(last, CultureInfo.InvariantCulture) + 1);
            }
            return row.Save();
        }
    }
}
