// Stand-in for the host EA's automation object Diagram: a diagram of a package or an element,
// stored in t_diagram, with the elements shown on it (DiagramObjects) and the links of the
// connectors between them (DiagramLinks).
using System;
using System.Linq;

namespace EA
{
    public class Diagram : IDualDiagram
    {
        /// <summary>
        /// The StyleEx EA writes for a new diagram.
        /// </summary>
        private const string NewStyleEx = "MatrixActive=0;SwimlanesActive=1;";

        private readonly Repository repository;
        private readonly StoredRow row;
        private Collection diagramObjects;
        private Collection diagramLinks;
        private Collection selectedObjects;

        private Diagram(Repository repository, StoredRow row)
        {
            this.repository = repository;
            this.row = row;
        }

        internal static Diagram Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_diagram", "Diagram_ID", id);
            return row == null ? null : new Diagram(repository, row);
        }

        /// <summary>
        /// A new diagram of a package (parentId null) or of an element. The type is EA's diagram
        /// type, e.g. "Logical", or the qualified type of a profile's diagram, e.g. "TELTETIX
        /// Toolbox::TELTETIX Business Layer": MetaType is the type as given, Type the part after
        /// its last "::" ("Logical" when none is given).
        /// </summary>
        internal static Diagram New(Repository repository, string name, string type, Func<int> packageId, Func<int> parentId)
        {
            string metaType = string.IsNullOrEmpty(type) ? "Logical" : type;
            int index = metaType.LastIndexOf("::", StringComparison.Ordinal);
            var row = new StoredRow(repository, "t_diagram", "Diagram_ID");
            row.Set("Name", name ?? "");
            row.Set("Diagram_Type", index < 0 ? metaType : metaType.Substring(index + 2));
            row.Set("MetaType", metaType);
            row.Set("StyleEx", NewStyleEx);
            row.Set("HighlightImports", 0);
            row.Set("ea_guid", Storage.NewGuid());
            row.Owner("Package_ID", packageId);
            if (parentId == null)
            {
                row.Set("ParentID", 0);
            }
            else
            {
                row.Owner("ParentID", parentId);
            }
            return new Diagram(repository, row);
        }

        public int DiagramID
        {
            get { return row.Id; }
        }

        public string DiagramGUID
        {
            get { return row.Text("ea_guid"); }
            set { row.Set("ea_guid", value ?? ""); }
        }

        public int PackageID
        {
            get { return row.Number("Package_ID"); }
            set { row.Set("Package_ID", value); }
        }

        public string Name
        {
            get { return row.Text("Name"); }
            set { row.Set("Name", value ?? ""); }
        }

        public string Type
        {
            get { return row.Text("Diagram_Type"); }
        }

        public string MetaType
        {
            get { return row.Text("MetaType"); }
            set { row.Set("MetaType", value ?? ""); }
        }

        public bool HighlightImports
        {
            get { return row.Number("HighlightImports") != 0; }
            set { row.Set("HighlightImports", value ? 1 : 0); }
        }

        /// <summary>
        /// Read from the file each time (the add-in changes it through SQL), unless set and not yet
        /// written.
        /// </summary>
        public string StyleEx
        {
            get { return Convert.ToString(row.Fresh("StyleEx")) ?? ""; }
            set { row.Set("StyleEx", value ?? ""); }
        }

        public Collection DiagramObjects
        {
            get
            {
                if (diagramObjects == null)
                {
                    diagramObjects = new Collection(
                        () => repository.Storage.Ids("SELECT Instance_ID FROM t_diagramobjects WHERE Diagram_ID = @p0 AND Diagram_ID <> 0 ORDER BY Instance_ID", DiagramID)
                            .Select(id => (object)DiagramObject.Fetch(repository, id)),
                        (name, type) => DiagramObject.New(repository, () => DiagramID),
                        item => repository.Storage.Execute("DELETE FROM t_diagramobjects WHERE Instance_ID = @p0", ((DiagramObject)item).InstanceID));
                }
                return diagramObjects;
            }
        }

        /// <summary>
        /// A link for each connector whose both ends are shown on the diagram; a link's row (which
        /// keeps whether it is hidden) is made when the link is first read.
        /// </summary>
        public Collection DiagramLinks
        {
            get
            {
                if (diagramLinks == null)
                {
                    diagramLinks = new Collection(
                        () => DiagramLink.ReadAll(repository, DiagramID).Cast<object>(),
                        (name, type) => DiagramLink.New(repository, () => DiagramID),
                        item => repository.Storage.Execute("DELETE FROM t_diagramlinks WHERE Instance_ID = @p0", ((DiagramLink)item).InstanceID));
                }
                return diagramLinks;
            }
        }

        /// <summary>
        /// Nothing is selected on the stand-in's diagrams.
        /// </summary>
        public Collection SelectedObjects
        {
            get { return selectedObjects ?? (selectedObjects = Collection.Empty()); }
        }

        public bool Update()
        {
            return row.Save();
        }
    }
}
