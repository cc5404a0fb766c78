/*
 * An empty event class with only a parameterless constructor, carrying no data.
 */
namespace BrilaRa.Events
{
    public class ActiveDiagramChangedEvent
    {
        public ActiveDiagramChangedEvent()
        {
        }
    }
}
