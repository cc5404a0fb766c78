/*
 * Declares Invoke and BeginInvoke, through which the view model hands actions off to be run.
 */
using System;

namespace BrilaRa.Helpers
{
    public interface IDispatcher
    {
        void Invoke(Action action);
        void BeginInvoke(Action action);
    }
}
