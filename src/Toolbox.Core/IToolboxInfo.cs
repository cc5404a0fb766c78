using EA;
using Toolbox.Core.Helpers;

namespace Toolbox.Core.Interfaces
{
    /// <summary>
    /// What a toolbox function gets from the add-in that runs it.
    /// </summary>
    public interface IToolboxInfo
    {
        Logger Logger { get; }
        IToolboxAddIn AddIn { get; }
        Info Info { get; }
    }

    /// <summary>
    /// The add-in as the host knows it: App leads to the open repository.
    /// </summary>
    public interface IToolboxAddIn
    {
        App App { get; }
    }
}
