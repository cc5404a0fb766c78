using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Toolbox.Core.Helpers
{
    /// <summary>
    /// Facts about the running add-in.
    /// </summary>
    public class Info
    {
        public string AssemblyDirectory
        {
            get { return BrilaRa.Logic.DBLogic.AssemblyDirectory; }
        }

        /// <summary>
        /// The name of the method that calls this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCurrentMethod()
        {
            return new StackTrace().GetFrame(1).GetMethod().Name;
        }
    }
}
