// Stand-in for the host EA's automation object Package: a package of the model tree (a root
// package is a model), stored in t_package, with its packages, elements and diagrams.
using System.Linq;

namespace EA
{
    public class Package
    {
        private readonly Repository repository;
        private readonly StoredRow row;
        private Collection packages;
        private Collection elements;
        private Collection diagrams;

        private Package(Repository repository, StoredRow row)
        {
            this.repository = repository;
            this.row = row;
        }

        internal static Package Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_package", "Package_ID", id);
            return row == null ? null : new Package(repository, row);
        }

        /// <summary>
        /// A new package under the given parent package, or a new model when there is none.
        /// </summary>
        internal static Package New(Repository repository, string name, Package parent)
        {
            // Unlike EA, which also stores each child package as a row of type Package in
            // t_object, this stub writes only the t_package row, so no element stands for a
            // package it creates.
            var row = new StoredRow(repository, "t_package", "Package_ID");
            row.Set("Name", name ?? "");
            row.Set("ea_guid", Storage.NewGuid());
            if (parent == null)
            {
                row.Set("Parent_ID", 0);
            }
            else
            {
                row.Owner("Parent_ID", () => parent.PackageID);
            }
            return new Package(repository, row);
        }

        public int PackageID
        {
            get { return row.Id; }
        }

        public string PackageGUID
        {
            get { return row.Text("ea_guid"); }
        }

        public string Name
        {
            get { return row.Text("Name"); }
            set { row.Set("Name", value ?? ""); }
        }

        public int ParentID
        {
            get { return row.Number("Parent_ID"); }
            set { row.Set("Parent_ID", value); }
        }

        public Collection Packages
        {
            get
            {
                if (packages == null)
                {
                    packages = new Collection(
                        () => repository.Storage.Ids("SELECT Package_ID FROM t_package WHERE Parent_ID = @p0 AND Parent_ID <> 0 ORDER BY Package_ID", PackageID)
                            .Select(id => (object)Fetch(repository, id)),
                        (name, type) => New(repository, name, this),
                        item => repository.Storage.DeletePackage(((Package)item).PackageID));
                }
                return packages;
            }
        }

        /// <summary>
        /// The elements directly in the package (not those owned by another element).
        /// </summary>
        public Collection Elements
        {
            get
            {
                if (elements == null)
                {
                    elements = new Collection(
                        () => repository.Storage.Ids("SELECT Object_ID FROM t_object WHERE Package_ID = @p0 AND Package_ID <> 0 AND ParentID = 0 ORDER BY Object_ID", PackageID)
                            .Select(id => (object)Element.Fetch(repository, id)),
                        (name, type) => Element.New(repository, name, type, () => PackageID, null),
                        item => repository.Storage.DeleteElement(((Element)item).ElementID));
                }
                return elements;
            }
        }

        /// <summary>
        /// The diagrams directly in the package (not those owned by an element).
        /// </summary>
        public Collection Diagrams
        {
            get
            {
                if (diagrams == null)
                {
                    diagrams = new Collection(
                        () => repository.Storage.Ids("SELECT Diagram_ID FROM t_diagram WHERE Package_ID = @p0 AND Package_ID <> 0 AND ParentID = 0 ORDER BY Diagram_ID", PackageID)
                            .Select(id => (object)Diagram.Fetch(repository, id)),
                        (name, type) => Diagram.New(repository, name, type, () => PackageID, null),
                        item => repository.Storage.DeleteDiagram(((Diagram)item).DiagramID));
                }
                return diagrams;
            }
        }

        public bool Update()
        {
            return row.Save();
        }
    }
}
