// Stand-in for the host EA's automation object Element: a model element (use case, actor, class,
// activity node, port, ...), stored in t_object, with its tagged values, connectors, scenarios,
// child elements and diagrams.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EA
{
    public class Element : IDualElement
    {
        /// <summary>
        /// The element types EA embeds in their owner's border; they are the owner's
        /// EmbeddedElements rather than its Elements.
        /// </summary>
        private static readonly string[] EmbeddedTypes = { "Port", "Part", "ActionPin", "ActivityParameter", "ExpansionNode" };

        private readonly Repository repository;
        private readonly StoredRow row;
        private Collection scenarios;
        private Collection taggedValues;
        private Collection taggedValuesEx;
        private Collection connectors;
        private Collection elements;
        private Collection embeddedElements;
        private Collection diagrams;
        private Collection methods;
        private Collection attributes;
        private Collection customProperties;

        private Element(Repository repository, StoredRow row)
        {
            this.repository = repository;
            this.row = row;
        }

        internal static Element Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_object", "Object_ID", id);
            return row == null ? null : new Element(repository, row);
        }

        /// <summary>
        /// A new element of a package (parentId null) or of an element, with EA's defaults.
        /// </summary>
        internal static Element New(Repository repository, string name, string type, Func<int> packageId, Func<int> parentId)
        {
            var row = new StoredRow(repository, "t_object", "Object_ID");
            row.Set("Name", name ?? "");
            row.Set("Object_Type", type ?? "");
            row.Set("ea_guid", Storage.NewGuid());
            row.Set("Version", "1.0");
            row.Set("Phase", "1.0");
            row.Owner("Package_ID", packageId);
            if (parentId == null)
            {
                row.Set("ParentID", 0);
            }
            else
            {
                row.Owner("ParentID", parentId);
            }
            return new Element(repository, row);
        }

        private static string ShortName(string stereotype)
        {
            int index = stereotype.LastIndexOf("::", StringComparison.Ordinal);
            return index < 0 ? stereotype : stereotype.Substring(index + 2);
        }

        public int ElementID
        {
            get { return row.Id; }
        }

        public string ElementGUID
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
            get { return row.Text("Object_Type"); }
            set { row.Set("Object_Type", value ?? ""); }
        }

        public int Subtype
        {
            get { return row.Number("NType"); }
            set { row.Set("NType", value); }
        }

        /// <summary>
        /// The name after the last "::" of the stereotype set, e.g. "Business Use Case" for
        /// "TELTETIX::Business Use Case".
        /// </summary>
        public string Stereotype
        {
            get { return row.Text("Stereotype"); }
            set
            {
                string qualified = value ?? "";
                row.Set("Stereotype", ShortName(qualified));
                row.Set("FQStereotype", qualified);
                row.Set("StereotypeEx", qualified);
            }
        }

        /// <summary>
        /// The stereotype as set, with its profile, e.g. "TELTETIX::Business Use Case".
        /// </summary>
        public string FQStereotype
        {
            get { return row.Text("FQStereotype"); }
        }

        /// <summary>
        /// All stereotypes as set, comma separated; the first one is the element's Stereotype.
        /// </summary>
        public string StereotypeEx
        {
            get { return row.Text("StereotypeEx"); }
            set
            {
                string list = value ?? "";
                string first = list.Split(',')[0].Trim();
                row.Set("Stereotype", ShortName(first));
                row.Set("FQStereotype", first);
                row.Set("StereotypeEx", list);
            }
        }

        public string Notes
        {
            get { return row.Text("Note"); }
            set { row.Set("Note", value ?? ""); }
        }

        public string Version
        {
            get { return row.Text("Version"); }
            set { row.Set("Version", value ?? ""); }
        }

        public string Phase
        {
            get { return row.Text("Phase"); }
            set { row.Set("Phase", value ?? ""); }
        }

        public string Alias
        {
            get { return row.Text("Alias"); }
            set { row.Set("Alias", value ?? ""); }
        }

        public string Gentype
        {
            get { return row.Text("GenType"); }
            set { row.Set("GenType", value ?? ""); }
        }

        public object Header1
        {
            get { return row.Text("Header1"); }
            set { row.Set("Header1", value == null ? "" : Convert.ToString(value)); }
        }

        public string StyleEx
        {
            get { return row.Text("StyleEx"); }
            set { row.Set("StyleEx", value ?? ""); }
        }

        public string RunState
        {
            get { return row.Text("RunState"); }
            set { row.Set("RunState", value ?? ""); }
        }

        public int PropertyType
        {
            get { return row.Number("PropertyType"); }
            set { row.Set("PropertyType", value); }
        }

        public int ClassifierID
        {
            get { return row.Number("Classifier"); }
            set { row.Set("Classifier", value); }
        }

        public int PackageID
        {
            get { return row.Number("Package_ID"); }
            set { row.Set("Package_ID", value); }
        }

        public int ParentID
        {
            get { return row.Number("ParentID"); }
            set { row.Set("ParentID", value); }
        }

        public Collection TaggedValues
        {
            get
            {
                if (taggedValues == null)
                {
                    taggedValues = new Collection(
                        ReadTaggedValues,
                        (name, value) => TaggedValue.New(repository, name, value, () => ElementID),
                        item => repository.Storage.Execute("DELETE FROM t_objectproperties WHERE PropertyID = @p0", ((TaggedValue)item).PropertyID));
                }
                return taggedValues;
            }
        }

        /// <summary>
        /// The element's own tagged values; the stand-in knows no inherited ones.
        /// </summary>
        public Collection TaggedValuesEx
        {
            get
            {
                if (taggedValuesEx == null)
                {
                    taggedValuesEx = new Collection(ReadTaggedValues, null, null);
                }
                return taggedValuesEx;
            }
        }

        private IEnumerable<object> ReadTaggedValues()
        {
            return repository.Storage.Ids("SELECT PropertyID FROM t_objectproperties WHERE Object_ID = @p0 ORDER BY PropertyID", ElementID)
                .Select(id => (object)TaggedValue.Fetch(repository, id));
        }

        /// <summary>
        /// The connectors of which the element is client or supplier; a new one has the element as
        /// its client unless ClientID is set.
        /// </summary>
        public Collection Connectors
        {
            get
            {
                if (connectors == null)
                {
                    connectors = new Collection(
                        () => repository.Storage.Ids("SELECT Connector_ID FROM t_connector WHERE (Start_Object_ID = @p0 OR End_Object_ID = @p0) AND @p0 <> 0 ORDER BY Connector_ID", ElementID)
                            .Select(id => (object)Connector.Fetch(repository, id)),
                        (name, type) => Connector.New(repository, name, type, () => ElementID),
                        item => repository.Storage.DeleteConnector(((Connector)item).ConnectorID));
                }
                return connectors;
            }
        }

        public Collection Scenarios
        {
            get
            {
                if (scenarios == null)
                {
                    scenarios = new Collection(
                        () => repository.Storage.Ids("SELECT ScenarioID FROM t_objectscenarios WHERE Object_ID = @p0 AND Object_ID <> 0 ORDER BY ScenarioID", ElementID)
                            .Select(id => (object)Scenario.Fetch(repository, id)),
                        (name, type) => Scenario.New(repository, name, type, () => ElementID),
                        item => repository.Storage.DeleteScenario(((Scenario)item).ScenarioID));
                }
                return scenarios;
            }
        }

        /// <summary>
        /// The child elements, apart from the embedded ones (ports, pins, ...).
        /// </summary>
        public Collection Elements
        {
            get
            {
                if (elements == null)
                {
                    elements = ChildElements("NOT IN");
                }
                return elements;
            }
        }

        /// <summary>
        /// The child elements embedded in the element's border (ports, parts, pins, ...).
        /// </summary>
        public Collection EmbeddedElements
        {
            get
            {
                if (embeddedElements == null)
                {
                    embeddedElements = ChildElements("IN");
                }
                return embeddedElements;
            }
        }

        private Collection ChildElements(string inOrNotIn)
        {
            string types = string.Join(", ", EmbeddedTypes.Select(type => "'" + type + "'"));
            return new Collection(
                () => repository.Storage.Ids($"SELECT Object_ID FROM t_object WHERE ParentID = @p0 AND ParentID <> 0 AND Object_Type {inOrNotIn} ({types}) ORDER BY Object_ID", ElementID)
                    .Select(id => (object)Fetch(repository, id)),
                (name, type) => New(repository, name, type, () => PackageID, () => ElementID),
                item => repository.Storage.DeleteElement(((Element)item).ElementID));
        }

        public Collection Diagrams
        {
            get
            {
                if (diagrams == null)
                {
                    diagrams = new Collection(
                        () => repository.Storage.Ids("SELECT Diagram_ID FROM t_diagram WHERE ParentID = @p0 AND ParentID <> 0 ORDER BY Diagram_ID", ElementID)
                            .Select(id => (object)Diagram.Fetch(repository, id)),
                        (name, type) => Diagram.New(repository, name, type, () => PackageID, () => ElementID),
                        item => repository.Storage.DeleteDiagram(((Diagram)item).DiagramID));
                }
                return diagrams;
            }
        }

        /// <summary>
        /// The stand-in keeps no operations.
        /// </summary>
        public Collection Methods
        {
            get { return methods ?? (methods = Collection.Empty()); }
        }

        /// <summary>
        /// The stand-in keeps no attributes.
        /// </summary>
        public Collection Attributes
        {
            get { return attributes ?? (attributes = Collection.Empty()); }
        }

        /// <summary>
        /// The stand-in keeps no custom properties.
        /// </summary>
        public Collection CustomProperties
        {
            get { return customProperties ?? (customProperties = Collection.Empty()); }
        }

        public bool Update()
        {
            return row.Save();
        }

        /// <summary>
        /// Why the last Update failed; empty after one that succeeded.
        /// </summary>
        public string GetLastError()
        {
            return row.LastError;
        }

        /// <summary>
        /// Reads the element again (what was set and not yet written stays) and its collections.
        /// </summary>
        public void Refresh()
        {
            row.Reload();
            foreach (Collection collection in new[] { scenarios, taggedValues, taggedValuesEx, connectors, elements, embeddedElements, diagrams })
            {
                if (collection != null)
                {
                    collection.Refresh();
                }
            }
        }

        /// <summary>
        /// A stored copy of the element, with a GUID of its own and copies of its tagged values.
        /// </summary>
        public Element Clone()
        {
            Storage storage = repository.Storage;
            Dictionary<string, object> values = storage.ReadRow("SELECT * FROM t_object WHERE Object_ID = @p0", ElementID);
            if (values == null)
            {
                return null;
            }
            values.Remove("Object_ID");
            values["ea_guid"] = Storage.NewGuid();
            int cloneId = storage.Insert("t_object", values);
            foreach (int tagId in storage.Ids("SELECT PropertyID FROM t_objectproperties WHERE Object_ID = @p0 ORDER BY PropertyID", ElementID))
            {
                Dictionary<string, object> tag = storage.ReadRow("SELECT * FROM t_objectproperties WHERE PropertyID = @p0", tagId);
                tag.Remove("PropertyID");
                tag["Object_ID"] = cloneId;
                tag["ea_guid"] = Storage.NewGuid();
                storage.Insert("t_objectproperties", tag);
            }
            return Fetch(repository, cloneId);
        }
    }
}
