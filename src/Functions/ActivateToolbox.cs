/*
 * Activates an EA toolbox on the repository reached through the toolbox info. The toolbox is
 * chosen by the name given at construction, and Execute does the work after construction.
 */
using BrilaRa.Model;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using EA;
using Toolbox.Core.Helpers;

namespace BrilaRa.Functions
{
    class ActivateToolbox
    {
        public IToolboxInfo toolboxInfo { get; set; }
        private Logger Logger { get { return toolboxInfo.Logger; } }
        private Repository repository { get { return toolboxInfo.AddIn.App.Repository; } }

        private string toolboxName;

        public ActivateToolbox(IToolboxInfo Toolbox, string toolboxName)
        {
            this.toolboxInfo = Toolbox;
            this.toolboxName = toolboxName;
        }
        
        public void Execute() {

            // Passed as the second argument of Repository.ActivateToolbox; zero is the only value
            // this class ever sends.
            int showOnError = 0;

            repository.ActivateToolbox(toolboxName, showOnError);
        }
    }
}
