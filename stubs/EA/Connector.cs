// Stand-in for the host EA's automation object Connector: a relation from a client element to a
// supplier element, stored in t_connector, with its tagged values.
using System;
using System.Linq;

namespace EA
{
    public class Connector : IDualConnector
    {
        private readonly Repository repository;
        private readonly StoredRow row;
        private Collection taggedValues;

        private Connector(Repository repository, StoredRow row)
        {
            this.repository = repository;
            this.row = row;
        }

        internal static Connector Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_connector", "Connector_ID", id);
            return row == null ? null : new Connector(repository, row);
        }

        /// <summary>
        /// A new connector of an element, with that element as client unless ClientID is set.
        /// </summary>
        internal static Connector New(Repository repository, string name, string type, Func<int> clientId)
        {
            var row = new StoredRow(repository, "t_connector", "Connector_ID");
            row.Set("Name", name ?? "");
            row.Set("Connector_Type", type ?? "");
            row.Set("End_Object_ID", 0);
            row.Set("ea_guid", Storage.NewGuid());
            row.Owner("Start_Object_ID", clientId);
            return new Connector(repository, row);
        }

        private static string ShortName(string stereotype)
        {
            int index = stereotype.LastIndexOf("::", StringComparison.Ordinal);
            return index < 0 ? stereotype : stereotype.Substring(index + 2);
        }

        public int ConnectorID
        {
            get { return row.Id; }
        }

        public string ConnectorGUID
        {
            get { return row.Text("ea_guid"); }
        }

        public string Name
        {
            get { return row.Text("Name"); }
            set { row.Set("Name", value ?? ""); }
        }

        public string Type
        {
            get { return row.Text("Connector_Type"); }
            set { row.Set("Connector_Type", value ?? ""); }
        }

        public int ClientID
        {
            get { return row.Number("Start_Object_ID"); }
            set { row.Set("Start_Object_ID", value); }
        }

        public int SupplierID
        {
            get { return row.Number("End_Object_ID"); }
            set { row.Set("End_Object_ID", value); }
        }

        /// <summary>
        /// The name after the last "::" of the stereotype set.
        /// </summary>
        public string Stereotype
        {
            get { return row.Text("Stereotype"); }
            set
            {
                string qualified = value ?? "";
                row.Set("Stereotype", ShortName(qualified));
                row.Set("StereotypeEx", qualified);
            }
        }

        /// <summary>
        /// All stereotypes as set, comma separated; the first one is the connector's Stereotype.
        /// </summary>
        public string StereotypeEx
        {
            get { return row.Text("StereotypeEx"); }
            set
            {
                string list = value ?? "";
                row.Set("Stereotype", ShortName(list.Split(',')[0].Trim()));
                row.Set("StereotypeEx", list);
            }
        }

        public string TransitionGuard
        {
            get { return row.Text("TransitionGuard"); }
            set { row.Set("TransitionGuard", value ?? ""); }
        }

        public Collection TaggedValues
        {
            get
            {
                if (taggedValues == null)
                {
                    taggedValues = new Collection(
                        () => repository.Storage.Ids("SELECT PropertyID FROM t_connectortag WHERE Connector_ID = @p0 AND Connector_ID <> 0 ORDER BY PropertyID", ConnectorID)
                            .Select(id => (object)ConnectorTag.Fetch(repository, id)),
                        (name, value) => ConnectorTag.New(repository, name, value, () => ConnectorID),
                        item => repository.Storage.Execute("DELETE FROM t_connectortag WHERE PropertyID = @p0", ((ConnectorTag)item).PropertyID));
                }
                return taggedValues;
            }
        }

        public bool Update()
        {
            return row.Save();
        }
    }
}
