// Stand-in for the host EA's automation objects: the repository file underneath them. EA keeps a
// model in a database file (.eap/.qea); the stand-in keeps it in an SQLite file, through Mono's
// Mono.Data.Sqlite. The tables and columns that the add-in's SQL names keep EA's names (and, where
// the add-in inserts without a column list, EA's column order); the other tables are the
// stand-in's own and stay plain.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;

namespace EA
{
    internal sealed class Storage : IDisposable
    {
        /// <summary>
        /// Text columns compare without regard to case, as the Jet database of an .eap file does.
        /// </summary>
        private const string Text = "TEXT COLLATE NOCASE";

        /// <summary>
        /// EA's own tables hold many more columns than are declared here; t_object alone also has
        /// Author, Status and CreatedDate, among others. SQL that names a column missing from this
        /// list fails on SQLite with no such column, where EA's file would answer it.
        /// </summary>
        private static readonly KeyValuePair<string, string>[] Tables =
        {
            Table("t_package",
                "Package_ID INTEGER PRIMARY KEY AUTOINCREMENT",
                "Name " + Text,
                "Parent_ID INTEGER NOT NULL DEFAULT 0",
                "ea_guid " + Text),
            Table("t_object",
                "Object_ID INTEGER PRIMARY KEY AUTOINCREMENT",
                "Name " + Text,
                "Object_Type " + Text,
                "Stereotype " + Text,
                "Classifier INTEGER NOT NULL DEFAULT 0",
                "RunState " + Text,
                "Package_ID INTEGER NOT NULL DEFAULT 0",
                "ParentID INTEGER NOT NULL DEFAULT 0",
                "ea_guid " + Text,
                "Note " + Text,
                "Version " + Text,
                "Phase " + Text,
                "Alias " + Text,
                "NType INTEGER NOT NULL DEFAULT 0",
                "PropertyType INTEGER NOT NULL DEFAULT 0",
                "GenType " + Text,
                "StyleEx " + Text,
                "FQStereotype " + Text,
                "StereotypeEx " + Text,
                "Header1 " + Text),
            Table("t_objectproperties",
                "PropertyID INTEGER PRIMARY KEY AUTOINCREMENT",
                "Object_ID INTEGER NOT NULL DEFAULT 0",
                "Property " + Text,
                "FQName " + Text,
                "Value " + Text,
                "Notes " + Text,
                "ea_guid " + Text),
            Table("t_connector",
                "Connector_ID INTEGER PRIMARY KEY AUTOINCREMENT",
                "Name " + Text,
                "Connector_Type " + Text,
                "Start_Object_ID INTEGER NOT NULL DEFAULT 0",
                "End_Object_ID INTEGER NOT NULL DEFAULT 0",
                "Stereotype " + Text,
                "StereotypeEx " + Text,
                "TransitionGuard " + Text,
                "ea_guid " + Text),
            Table("t_connectortag",
                "PropertyID INTEGER PRIMARY KEY AUTOINCREMENT",
                "Connector_ID INTEGER NOT NULL DEFAULT 0",
                "Property " + Text,
                "Value " + Text,
                "ea_guid " + Text),
            Table("t_diagram",
                "Diagram_ID INTEGER PRIMARY KEY AUTOINCREMENT",
                "StyleEx " + Text,
                "Package_ID INTEGER NOT NULL DEFAULT 0",
                "ParentID INTEGER NOT NULL DEFAULT 0",
                "Name " + Text,
                "Diagram_Type " + Text,
                "MetaType " + Text,
                "HighlightImports INTEGER NOT NULL DEFAULT 0",
                "ea_guid " + Text),
            Table("t_diagramobjects",
                "Instance_ID INTEGER PRIMARY KEY AUTOINCREMENT",
                "Diagram_ID INTEGER NOT NULL DEFAULT 0",
                "Object_ID INTEGER NOT NULL DEFAULT 0"),
            Table("t_diagramlinks",
                "Instance_ID INTEGER PRIMARY KEY AUTOINCREMENT",
                "DiagramID INTEGER NOT NULL DEFAULT 0",
                "ConnectorID INTEGER NOT NULL DEFAULT 0",
                "Hidden INTEGER NOT NULL DEFAULT 0"),
            Table("t_objectscenarios",
                "ScenarioID INTEGER PRIMARY KEY AUTOINCREMENT",
                "Object_ID INTEGER NOT NULL DEFAULT 0",
                "Scenario " + Text,
                "ScenarioType " + Text,
                "ea_guid " + Text),
            Table("t_scenariosteps",
                "StepID INTEGER PRIMARY KEY AUTOINCREMENT",
                "ScenarioID INTEGER NOT NULL DEFAULT 0",
                "Name " + Text,
                "Pos INTEGER NOT NULL DEFAULT 0",
                "StepType INTEGER NOT NULL DEFAULT 0",
                "Link " + Text,
                "Uses " + Text,
                "ea_guid " + Text),
            Table("t_scenarioextensions",
                "ExtensionID INTEGER PRIMARY KEY AUTOINCREMENT",
                "StepID INTEGER NOT NULL DEFAULT 0",
                "Name " + Text,
                "Joining " + Text,
                "ScenarioID INTEGER NOT NULL DEFAULT 0",
                "ea_guid " + Text),
            Table("t_trxtypes",
                "Description " + Text,
                "NumericWeight INTEGER",
                "Notes " + Text,
                "TRX " + Text,
                "TRX_ID INTEGER",
                "Style " + Text),
            Table("t_template",
                "TemplateID " + Text,
                "TemplateType " + Text,
                "TemplateName " + Text,
                "Notes " + Text,
                "Style " + Text,
                "Template " + Text),
            Table("t_xref",
                "XrefID " + Text,
                "Name " + Text,
                "Type " + Text,
                "Visibility " + Text,
                "Namespace " + Text,
                "Requirement " + Text,
                "\"Constraint\" " + Text,
                "Behavior " + Text,
                "Partition " + Text,
                "Description " + Text,
                "Client " + Text,
                "Supplier " + Text,
                "Link " + Text),
        };

        private readonly SqliteConnection connection;

        internal Storage(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("no file named");
            }
            connection = new SqliteConnection("Data Source=" + path);
            try
            {
                connection.Open();
                CreateTables();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        private static KeyValuePair<string, string> Table(string name, params string[] columns)
        {
            return new KeyValuePair<string, string>(name, string.Join(", ", columns));
        }

        /// <summary>
        /// Creates the tables the file lacks, and lists the stand-in's tables in usystables, as the
        /// system table of an .eap file lists EA's tables.
        /// </summary>
        private void CreateTables()
        {
            foreach (KeyValuePair<string, string> table in Tables)
            {
                Execute($"CREATE TABLE IF NOT EXISTS {table.Key} ({table.Value})");
            }
            Execute("CREATE TABLE IF NOT EXISTS usystables (TableName " + Text + ")");
            foreach (KeyValuePair<string, string> table in Tables)
            {
                Execute("INSERT INTO usystables (TableName) SELECT @p0 WHERE NOT EXISTS (SELECT 1 FROM usystables WHERE TableName = @p0)", table.Key);
            }
        }

        public void Dispose()
        {
            connection.Dispose();
        }

        internal static string NewGuid()
        {
            return Guid.NewGuid().ToString("B").ToUpperInvariant();
        }

        private SqliteCommand Command(string sql, object[] args)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
            {
                object value = args[i];
                if (value is bool)
                {
                    value = (bool)value ? 1 : 0;
                }
                command.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), value ?? DBNull.Value);
            }
            return command;
        }

        internal int Execute(string sql, params object[] args)
        {
            using (var command = Command(sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        internal object Scalar(string sql, params object[] args)
        {
            using (var command = Command(sql, args))
            {
                object value = command.ExecuteScalar();
                return value is DBNull ? null : value;
            }
        }

        internal List<int> Ids(string sql, params object[] args)
        {
            var ids = new List<int>();
            using (var command = Command(sql, args))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    ids.Add(Convert.ToInt32(reader.GetValue(0), CultureInfo.InvariantCulture));
                }
            }
            return ids;
        }

        /// <summary>
        /// The first row of the answer, by column name, or null when there is none.
        /// </summary>
        internal Dictionary<string, object> ReadRow(string sql, params object[] args)
        {
            using (var command = Command(sql, args))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read())
                {
                    return null;
                }
                var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    object value = reader.GetValue(i);
                    row[reader.GetName(i)] = value is DBNull ? null : value;
                }
                return row;
            }
        }

        /// <summary>
        /// Inserts a row and answers the ID the database gave it.
        /// </summary>
        internal int Insert(string table, IDictionary<string, object> values)
        {
            List<string> columns = values.Keys.ToList();
            string sql = columns.Count == 0
                ? $"INSERT INTO {table} DEFAULT VALUES"
                : $"INSERT INTO {table} ({string.Join(", ", columns.Select(Quote))}) VALUES ({string.Join(", ", columns.Select((c, i) => "@p" + i.ToString(CultureInfo.InvariantCulture)))})";
            Execute(sql, columns.Select(c => values[c]).ToArray());
            return Convert.ToInt32(Scalar("SELECT last_insert_rowid()"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the given columns of a row; answers false when the row is no longer there.
        /// </summary>
        internal bool Update(string table, string key, int id, IDictionary<string, object> values)
        {
            if (values.Count == 0)
            {
                return Scalar($"SELECT 1 FROM {table} WHERE {key} = @p0", id) != null;
            }
            List<string> columns = values.Keys.ToList();
            var sql = new StringBuilder($"UPDATE {table} SET ");
            sql.Append(string.Join(", ", columns.Select((c, i) => Quote(c) + " = @p" + (i + 1).ToString(CultureInfo.InvariantCulture))));
            sql.Append($" WHERE {key} = @p0");
            var args = new List<object> { id };
            args.AddRange(columns.Select(c => values[c]));
            return Execute(sql.ToString(), args.ToArray()) > 0;
        }

        private static string Quote(string column)
        {
            return "\"" + column + "\"";
        }

        /// <summary>
        /// Runs a query as written for an .eap file and answers its rows, each with the column
        /// names the query gives them.
        /// </summary>
        internal void Query(string sql, Action<string[]> columns, Action<object[]> row)
        {
            // Translate bridges only a trailing semicolon and LIKE patterns. Other Jet-only
            // syntax, such as SELECT TOP n, reaches SQLite unchanged and fails there, while EA
            // runs it on an .eap file.
            string translated = SqlDialect.Translate(sql);
            using (var command = Command(translated, new object[0]))
            using (var reader = command.ExecuteReader())
            {
                List<string> spellings = SqlDialect.SelectListNames(translated);
                var names = new string[reader.FieldCount];
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = SqlDialect.Spell(reader.GetName(i), spellings);
                }
                columns(names);
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                    {
                        object value = reader.GetValue(i);
                        values[i] = value is DBNull ? null : value;
                    }
                    row(values);
                }
            }
        }

        internal void ExecuteEap(string sql)
        {
            using (var command = Command(SqlDialect.Translate(sql), new object[0]))
            {
                command.ExecuteNonQuery();
            }
        }

        // Deleting an object takes what belongs to it along, as deleting it in EA does.

        internal void DeletePackage(int id)
        {
            foreach (int child in Ids("SELECT Package_ID FROM t_package WHERE Parent_ID = @p0", id))
            {
                DeletePackage(child);
            }
            foreach (int element in Ids("SELECT Object_ID FROM t_object WHERE Package_ID = @p0 AND ParentID = 0", id))
            {
                DeleteElement(element);
            }
            foreach (int diagram in Ids("SELECT Diagram_ID FROM t_diagram WHERE Package_ID = @p0", id))
            {
                DeleteDiagram(diagram);
            }
            Execute("DELETE FROM t_package WHERE Package_ID = @p0", id);
        }

        internal void DeleteElement(int id)
        {
            foreach (int child in Ids("SELECT Object_ID FROM t_object WHERE ParentID = @p0", id))
            {
                DeleteElement(child);
            }
            foreach (int connector in Ids("SELECT Connector_ID FROM t_connector WHERE Start_Object_ID = @p0 OR End_Object_ID = @p0", id))
            {
                DeleteConnector(connector);
            }
            foreach (int scenario in Ids("SELECT ScenarioID FROM t_objectscenarios WHERE Object_ID = @p0", id))
            {
                DeleteScenario(scenario);
            }
            foreach (int diagram in Ids("SELECT Diagram_ID FROM t_diagram WHERE ParentID = @p0", id))
            {
                DeleteDiagram(diagram);
            }
            // Deleting an element in EA also removes its attributes and operations. This stub has
            // no tables for them, so it clears only child elements, connectors, scenarios, child
            // diagrams, properties and diagram placements.
            Execute("DELETE FROM t_objectproperties WHERE Object_ID = @p0", id);
            Execute("DELETE FROM t_diagramobjects WHERE Object_ID = @p0", id);
            Execute("DELETE FROM t_object WHERE Object_ID = @p0", id);
        }

        internal void DeleteConnector(int id)
        {
            Execute("DELETE FROM t_connectortag WHERE Connector_ID = @p0", id);
            Execute("DELETE FROM t_diagramlinks WHERE ConnectorID = @p0", id);
            Execute("DELETE FROM t_connector WHERE Connector_ID = @p0", id);
        }

        internal void DeleteDiagram(int id)
        {
            Execute("DELETE FROM t_diagramobjects WHERE Diagram_ID = @p0", id);
            Execute("DELETE FROM t_diagramlinks WHERE DiagramID = @p0", id);
            Execute("DELETE FROM t_diagram WHERE Diagram_ID = @p0", id);
        }

        internal void DeleteScenario(int id)
        {
            foreach (int step in Ids("SELECT StepID FROM t_scenariosteps WHERE ScenarioID = @p0", id))
            {
                DeleteStep(step);
            }
            Execute("DELETE FROM t_objectscenarios WHERE ScenarioID = @p0", id);
        }

        internal void DeleteStep(int id)
        {
            foreach (int extension in Ids("SELECT ExtensionID FROM t_scenarioextensions WHERE StepID = @p0", id))
            {
                DeleteExtension(extension);
            }
            Execute("DELETE FROM t_scenariosteps WHERE StepID = @p0", id);
        }

        internal void DeleteExtension(int id)
        {
            foreach (int scenario in Ids("SELECT ScenarioID FROM t_scenarioextensions WHERE ExtensionID = @p0 AND ScenarioID <> 0", id))
            {
                DeleteScenario(scenario);
            }
            Execute("DELETE FROM t_scenarioextensions WHERE ExtensionID = @p0", id);
        }
    }
}
