/*
 * Event arguments for an active-diagram change, holding the repository and diagram set by the
 * constructor; both stay writable afterwards.
 */
using System;
using EA;

namespace BrilaRa.Events
{
    public class ActiveDiagramChangedEventArgs : EventArgs
    {
        public ActiveDiagramChangedEventArgs(Repository repository, Diagram diagram)
        {
            Repository = repository;
            Diagram = diagram;
        }

        public Repository Repository { get; set; }
        public Diagram Diagram { get; set; }
    }
}
