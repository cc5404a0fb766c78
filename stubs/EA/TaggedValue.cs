// Stand-in for the host EA's automation object TaggedValue: a tagged value of an element, stored
// in t_objectproperties. A tag of a profile is added by its qualified name, e.g.
// "TELTETIX::TELTETIX Element::Toolbox Version": FQName is that name and Name the part after the
// last "::"; a tag added by a plain name has that Name and an empty FQName.
using System;

namespace EA
{
    public class TaggedValue
    {
        private readonly StoredRow row;

        private TaggedValue(StoredRow row)
        {
            this.row = row;
        }

        internal static TaggedValue Fetch(Repository repository, int id)
        {
            StoredRow row = StoredRow.Fetch(repository, "t_objectproperties", "PropertyID", id);
            return row == null ? null : new TaggedValue(row);
        }

        internal static TaggedValue New(Repository repository, string name, string value, Func<int> elementId)
        {
            var row = new StoredRow(repository, "t_objectproperties", "PropertyID");
            name = name ?? "";
            int index = name.LastIndexOf("::", StringComparison.Ordinal);
            row.Set("Property", index < 0 ? name : name.Substring(index + 2));
            row.Set("FQName", index < 0 ? "" : name);
            row.Set("Value", value ?? "");
            row.Set("Notes", "");
            row.Set("ea_guid", Storage.NewGuid());
            row.Owner("Object_ID", elementId);
            return new TaggedValue(row);
        }

        internal int PropertyID
        {
            get { return row.Id; }
        }

        public string Name
        {
            get { return row.Text("Property"); }
            set { row.Set("Property", value ?? ""); }
        }

        public string FQName
        {
            get { return row.Text("FQName"); }
        }

        public string Value
        {
            get { return row.Text("Value"); }
            set { row.Set("Value", value ?? ""); }
        }

        public string Notes
        {
            get { return row.Text("Notes"); }
            set { row.Set("Notes", value ?? ""); }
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
    }
}
