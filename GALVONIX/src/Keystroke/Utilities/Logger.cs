using System;
using System.IO;

namespace Keystroke.Utilities
{
    public sealed class Logger
    {
        private static string logFolderName;
        private static int retentionDays;
        private static String logFolderPath;
        private static String logFilePath;
        private static readonly Logger instance;

        public static Logger GetInstance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Any failure while creating the folder or file is swallowed, so the instance still exists
        /// but later writes may fail silently.
        /// </summary>
        private Logger()
        {

            try
            {


                if (!Directory.Exists(logFolderPath))
                {

                    Directory.CreateDirectory(logFolderPath);
                }

                // One file per calendar day, named from the local date, for example
                // MeldelinLogs-3-7-2024.txt with month and day not zero-padded.
                logFilePath = logFolderPath + '\\' + GetLogFileName();
                if (!File.Exists(logFilePath))
                {
                    File.Create(logFilePath).Close();
                    File.WriteAllText(logFilePath, "Zenrifen Productivity Toolkit Logging Service initialized. " + logFolderName + Environment.NewLine);
                    // Old logs are pruned only when a new daily file is created, so at most once
                    // per day per first start.
                    DeleteOldLogs();
                }

                // Runs on every startup, including when the day's file already existed.
                File.AppendAllText(logFilePath, ". ");
                TraceWriterLog("Log Event Catalyst Initalized", LogLevel.INFO);

            }


            catch
            {
            }

        }

        private void DeleteOldLogs()
        {
            string[] logfiles = Directory.GetFiles(logFolderPath);

            foreach (string file in logfiles)
            {
                DateTime creationTime = File.GetCreationTime(file);
                String fileName = Path.GetFileName(file);

                try
                {
                    // With retentionDays at 14, a file created more than 14 days before now
                    // qualifies, judged by creation time rather than the date in the name.
                    if (creationTime < DateTime.Now - TimeSpan.FromDays(retentionDays))
                    {
                        // Case-insensitive prefix match restricts deletion to this logger's own
                        // files; other files in the folder are kept.
                        if (fileName.StartsWith(logFolderName + "-", true, new System.Globalization.CultureInfo("en-US")))
                        {

                            File.Delete(file);

                        }

                    }

                }
                catch
                {
                }
            }

        }

        private string GetLogFileName()
        {
            string fileName = "";
            try
            {

                DateTime now = DateTime.Now;
                fileName = String.Concat(new string[] { logFolderName, "-", now.Date.Month.ToString(), "-", now.Date.Day.ToString(), "-", now.Date.Year.ToString(), ".txt" });

            }
            catch
            {
            }
            return fileName;
        }


        private void TraceWriterLog(string strDesc, LogLevel level)
        {
            DateTime dateTime;
            string levelTag;
            string timeStamp;
            try
            {
                // Keeps each entry on one line in the file.
                strDesc = strDesc.Replace(Environment.NewLine, ". ");
                dateTime = DateTime.Now;
                levelTag = "[MeldelinLog]:[" + level.ToString() + "]---> ";
                timeStamp = String.Concat(new string[] { "[", dateTime.ToShortDateString(), " ", dateTime.ToLongTimeString(), "]:" });
                // The file is reopened in append mode for every entry, so nothing is held open
                // between calls.
                using (StreamWriter streamWriter = new StreamWriter(logFilePath, true))
                {
                    streamWriter.WriteLine(String.Concat(timeStamp, levelTag, strDesc));
                    streamWriter.Close();
                }
            }

            catch
            {
            }
        }

        public void Log(string logValue)
        {
            this.TraceWriterLog(logValue, LogLevel.INFO);
        }

        public void Log(string logValue, LogLevel logLevel)
        {
            TraceWriterLog(logValue, logLevel);
        }

        /// <summary>
        /// The entry is written to the file before the console output, for every level.
        /// </summary>
        public void LogAndPrompt(string strMessage, LogLevel logLevel)
        {
            this.TraceWriterLog(strMessage, logLevel);
            switch (logLevel)
            {
                case LogLevel.WARNING:
                    {
                        this.WriteColourLineYellow();
                        Console.WriteLine(strMessage);
                        Console.ResetColor();
                        return;
                    }
                case LogLevel.ERROR:
                // ERROR and EXCEPTION share red; any other level prints in the current colour.
                case LogLevel.EXCEPTION:
                    {
                        this.WriteColourLineRed();
                        Console.WriteLine(strMessage);
                        Console.ResetColor();
                        return;
                    }
                default:
                    {
                        Console.WriteLine(strMessage);
                        return;
                    }
            }
        }

        public void PrintLine(string strMessage)
        {
            Console.WriteLine(strMessage);
            this.TraceWriterLog(strMessage, LogLevel.INFO);
        }

        public void WriteHeading(string strText)
        {
            this.WriteColourLineYellow();
            Console.WriteLine(strText);
            this.TraceWriterLog(strText, LogLevel.INFO);
            Console.ResetColor();
        }

        private void WriteColourLineYellow()
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
        }

        private void WriteColourLineRed()
        {
            Console.ForegroundColor = ConsoleColor.Red;
        }

        /// <summary>
        /// Static fields are assigned in this order before the instance is built, so the
        /// constructor sees the folder name, retention and path already set; moving instance
        /// creation above them would leave them null and zero.
        /// </summary>
        static Logger()
        {
            logFolderName = "MeldelinLogs";

            retentionDays = 14;

            logFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + '\\' + logFolderName;

            instance = new Logger();
        }
    }
}
