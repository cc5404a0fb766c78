/*
 * Event arguments for an active-repository change, holding the repository and whether it is open;
 * both stay writable after construction.
 */
using System;
using EA;

namespace BrilaRa.Events
{
    public class ActiveRepositoryChangedEventArgs : EventArgs
    {        
        public ActiveRepositoryChangedEventArgs(Repository repository, bool isOpen)
        {
            Repository = repository;
            IsOpen = isOpen;
        }

        public Repository Repository { get; set; }
        public bool IsOpen { get; set; }
    }
}
