using System.Collections.Generic;
using System.Linq;
using EA;

namespace Toolbox.Core.Logic
{
    public static class CoreModelLogic
    {
        /// <summary>
        /// Hides, on the given diagram, the links of the connectors whose stereotype is one of the
        /// relations, named with or without the profile prefix.
        /// </summary>
        public static void HideDiagramForeignRelationships(List<string> relations, int diagramId, string prefix, Repository repository)
        {
            Diagram diagram = repository.GetDiagramByID(diagramId);
            foreach (DiagramLink link in diagram.DiagramLinks)
            {
                string stereotype = repository.GetConnectorByID(link.ConnectorID).Stereotype;
                if (relations.Any(relation => stereotype == relation || stereotype == prefix + relation))
                {
                    link.IsHidden = true;
                    link.Update();
                }
            }
            repository.ReloadDiagram(diagramId);
        }
    }
}
