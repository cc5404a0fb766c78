/*
 * Hides, on the diagram current at construction, the TELTETIX relations that do not belong to that
 * diagram's layer. Execute picks the allowed set by diagram metatype, subtracts it from the full
 * relation list and passes the rest to CoreModelLogic. Diagrams of any other metatype are only
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrilaRa.Model;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using EA;
using Toolbox.Core.Helpers;

namespace BrilaRa.Functions
{
    class HideRelationships
    {
        public IToolboxInfo toolboxInfo { get; set; }
        private Logger Logger { get { return toolboxInfo.Logger; } }
        private Repository repository { get { return toolboxInfo.AddIn.App.Repository; } }

        private Diagram currentDiagram;
        private int currentDiagramID;

        public HideRelationships(IToolboxInfo Toolbox)
        {
            this.toolboxInfo = Toolbox;
            this.currentDiagram = repository.GetCurrentDiagram();
            this.currentDiagramID = currentDiagram.DiagramID;
        }

        public void Execute()
        {
            string prefix = "TELTETIX Toolbox::";
            List<String> foreignRelations;

            // Each case yields all relations minus the layer's own, e.g. all = {A, B, C} and layer
            // = {A} gives {B, C}; Except also drops duplicate names.
            switch (currentDiagram.MetaType)
            {
                case "TELTETIX Toolbox::TELTETIX Information Layer":
                    foreignRelations = TELTETIXConstants.ListTELTETIXAllRelations.ToList()
                        .Except(TELTETIXConstants.ListTELTETIXInformationLayerRelations).ToList();
                    break;
                case "TELTETIX Toolbox::TELTETIX Communication Layer":
                    foreignRelations = TELTETIXConstants.ListTELTETIXAllRelations.ToList()
                        .Except(TELTETIXConstants.ListTELTETIXCommunicationLayerRelations).ToList();
                    break;
                case "TELTETIX Toolbox::TELTETIX Component Layer":
                    foreignRelations = TELTETIXConstants.ListTELTETIXAllRelations.ToList()
                        .Except(TELTETIXConstants.ListTELTETIXComponentLayerRelations).ToList();
                    break;
                // Any other metatype ends here with an info log and leaves the diagram unchanged.
                default:
                    Logger.Info($"In Class \"HideRelationships\": No relations to hide in diagram. (Diagram Metatype: \"{currentDiagram.MetaType}\"; Diagram GUID: \"{currentDiagram.DiagramGUID}\"", true);
                    return;  
            }
            // Reached only when one of the three layer cases has set foreignRelations.
            CoreModelLogic.HideDiagramForeignRelationships(foreignRelations, currentDiagramID, prefix, repository);
        }
    }
}
