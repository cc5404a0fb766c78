// Stand-in for the host EA's automation object DiagramLink: a connector as shown on a diagram,
// stored in t_diagramlinks, where it keeps whether it is hidden there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EA
{
    public class DiagramLink
    {
        private readonly StoredRow row;

        private DiagramLink(StoredRow row)
        {
            this.row = row;
        }

        internal static DiagramLink Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_diagramlinks", "Instance_ID", id);
            return row == null ? null : new DiagramLink(row);
        }

        internal static DiagramLink New(Repository repository, Func<int> diagramId)
        {
            var row = new StoredRow(repository, "t_diagramlinks", "Instance_ID");
            row.Set("ConnectorID", 0);
            row.Set("Hidden", 0);
            row.Owner("DiagramID", diagramId);
            return new DiagramLink(row);
        }

        /// <summary>
        /// The links of a diagram: one for each connector whose client and supplier are both on
        /// it; a missing row is made (shown) as it is read.
        /// </summary>
        internal static IEnumerable<DiagramLink> ReadAll(Repository repository, int diagramId)
        {
            Storage storage = repository.Storage;
            var links = new List<DiagramLink>();
            if (diagramId == 0)
            {
                return links;
            }
            List<int> connectorIds = storage.Ids(
                "SELECT Connector_ID FROM t_connector" +
                " WHERE Start_Object_ID IN (SELECT Object_ID FROM t_diagramobjects WHERE Diagram_ID = @p0)" +
                " AND End_Object_ID IN (SELECT Object_ID FROM t_diagramobjects WHERE Diagram_ID = @p0)" +
                " ORDER BY Connector_ID", diagramId);
            foreach (int connectorId in connectorIds)
            {
                object id = storage.Scalar("SELECT Instance_ID FROM t_diagramlinks WHERE DiagramID = @p0 AND ConnectorID = @p1 ORDER BY Instance_ID LIMIT 1", diagramId, connectorId);
                int linkId = id == null
                    ? storage.Insert("t_diagramlinks", new Dictionary<string, object> { { "DiagramID", diagramId }, { "ConnectorID", connectorId }, { "Hidden", 0 } })
                    : Convert.ToInt32(id, CultureInfo.InvariantCulture);
                links.Add(Fetch(repository, linkId));
            }
            return links.Where(link => link != null);
        }

        /// <summary>
        /// Internal here, so host code cannot read it, whereas EA's DiagramLink exposes InstanceID
        /// as a public read-only property.
        /// </summary>
        internal int InstanceID
        {
            get { return row.Id; }
        }

        public int ConnectorID
        {
            get { return row.Number("ConnectorID"); }
            set { row.Set("ConnectorID", value); }
        }

        public int DiagramID
        {
            get { return row.Number("DiagramID"); }
            set { row.Set("DiagramID", value); }
        }

        public bool IsHidden
        {
            get { return row.Number("Hidden") != 0; }
            set { row.Set("Hidden", value ? 1 : 0); }
        }

        public bool Update()
        {
            return row.Save();
        }
    }
}
