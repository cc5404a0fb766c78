// Stand-in for the host EA's automation object Repository: the open model file, its SQL access,
// the look-ups by ID, and the state of EA's screen (open diagrams, tree selection, toolbox,
// output window, docked windows), which lives in memory. The members the host sets or reads
// instead of a user (ActiveToolbox, Output, TreeSelectedPackage, TreeSelectedElements, Windows)
// are the stand-in's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace EA
{
    public class Repository
    {
        private readonly List<int> openDiagrams = new List<int>();
        private Storage storage;
        private Collection models;

        public Repository()
        {
            App = new App(this);
        }

        public App App { get; }

        public bool BatchAppend { get; set; }

        /// <summary>
        /// The toolbox last activated through ActivateToolbox.
        /// </summary>
        public string ActiveToolbox { get; private set; }

        /// <summary>
        /// The lines written to EA's output window, as "[tab] text".
        /// </summary>
        public List<string> Output { get; } = new List<string>();

        /// <summary>
        /// The package selected in EA's project browser; the host sets it.
        /// </summary>
        public Package TreeSelectedPackage { get; set; }

        /// <summary>
        /// The elements selected in EA's project browser; the host fills it.
        /// </summary>
        public List<Element> TreeSelectedElements { get; } = new List<Element>();

        /// <summary>
        /// The windows added through AddWindow, by their title.
        /// </summary>
        public Dictionary<string, object> Windows { get; } = new Dictionary<string, object>();

        internal Storage Storage
        {
            get
            {
                if (storage == null)
                {
                    throw new InvalidOperationException("No repository file is open (OpenFile first).");
                }
                return storage;
            }
        }

        /// <summary>
        /// Opens the file, creating it and the tables it lacks; false when it cannot be opened.
        /// </summary>
        public bool OpenFile(string path)
        {
            CloseFile();
            try
            {
                storage = new Storage(path);
                return true;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"EA stand-in: cannot open {path}: {ex.Message}");
                return false;
            }
        }

        public void CloseFile()
        {
            openDiagrams.Clear();
            models = null;
            if (storage != null)
            {
                storage.Dispose();
                storage = null;
            }
        }

        /// <summary>
        /// The root packages (models) of the repository.
        /// </summary>
        public Collection Models
        {
            get
            {
                if (models == null)
                {
                    models = new Collection(
                        () => Storage.Ids("SELECT Package_ID FROM t_package WHERE Parent_ID = 0 ORDER BY Package_ID").Select(id => (object)GetPackageByID(id)),
                        (name, type) => Package.New(this, name, null),
                        item => Storage.DeletePackage(((Package)item).PackageID));
                }
                return models;
            }
        }

        /// <summary>
        /// Answers the rows of a query as EA does:
        /// &lt;EADATA&gt;&lt;Dataset_0&gt;&lt;Data&gt;&lt;Row&gt;&lt;Column&gt;value&lt;/Column&gt;...&lt;/Row&gt;&lt;/Data&gt;&lt;/Dataset_0&gt;&lt;/EADATA&gt;.
        /// </summary>
        public string SQLQuery(string sql)
        {
            var data = new XElement("Data");
            string[] names = null;
            Storage.Query(sql, columns => names = columns.Select(XmlName).ToArray(), values =>
            {
                var row = new XElement("Row");
                for (int i = 0; i < values.Length; i++)
                {
                    row.Add(new XElement(names[i], XmlText(values[i])));
                }
                data.Add(row);
            });
            return new XElement("EADATA", new XElement("Dataset_0", data)).ToString(SaveOptions.DisableFormatting);
        }

        private static string XmlName(string column)
        {
            return XmlConvert.EncodeLocalName(string.IsNullOrEmpty(column) ? "Column" : column);
        }

        private static string XmlText(object value)
        {
            string text;
            if (value == null)
            {
                text = "";
            }
            else if (value is byte[])
            {
                text = Convert.ToBase64String((byte[])value);
            }
            else if (value is DateTime)
            {
                text = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            else
            {
                text = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return new string(text.Where(XmlConvert.IsXmlChar).ToArray());
        }

        public void Execute(string sql)
        {
            Storage.ExecuteEap(sql);
        }

        public Element GetElementByID(int elementId)
        {
            return Element.Fetch(this, elementId);
        }

        public Element GetElementByGuid(string guid)
        {
            object id = Storage.Scalar("SELECT Object_ID FROM t_object WHERE ea_guid = @p0", guid);
            return id == null ? null : GetElementByID(Convert.ToInt32(id, CultureInfo.InvariantCulture));
        }

        public Package GetPackageByID(int packageId)
        {
            return Package.Fetch(this, packageId);
        }

        public Diagram GetDiagramByID(int diagramId)
        {
            return Diagram.Fetch(this, diagramId);
        }

        public Connector GetConnectorByID(int connectorId)
        {
            return Connector.Fetch(this, connectorId);
        }

        public Project GetProjectInterface()
        {
            return new Project(this);
        }

        public void OpenDiagram(int diagramId)
        {
            if (GetDiagramByID(diagramId) == null)
            {
                return;
            }
            openDiagrams.Remove(diagramId);
            openDiagrams.Add(diagramId);
        }

        public void CloseDiagram(int diagramId)
        {
            openDiagrams.Remove(diagramId);
        }

        /// <summary>
        /// The diagram opened last and not closed since, or null.
        /// </summary>
        public Diagram GetCurrentDiagram()
        {
            for (int i = openDiagrams.Count - 1; i >= 0; i--)
            {
                Diagram diagram = GetDiagramByID(openDiagrams[i]);
                if (diagram != null)
                {
                    return diagram;
                }
            }
            return null;
        }

        // EA redraws its screen here; the stand-in draws nothing, and its diagrams are always read
        // from the file.

        public void ReloadDiagram(int diagramId)
        {
        }

        public void SaveDiagram(int diagramId)
        {
        }

        public void RefreshOpenDiagrams(bool fullReload)
        {
        }

        public void RefreshModelView(int packageId)
        {
        }

        public bool ActivateToolbox(string toolbox, int options)
        {
            ActiveToolbox = toolbox;
            return true;
        }

        /// <summary>
        /// Writes to a tab of EA's output window: here to standard output, as "[tab] text", and to
        /// Output.
        /// </summary>
        public void WriteOutput(string name, string text, int id)
        {
            string line = $"[{name}] {text}";
            Console.WriteLine(line);
            Output.Add(line);
        }

        /// <summary>
        /// Creates the control named by its full type name in the loaded assemblies, as EA creates
        /// it by its ProgID, and keeps it in Windows; null when there is no such type.
        /// </summary>
        public object AddWindow(string windowName, string controlId)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(controlId, false))
                .FirstOrDefault(found => found != null);
            if (type == null)
            {
                return null;
            }
            object control = Activator.CreateInstance(type);
            Windows[windowName] = control;
            return control;
        }

        public Package GetTreeSelectedPackage()
        {
            return TreeSelectedPackage;
        }

        public Collection GetTreeSelectedElements()
        {
            return new Collection(() => TreeSelectedElements.Cast<object>(), null, null);
        }
    }
}
