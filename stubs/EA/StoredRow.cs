// Stand-in for the host EA's automation objects: the row behind one of them. As in EA, an object
// reads its row when it is fetched, its setters change it in memory only, and Update writes it:
// the first Update of a new object inserts the row and gives the object its ID; a later one writes
// the columns that were set since, so changes made meanwhile through SQL stay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace EA
{
    internal sealed class StoredRow
    {
        private readonly Repository repository;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> changed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Func<int>> owners = new Dictionary<string, Func<int>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A new row, not stored until Save.
        /// </summary>
        internal StoredRow(Repository repository, string table, string key)
        {
            this.repository = repository;
            Table = table;
            Key = key;
            LastError = "";
        }

        internal string Table { get; }
        internal string Key { get; }
        internal int Id { get; private set; }
        internal string LastError { get; private set; }

        internal static StoredRow Fetch(Repository repository, string table, string key, int id)
        {
            Dictionary<string, object> values = repository.Storage.ReadRow($"SELECT * FROM {table} WHERE {key} = @p0", id);
            if (values == null)
            {
                return null;
            }
            var row = new StoredRow(repository, table, key) { Id = id };
            foreach (KeyValuePair<string, object> value in values)
            {
                row.values[value.Key] = value.Value;
            }
            return row;
        }

        /// <summary>
        /// The column holds the ID of the object that created this one through a collection; it is
        /// taken from that owner when the row is inserted, unless it was set before.
        /// </summary>
        internal void Owner(string column, Func<int> ownerId)
        {
            owners[column] = ownerId;
        }

        internal object Get(string column)
        {
            object value;
            if (values.TryGetValue(column, out value))
            {
                return value;
            }
            Func<int> owner;
            return owners.TryGetValue(column, out owner) ? (object)owner() : null;
        }

        internal string Text(string column)
        {
            return Convert.ToString(Get(column), CultureInfo.InvariantCulture) ?? "";
        }

        internal int Number(string column)
        {
            object value = Get(column);
            if (value == null || value is string && string.IsNullOrWhiteSpace((string)value))
            {
                return 0;
            }
            try
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return 0;
            }
        }

        internal void Set(string column, object value)
        {
            values[column] = value;
            changed.Add(column);
        }

        /// <summary>
        /// The column as stored now, unless it was set in memory and not yet written.
        /// </summary>
        internal object Fresh(string column)
        {
            if (Id == 0 || changed.Contains(column))
            {
                return Get(column);
            }
            object value = repository.Storage.Scalar($"SELECT \"{column}\" FROM {Table} WHERE {Key} = @p0", Id);
            values[column] = value;
            return value;
        }

        internal bool Save()
        {
            try
            {
                if (Id == 0)
                {
                    foreach (KeyValuePair<string, Func<int>> owner in owners.Where(owner => !values.ContainsKey(owner.Key)))
                    {
                        int ownerId = owner.Value();
                        if (ownerId == 0)
                        {
                            throw new InvalidOperationException($"the owner of this new {Table} row is not stored yet ({owner.Key} is 0): update the owner first");
                        }
                        values[owner.Key] = ownerId;
                    }
                    Id = repository.Storage.Insert(Table, values);
                    values[Key] = Id;
                }
                else if (!repository.Storage.Update(Table, Key, Id, changed.ToDictionary(column => column, column => values[column], StringComparer.OrdinalIgnoreCase)))
                {
                    throw new InvalidOperationException($"row {Id} of {Table} is no longer stored");
                }
                changed.Clear();
                LastError = "";
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                Console.Error.WriteLine($"EA stand-in: Update of {Table} failed: {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Reads the row again; columns set in memory and not yet written keep their values.
        /// </summary>
        internal void Reload()
        {
            if (Id == 0)
            {
                return;
            }
            Dictionary<string, object> stored = repository.Storage.ReadRow($"SELECT * FROM {Table} WHERE {Key} = @p0", Id);
            if (stored == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> value in stored.Where(value => !changed.Contains(value.Key)))
            {
                values[value.Key] = value.Value;
            }
        }
    }
}
