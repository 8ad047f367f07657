/*
 * Writes timestamped, level-tagged messages to one log file per day under the user's
 * application-data folder, and can also echo them to the console in color. A single static
 * instance is built on first use of the class; its constructor calls RegenLogFile, which creates
 * the folder and the day's file, writes a header when the file is new and purges old logs. The
 * static logPath is set by RegenLogFile and read by LogInternal, so file logging relies on
 * RegenLogFile having run. Exceptions from the file work are caught and dropped.
 */
using System;
using System.Globalization;
using System.IO;

namespace NorvoVo.Insurance
{
    public sealed partial class Logger
    {
        private static readonly string LOG_FILE_STARTER = LookupString(3722);

        /// <summary>
        /// Log files whose creation time is more than this many days before now become eligible for
        /// deletion in PurgeOldLog.
        /// </summary>
        private static readonly int RETENTION_DURATION_DAYS = 14;

        private static string logDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
            LookupString(3758) + LOG_FILE_STARTER;
        private static string logPath;

        /// <summary>
        /// Static initializers run in textual order, so LOG_FILE_STARTER and logDir are already set
        /// when this constructor runs RegenLogFile.
        /// </summary>
        private static readonly Logger instance = new Logger();

        public static Logger GetInstance
        {
            get { return instance; }
        }

        private Logger()
        {
            RegisterInstance(this);

            RegenLogFile();
        }

        private static string LookupString(int id)
        {
            return (string)e.StringResources.adf(id);
        }

        public void RegenLogFile()
        {
            try
            {
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }

                // The file name carries the current date, so calling this on a later day moves
                // logging to a new file.
                logPath = logDir + LookupString(3442) + GetTodaysDate();

                // The header and the purge happen only when the day's file is created, not on
                // every call.
                if (!File.Exists(logPath))
                {
                    using (var file = File.Create(logPath))
                    {
                        // Normally an error would occur when logging to a file that
                        // does not exist, however this is created to make sure the file
                        // exists even if this Log file needs to be called again.
                        file.Close();
                    }

                    string header = LookupString(3448) + LOG_FILE_STARTER +
                        LookupString(3484);
                    File.WriteAllText(logPath, header);

                    // Purge older logs.
                    PurgeOldLog();
                }

                // This append and the INFO entry below happen on every call, so each call leaves a
                // marker in the file even when it already existed.
                File.AppendAllText(logPath, LookupString(3542));

                LogInternal(LookupString(3550), LogLevel.INFO);
            }
            catch { }
        }

        private void PurgeOldLog()
        {
            string[] logFiles = Directory.GetFiles(logDir);

            for (int i = 0; i < logFiles.Length; ++i)
            {
                string log = logFiles[i];
                DateTime created = File.GetCreationTime(log);
                string name = Path.GetFileName(log);
                try
                {
                    // With 14 days, a file created 15 days ago is older than the cutoff and is
                    // checked further, while one created 13 days ago is kept; the name test that
                    // follows ignores case.
                    if (created < (DateTime.Now - TimeSpan.FromDays(RETENTION_DURATION_DAYS)))
                    {
                        // Only deletes files that follow the log file naming.
                        if (name.StartsWith(LOG_FILE_STARTER + LookupString(3620), true,
                                            new CultureInfo(LookupString(3642))))
                            File.Delete(log);
                    }
                }
                catch { }
            }
        }

        private string GetTodaysDate()
        {
            string now = "";
            try
            {
                DateTime date = DateTime.Now;
                // Month and day are not zero-padded, so 5 March yields "3" and "5" and file names
                // differ in length.
                now = LOG_FILE_STARTER + LookupString(3620) + date.Date.Month.ToString() + LookupString(3656) +
                    date.Date.Day.ToString() + LookupString(3656) + date.Date.Year.ToString() + LookupString(3662);
            }
            catch { }
            return now;
        }

        private void LogInternal(string message, LogLevel logLevel)
        {
            try
            {
                message = message.Replace(LookupString(3674), LookupString(3542));
                DateTime now = DateTime.Now;
                string level = LookupString(3680) + logLevel.ToString() + LookupString(3688);
                // The stamp follows the current culture's short date and long time formats.
                string stamp = LookupString(3700) + now.ToShortDateString() + LookupString(3706) +
                    now.ToLongTimeString() + LookupString(3712);
                // The file is opened in append mode and closed again for each message.
                StreamWriter outFile = new StreamWriter(logPath, true);
                outFile.WriteLine(stamp + level + message);
                outFile.Close();
            }
            catch { }
        }

        public void Log(string message)
        {
            LogInternal(message, LogLevel.INFO);
        }

        public void Log(string message, LogLevel logLevel)
        {
            LogInternal(message, logLevel);
        }

        public void LogAndPrompt(string message, LogLevel logLevel)
        {
            LogInternal(message, logLevel);

            // The message goes to the file first; warnings print in yellow, errors and severe
            // messages in red, and other levels in the default color.
            switch (logLevel)
            {
                case LogLevel.WARNING:
                    SetWarningColor();
                    Console.WriteLine(message);
                    Console.ResetColor();
                    break;

                case LogLevel.ERROR:
                case LogLevel.SEVERE:
                    SetFailureColor();
                    Console.WriteLine(message);
                    Console.ResetColor();
                    break;

                default:
                    Console.WriteLine(message);
                    break;
            }
        }

        public void PrintLine(string message)
        {
            Console.WriteLine(message);
            LogInternal(message, LogLevel.INFO);
        }

        /// <summary>
        /// Prints the message in yellow, logs it at INFO, then resets the console color.
        /// </summary>
        public void WriteHeading(string message)
        {
            SetWarningColor();
            Console.WriteLine(message);

            LogInternal(message, LogLevel.INFO);

            Console.ResetColor();
        }

        private void SetWarningColor()
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
        }

        private void SetFailureColor()
        {
            Console.ForegroundColor = ConsoleColor.Red;
        }
    }
}
