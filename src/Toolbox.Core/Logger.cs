/*
 * Forwards the toolbox functions' log calls to the add-in's static logger. Info, Warn and Error
 * all go through Log, which tags the message with its level and appends it to the log file. With
 * logToUi set, Log also writes the same text to the host's "System" output tab through the running
 * App's repository. AppendToLog and FlushLog pass straight through.
 */
using BrilaRa.Helpers;
using Toolbox.Core.Interfaces;

namespace Toolbox.Core.Helpers
{
    /// <summary>
    /// The toolbox functions' logger: writes to the add-in's log file, and with logToUi also to the
    /// host's output window.
    /// </summary>
    public class Logger
    {
        private readonly IToolboxInfo toolbox;

        public Logger(IToolboxInfo toolbox)
        {
            this.toolbox = toolbox;
        }

        public void Info(string message, bool logToUi = false)
        {
            Log(message, LogLevels.Info, logToUi);
        }

        public void Warn(string message, bool logToUi = false)
        {
            Log(message, LogLevels.Warn, logToUi);
        }

        public void Error(string message, bool logToUi = false)
        {
            Log(message, LogLevels.Error, logToUi);
        }

        public void AppendToLog(string message)
        {
            BrilaRa.Helpers.Logger.AppendToLog(message);
        }

        public void FlushLog()
        {
            BrilaRa.Helpers.Logger.FlushLog();
        }

        private void Log(string message, LogLevels logLevel, bool logToUi)
        {
            BrilaRa.Helpers.Logger.AppendToLog(message, logLevel, true);
            if (logToUi)
            {
                // When App is null, the output-window write is skipped. The file entry above has
                // already been written.
                toolbox.AddIn.App?.Repository.WriteOutput("System", message, 0);
            }
        }
    }
}
