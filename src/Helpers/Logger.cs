/*
 * Appends timestamped, level-tagged lines to a log file in the local application data Temp folder
 * and drops messages below ApplicationLogLevel. A single static StreamWriter is opened lazily on
 * the first write and shared by all callers. FlushLog closes it, so the next write reopens the
 * file in append mode. The level helpers flush after each message by default, while AppendToLog on
 * its own does not, and errors while opening, writing or closing are swallowed.
 */
using System;
using System.IO;

namespace BrilaRa.Helpers
{
    public class Logger
    {
        private static StreamWriter _logFile = null;

        public static LogLevels ApplicationLogLevel { get; set; } = LogLevels.Info;

        public static void AppendToLog(String message, LogLevels logLevel = LogLevels.Debug, bool autoFlush = false)
        {
            // Levels compare by the LogLevels enum order, so a message is written only when its
            // level is not below ApplicationLogLevel.
            if (logLevel < ApplicationLogLevel)
            {
                return;
            }

            try
            {
                if (_logFile == null)
                {
                    string logFilePath = String.Format(@"{0}\Temp\BrilaRa.Addin.log", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                    _logFile = File.AppendText(logFilePath);
                }

                // Each line holds the local time in round-trip "O" format, the level in
                // parentheses, then the message.
                _logFile.WriteLine("{0} ({1}) - {2}", DateTime.Now.ToString("O"), logLevel, message);

                if (autoFlush)
                {
                    FlushLog();
                }
            }
            catch
            {
                ;
            }
        }

        public static void Debug(String message, bool autoFlush = true)
        {
            AppendToLog(message, LogLevels.Debug, autoFlush);
        }

        public static void Info(String message, bool autoFlush = true)
        {
            AppendToLog(message, LogLevels.Info, autoFlush);
        }

        public static void Warn(String message, bool autoFlush = true)
        {
            AppendToLog(message, LogLevels.Warn, autoFlush);
        }

        public static void Error(String message, bool autoFlush = true)
        {
            AppendToLog(message, LogLevels.Error, autoFlush);
        }

        public static void Fatal(String message, bool autoFlush = true)
        {
            AppendToLog(message, LogLevels.Fatal, autoFlush);
        }

        public static void FlushLog()
        {
            try
            {
                if (_logFile == null)
                {
                    return;
                }

                _logFile.Flush();
                // Closing and clearing the writer releases the file, and the next AppendToLog
                // opens it again in append mode.
                _logFile.Close();
                _logFile = null;
            }
            catch
            {
                ;
            }
        }
    }
}
