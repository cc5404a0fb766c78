/*
 * Connects the add-in to its modeling host. The host calls the EA_* methods, which keep the host's
 * App, raise repository and diagram changes as events, build the TELTETIX submenu and send menu
 * clicks to the tool functions. EA_Connect also publishes this instance as the static Current.
 * EA_FileOpen sets the SQL LIKE operator and the reference data for the database before it raises
 * ActiveRepositoryChanged, so subscribers get a prepared repository. App stays null until
 * EA_Connect or EA_FileOpen runs, and ReportKPIValidationItem reads the repository through it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EA;
using BrilaRa.Events;
using BrilaRa.Functions;
using BrilaRa.Logic;
using BrilaRa.Model;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;

namespace BrilaRa
{
    /// <summary>
    /// The class that EA creates (ProgId BrilaRa.Addin) and whose EA_* methods it calls. It is the
    /// IToolboxInfo that the toolbox functions get.
    /// </summary>
    [ComVisible(true)]
    [Guid("6B7E5F10-3C2D-4A8E-9B1F-7D4C2E8A5B36")]
    [ProgId("BrilaRa.Addin")]
    public class Addin : IToolboxInfo, IToolboxAddIn
    {
        /// <summary>
        /// EA_GetMenuItems returns this string for the top-level request and fills the submenu only
        /// when the host asks again with menuName equal to it, so both uses share this one
        /// constant.
        /// </summary>
        private const string MenuHeader = "-&TELTETIX";
        /// <summary>
        /// EA_MenuClick matches each caption verbatim against itemName, so a caption is also the
        /// command key; renaming the text renames the command.
        /// </summary>
        private const string MenuMigrateElements = "&Migrate Elements";
        private const string MenuHideNamespaces = "Hide &Namespaces";
        private const string MenuHideRelationships = "Hide &Relationships";
        private const string MenuActivateToolbox = "&Activate Toolbox";
        private const string MenuStepThrough = "&Step Through";
        private const string MenuGenerateFredosarCode = "Generate Code for &FREDOSAR";
        private const string ToolboxName = "TELTETIX Toolbox";

        public Addin()
        {
            Logger = new Logger(this);
        }

        /// <summary>
        /// The add-in that the host connected last; the dialogs that get only the repository use it.
        /// </summary>
        public static Addin Current { get; private set; }
        /// <summary>
        /// Set on connect and again on every file open.
        /// </summary>
        public App App { get; private set; }
        public Logger Logger { get; }
        public Info Info { get; } = new Info();
        public IToolboxAddIn AddIn { get { return this; } }

        public event EventHandler<ActiveDiagramChangedEventArgs> ActiveDiagramChanged;
        public event EventHandler<ActiveRepositoryChangedEventArgs> ActiveRepositoryChanged;

        /// <summary>
        /// Makes this instance the static Current so that dialogs holding only the repository can
        /// reach the add-in.
        /// </summary>
        public string EA_Connect(Repository repository)
        {
            App = repository.App;
            Current = this;
            return "a string";
        }

        /// <summary>
        /// The LIKE operator and the reference data are set before the event, so handlers see a
        /// repository that is ready for queries.
        /// </summary>
        public void EA_FileOpen(Repository repository)
        {
            App = repository.App;
            DBLogic.SetSqlLikeOperatorAccordingToDb(repository);
            DBLogic.UpdateReferenceData(repository);
            ActiveRepositoryChanged?.Invoke(this, new ActiveRepositoryChangedEventArgs(repository, true));
        }

        public void EA_FileClose(Repository repository)
        {
            // The same event as on open, with false as the open flag.
            ActiveRepositoryChanged?.Invoke(this, new ActiveRepositoryChangedEventArgs(repository, false));
        }

        public void EA_OnPostOpenDiagram(Repository repository, int diagramId)
        {
            // The diagram id is resolved to its diagram object before the event is raised.
            ActiveDiagramChanged?.Invoke(this, new ActiveDiagramChangedEventArgs(repository, repository.GetDiagramByID(diagramId)));
        }

        /// <summary>
        /// Three cases: an empty menuName gets the header string; the header gets the item array;
        /// any other submenu gets "". For example, location "Diagram" yields six items, and any
        /// other location yields the first four.
        /// </summary>
        public object EA_GetMenuItems(Repository repository, string location, string menuName)
        {
            if (menuName == "")
            {
                return MenuHeader;
            }
            if (menuName != MenuHeader)
            {
                return "";
            }
            var items = new List<string> { MenuStepThrough, MenuMigrateElements, MenuActivateToolbox, MenuGenerateFredosarCode };
            if (location == "Diagram")
            {
                items.Add(MenuHideNamespaces);
                items.Add(MenuHideRelationships);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Writes a KPI validation entry and its sub-entries to the host's output window.
        /// </summary>
        public void ReportKPIValidationItem(IReportItem item)
        {
            // The element id falls back to 0 when there is no element. Only direct children are
            // written, each indented four spaces and tagged with the parent's element id.
            App.Repository.WriteOutput("System", item.Description, item.Element?.ElementID ?? 0);
            foreach (IReportItem child in item.ChildItems)
            {
                App.Repository.WriteOutput("System", "    " + child.Description, item.Element?.ElementID ?? 0);
            }
        }

        /// <summary>
        /// An itemName that matches none of the constants does nothing.
        /// </summary>
        public void EA_MenuClick(Repository repository, string location, string menuName, string itemName)
        {
            switch (itemName)
            {
                case MenuStepThrough:
                    // EA creates the window's control (WPF in a Windows Forms host) by its ProgId.
                    dynamic stepThrough = repository.AddWindow("Step Through", "BrilaRa.BaseGUI.StepThroughDockable");
                    // Both properties are set on the control that AddWindow returned, after the
                    // window exists.
                    stepThrough.Repository = repository;
                    stepThrough.AddIn = this;
                    // The window opens on an open repository, which its view model learns here.
                    ActiveRepositoryChanged?.Invoke(this, new ActiveRepositoryChangedEventArgs(repository, true));
                    break;
                case MenuMigrateElements:
                    // The list starts with an entry wrapping null, placed ahead of the extracted
                    // repository elements.
                    var elements = new List<ModelElement> { new ModelElement(null) };
                    elements.AddRange(ModelElementLogic.ExtractElements(repository));
                    new Functions.Migration.MigrateElementsForm { Repository = repository, Elements = elements }.ShowDialog();
                    break;
                case MenuHideNamespaces:
                    new HideNamespaces(this).Execute();
                    break;
                case MenuHideRelationships:
                    new HideRelationships(this).Execute();
                    break;
                case MenuActivateToolbox:
                    new ActivateToolbox(this, ToolboxName).Execute();
                    break;
                case MenuGenerateFredosarCode:
                    // The form gets this add-in as its IToolboxInfo before initFredosarCodeGen
                    // runs.
                    var fredosarForm = new Functions.FredosarCodeGen.FredosarCodeForm { Toolbox = this };
                    fredosarForm.initFredosarCodeGen();
                    // Without an activity the form has told so and closed itself.
                    if (!fredosarForm.IsDisposed)
                    {
                        fredosarForm.ShowDialog();
                    }
                    break;
            }
        }
    }
}
