/*
 * Writes timestamped, level-tagged lines to a log file under the plugin data folder and to the
 * console, through one instance that the static constructor builds. At startup it reuses the
 * newest timestamp-named log if that log is at most a day old; otherwise it starts a file named
 * after the current time. Either way it appends. The static Log methods lock that instance so
 * concurrent writes do not interleave, and each message is filtered against the level read from
 * SftpPluginSettings.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Telveren.COT.SftpPluginLib
{
    public class Logger : IDisposable
    {

        /// <summary>
        /// The values are separate bits, so the configured level can be a mask of several levels.
        /// </summary>
        public enum LogLevel { Error = 0x02, Information = 0X04, Debug = 0x08};

        private const string LogFileNameFormat = "{0}{1}.log";
        private const string LogFileNameDateFormat = "MMddyyHHmmss";
        private const string MessageFormat = "{0:MM-dd-yyyy HH:mm:ss}, {1}, {2}, {3}";

        private static Logger m_logger;

        private StreamWriter m_logFile;
        private const int ErrorLevel = (int)LogLevel.Error;

        private static readonly Dictionary<LogLevel, String> LogLevels;

        public static void SetLogLevel(LogLevel level)
        {
            lock (m_logger)
            {
                m_logger.m_level = (int)level;
            }
        }
        public int GetLogLevel()
        {
            lock (m_logger)
            {
                return m_logger.m_level;
            }
        }

        static Logger()
        {
            // Maps each level to the tag written in every line. A level missing here makes
            // WriteMessage's lookup throw, and that line is dropped.
            LogLevels = new Dictionary<LogLevel, string>()
            {
                { LogLevel.Error, "ERROR" },
                { LogLevel.Debug, "DEBUG" },
                { LogLevel.Information, "INFO" }
            };
            m_logger = new Logger();
        }

        private string LogFileFolder => SftpPluginSettings.PluginDataFolder() + @"\log\";
        private int m_level = ErrorLevel;
        private Logger()
        {
            DateTime now = DateTime.Now;

            if (!Directory.Exists(LogFileFolder))
            {
                Directory.CreateDirectory(LogFileFolder);
            }
            else
            {
                DateTime? latest = null;
                // Only names that parse exactly as MMddyyHHmmss count; other .log files are
                // ignored when looking for the newest.
                foreach (string s in Directory.EnumerateFiles(LogFileFolder, "*.log", SearchOption.TopDirectoryOnly))
                {
                    if (DateTime.TryParseExact(Path.GetFileNameWithoutExtension(s),
                            LogFileNameDateFormat, System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out DateTime logFileDate))
                    {
                        if (!latest.HasValue)
                        {
                            latest = logFileDate;
                        }
                        else if (DateTime.Compare(logFileDate, latest.Value) > 0)
                        {
                            latest = logFileDate;
                        }
                    }
                }
                // A file from 20 hours ago is reused and appended to, while one from 25 hours ago
                // leads to a new file named after now.
                if (latest.HasValue && (now - latest.Value) <= TimeSpan.FromDays(1))
                {
                    now = latest.Value;
                }
            }
            string logFilePath = string.Format(LogFileNameFormat, LogFileFolder, string.Format("{0:" + LogFileNameDateFormat + "}", now));

            // If the file cannot be opened, the error is swallowed and m_logFile stays null.
            // WriteMessage's write then throws inside its own try, and that message is written
            // nowhere, console included.
            try
            {
                FileStream fs = File.Open(logFilePath, FileMode.Append, FileAccess.Write, FileShare.Read);
                m_logFile = new StreamWriter(fs);
            }
            catch
            {
            }
        }

        protected void WriteMessage(LogLevel level, string message, Type loggingType = null, object[] fmtParams = null)
        {
            try
            {
                message = message.Replace(Environment.NewLine, " ");
                int settingsLevel = SftpPluginSettings.GetLogLevel();
                // The level's bit must be set in the configured mask, except that a setting of
                // exactly Debug lets every level through. A setting of 0x06 writes Error and
                // Information, while 0x0A writes Error and Debug but not Information.
                if ((settingsLevel & (int)level) == (int)level ||
                    settingsLevel == (int)LogLevel.Debug)
                {
                    // Formatting happens only when arguments are given, so a message with literal
                    // braces and no arguments is written as is. Newlines in string arguments are
                    // replaced in the caller's own array so the entry stays on one line.
                    if (fmtParams != null && fmtParams.Length > 0)
                    {
                        for (int i = 0; i < fmtParams.Length; i++)
                        {
                            if (fmtParams[i] is string)
                            {
                                fmtParams[i] = ((string)fmtParams[i]).Replace(Environment.NewLine, " ");
                            }
                        }
                        message = string.Format(message, fmtParams);
                    }
                    string fullMessage = string.Format(MessageFormat,
                        DateTime.Now,
                        LogLevels[level],
                        message,
                        loggingType != null ? loggingType.FullName : null);

                    m_logFile.WriteLine(fullMessage);
                    m_logFile.Flush();

                    Console.Out.WriteLine(fullMessage);
                }
            }
            catch
            {
            }
        }
        public static void LogError(string message, Type loggingType = null, params object[] fmtParams)
        {
            lock (m_logger)
            {
                m_logger.WriteMessage(LogLevel.Error, message, loggingType, fmtParams);
            }
        }

        public static void LogDebug(string message, Type loggingType = null, params object[] fmtParams)
        {
            lock (m_logger)
            {
                m_logger.WriteMessage(LogLevel.Debug, message, loggingType, fmtParams);
            }
        }
        public static void LogInformation(string message, Type loggingType = null, params object[] fmtParams)
        {
            lock (m_logger)
            {
                m_logger.WriteMessage(LogLevel.Information, message, loggingType, fmtParams);
            }
        }

        public void Dispose()
        {
            m_logFile.Flush();
            m_logFile.Close();
        }
    }
}
