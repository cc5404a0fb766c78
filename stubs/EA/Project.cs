// Stand-in for the host EA's automation object Project (Repository.GetProjectInterface()). Laying
// out a diagram and generating one from an element's scenarios are EA's drawing work: the
// stand-in draws nothing and answers whether it found the element or diagram.
namespace EA
{
    public class Project
    {
        private readonly Repository repository;

        internal Project(Repository repository)
        {
            this.repository = repository;
        }

        public bool GenerateDiagramFromScenario(string elementGuid, EnumScenarioDiagramType diagramType, int overwriteExistingDiagram)
        {
            return repository.GetElementByGuid(elementGuid) != null;
        }

        public bool LayoutDiagramEx(string diagramGuid, int layoutStyle, int iterations, int layerSpacing, int columnSpacing, bool saveToDiagram)
        {
            return repository.Storage.Scalar("SELECT Diagram_ID FROM t_diagram WHERE ea_guid = @p0", diagramGuid) != null;
        }
    }
}
