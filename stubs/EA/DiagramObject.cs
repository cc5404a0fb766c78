// Stand-in for the host EA's automation object DiagramObject: an element shown on a diagram,
// stored in t_diagramobjects. The stand-in draws nothing, so it keeps no position.
using System;

namespace EA
{
    public class DiagramObject
    {
        private readonly StoredRow row;

        private DiagramObject(StoredRow row)
        {
            this.row = row;
        }

        internal static DiagramObject Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_diagramobjects", "Instance_ID", id);
            return row == null ? null : new DiagramObject(row);
        }

        internal static DiagramObject New(Repository repository, Func<int> diagramId)
        {
            var row = new StoredRow(repository, "t_diagramobjects", "Instance_ID");
            row.Set("Object_ID", 0);
            row.Owner("Diagram_ID", diagramId);
            return new DiagramObject(row);
        }

        internal int InstanceID
        {
            get { return row.Id; }
        }

        public int ElementID
        {
            get { return row.Number("Object_ID"); }
            set { row.Set("Object_ID", value); }
        }

        public int DiagramID
        {
            get { return row.Number("Diagram_ID"); }
            set { row.Set("Diagram_ID", value); }
        }

        public bool Update()
        {
            return row.Save();
        }
    }
}
