// Stand-in for the host EA's automation object Collection: the objects of one kind that belong to
// an owner (a package's elements, an element's tagged values, ...), read from the repository file.
// As in EA, Count and GetAt keep to the rows read when the collection was first used or last
// refreshed, so an object added with AddNew shows after its Update and Refresh, and one removed
// with Delete stays in the list until Refresh; enumerating reads the rows afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EA
{
    public class Collection : IEnumerable
    {
        private readonly Func<IEnumerable<object>> read;
        private readonly Func<string, string, object> create;
        private readonly Action<object> remove;
        private List<object> items;

        internal Collection(Func<IEnumerable<object>> read, Func<string, string, object> create, Action<object> remove)
        {
            this.read = read;
            this.create = create;
            this.remove = remove;
        }

        /// <summary>
        /// A collection the stand-in keeps nothing in.
        /// </summary>
        internal static Collection Empty()
        {
            return new Collection(Enumerable.Empty<object>, null, null);
        }

        private List<object> Items
        {
            get
            {
                if (items == null)
                {
                    Refresh();
                }
                return items;
            }
        }

        public short Count
        {
            get { return (short)Items.Count; }
        }

        public dynamic GetAt(short index)
        {
            return Items[index];
        }

        /// <summary>
        /// A new object for this collection's owner; it is stored by its own Update.
        /// </summary>
        public dynamic AddNew(string name, string type)
        {
            if (create == null)
            {
                throw new NotSupportedException("The EA stand-in keeps no objects of this kind; this collection takes no new ones.");
            }
            return create(name ?? "", type ?? "");
        }

        /// <summary>
        /// Deletes the object at that position from the repository (with what belongs to it).
        /// </summary>
        public void Delete(short index)
        {
            if (remove == null)
            {
                throw new NotSupportedException("The objects of this collection cannot be deleted through it.");
            }
            remove(Items[index]);
        }

        public void Refresh()
        {
            items = read().ToList();
        }

        public IEnumerator GetEnumerator()
        {
            Refresh();
            return items.ToList().GetEnumerator();
        }
    }
}
