// Stand-in for the host EA's automation object ConnectorTag: a tagged value of a connector,
// stored in t_connectortag.
using System;

namespace EA
{
    public class ConnectorTag
    {
        private readonly StoredRow row;

        private ConnectorTag(StoredRow row)
        {
            this.row = row;
        }

        internal static ConnectorTag Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_connectortag", "PropertyID", id);
            return row == null ? null : new ConnectorTag(row);
        }

        internal static ConnectorTag New(Repository repository, string name, string value, Func<int> connectorId)
        {
            var row = new StoredRow(repository, "t_connectortag", "PropertyID");
            row.Set("Property", name ?? "");
            row.Set("Value", value ?? "");
            row.Set("ea_guid", Storage.NewGuid());
            row.Owner("Connector_ID", connectorId);
            return new ConnectorTag(row);
        }

        /// <summary>
        /// PropertyID is internal in this stub, unlike EA, where ConnectorTag.PropertyID is a
        /// public read-only property.
        /// </summary>
        internal int PropertyID
        {
            get { return row.Id; }
        }

        public string Name
        {
            get { return row.Text("Property"); }
            set { row.Set("Property", value ?? ""); }
        }

        public string Value
        {
            get { return row.Text("Value"); }
            set { row.Set("Value", value ?? ""); }
        }

        public bool Update()
        {
            return row.Save();
        }
    }
}
