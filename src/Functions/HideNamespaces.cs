/*
 * Toggles the HighlightImports flag of the diagram that was current when the object was built. It
 * saves the diagram first and reloads it afterwards so the view shows the change, and each Execute
 * call flips the flag back again.
 */
using BrilaRa.Model;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using EA;

namespace BrilaRa.Functions
{
    class HideNamespaces
    { 
        public IToolboxInfo toolboxInfo { get; set; }
        private Logger Logger { get { return toolboxInfo.Logger; } }
        private Repository repository { get { return toolboxInfo.AddIn.App.Repository; } }

        private Diagram currentDiagram;
        private int currentDiagramID;

        public HideNamespaces(IToolboxInfo Toolbox)
        {
            this.toolboxInfo = Toolbox;
            // The diagram is captured here, so Execute acts on it even if a different diagram is
            // current by the time Execute runs.
            this.currentDiagram = repository.GetCurrentDiagram();
            this.currentDiagramID = currentDiagram.DiagramID;
        }

        public void Execute()
        {
            repository.SaveDiagram(currentDiagramID);

            currentDiagram.HighlightImports = !currentDiagram.HighlightImports;
            currentDiagram.Update();
            repository.ReloadDiagram(currentDiagramID);
        }
    }
}
