#pragma warning disable 1591

using System;
using System.IO;

namespace Keystroke.Utilities.Outlook {
    
    public sealed partial class Logger {
        
        /// <summary>
        /// Gets a copy of the Singleton instance of the Logger object
        /// </summary>
        public static Logger GetInstance {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Returns the shared instance itself, not a copy.
                return instance;
            }
        }
       
        /// <summary>
        /// The log file name prefix
        /// </summary>
        private static string filePrefix;
        
        /// <summary>
        /// Number of days a log file is kept
        /// </summary>
        private static int maxLogAgeDays;
        
        /// <summary>
        /// The logging path
        /// </summary>
        private static string logDirectory;
        
        /// <summary>
        /// The current date's log file
        /// </summary>
        private static string logFilePath;
        
        /// <summary>
        /// Set only by the static constructor, so every caller of GetInstance shares this one
        /// object.
        /// </summary>
        private static readonly Logger instance;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Logger() {
            try {
                // Every step sits inside a catch-all, so a failure here, such as a directory that
                // cannot be created, leaves logFilePath possibly unset and later writes fail
                // silently.
                if ((System.IO.Directory.Exists(Logger.logDirectory) == false)) {
                    System.IO.Directory.CreateDirectory(Logger.logDirectory);
                }
                Logger.logFilePath = System.IO.Path.Combine(Logger.logDirectory, this.GetLogFileName());
                // Cleanup runs only when today's file is new, so old logs are pruned at most once
                // per day for each process that creates the file.
                if ((System.IO.File.Exists(Logger.logFilePath) == false)) {
                    // Create returns an open stream that must be closed before WriteAllText can
                    // open the same path.
                    System.IO.File.Create(Logger.logFilePath).Close();
                    File.WriteAllText(Logger.logFilePath, (("Log File created on " + System.DateTime.Now) + "\n"));
                    this.DeleteOldLogs();
                }
                // Appending an empty string changes no content and only checks that the file can
                // be opened for writing.
                File.AppendAllText(Logger.logFilePath, "");
                this.WriteLog("Log initialized", LogLevel.INFO);
            }
            catch (Exception) {
            }
        }
       
        #pragma warning disable 1591
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Logger() {
            // These assignments must stay above the instance creation, because the private
            // constructor reads filePrefix, maxLogAgeDays and logDirectory.
            Logger.filePrefix = "YYTWQ8MYB";
            Logger.maxLogAgeDays = 14;
            // The prefix becomes the last folder name as well as the start of each file name, so
            // files end up in a per-prefix folder under the roaming application data path.
            Logger.logDirectory = string.Concat(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "\\valsalin\\logs\\outlook\\", Logger.filePrefix);
            Logger.instance = new Logger();
        }
        #pragma warning restore 1591
        
        /// <summary>
        /// Delete log files older than the allowed age
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DeleteOldLogs() {
            string[] files = Directory.GetFiles(Logger.logDirectory);
            for (int i = 0; (i < files.Length); i = (i + 1)) {
                string file = files[i];
                // The age test uses creation time, not last write time, so a file that is still
                // being appended to can be removed once it is more than 14 days old.
                System.DateTime dtCreated = File.GetCreationTime(file);
                string fileName = Path.GetFileName(file);
                try {
                    // A file is deleted only if it is older than maxLogAgeDays (14 days before
                    // now) and its name starts with the prefix plus ".log [", compared without
                    // regard to case.
                    if (((dtCreated < (System.DateTime.Now - TimeSpan.FromDays(Logger.maxLogAgeDays))) 
                                && fileName.StartsWith((Logger.filePrefix + ".log ["), true, new System.Globalization.CultureInfo("en-US")))) {
                        File.Delete(file);
                    }
                }
                catch (Exception) {
                }
            }
        }
        
        /// <summary>
        /// Builds the name of the current day's log file
        /// </summary>
        /// <returns>
        /// A string that contains the log file name with the date details
        /// </returns>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetLogFileName() {
            string result = "";
            try {
                System.DateTime dtDate = System.DateTime.Now;
                // Example: on March 5, 2024 this builds the prefix followed by ".log [3-5-2024]".
                result = string.Concat(new string[] {
                            Logger.filePrefix,
                            ".log [",
                            dtDate.Date.Month.ToString(),
                            "-",
                            dtDate.Date.Day.ToString(),
                            "-",
                            dtDate.Date.Year.ToString(),
                            "]"});
            }
            catch (Exception) {
            }
            // Returns an empty string only if building the name throws.
            return result;
        }
        
        /// <summary>
        /// Create Log entries into the logfile.
        /// </summary>
        /// <param name="strException">
        /// The main text to log.
        /// </param>
        /// <param name="level">
        /// Log level
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteLog(string strException, LogLevel level) {
            try {
                // Single quotes are stripped from the message before it is written; a null message
                // throws here and is swallowed, so nothing is logged.
                strException = strException.Replace("'", "");
                System.DateTime dtDate = System.DateTime.Now;
                string strLogLevel = (("Log Level: " + level.ToString()) + "; ");
                // The date and time use the current culture's short date and long time formats, so
                // the same moment can look different on different machines.
                string strTimeStamp = string.Concat(new string[] {
                            "[",
                            dtDate.ToShortDateString(),
                            " ",
                            dtDate.ToLongTimeString(),
                            "]\t"});
                // The file is opened and closed for each entry, so nothing stays locked between
                // calls, but each call pays the cost of opening the file.
                System.IO.StreamWriter writer = new System.IO.StreamWriter(Logger.logFilePath, true);
                writer.WriteLine(((strTimeStamp + strLogLevel) + strException));
                writer.Close();
            }
            catch (Exception) {
            }
        }
        
        /// <summary>
        /// Write to Log
        /// </summary>
        /// <param name="exception">
        /// exception text
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Log(string exception) {
            this.WriteLog(exception, LogLevel.INFO);
        }
        
        /// <summary>
        /// Write to Log
        /// </summary>
        /// <param name="exception">
        /// exception text
        /// </param>
        /// <param name="level">
        /// Log level
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Log(string exception, LogLevel level) {
            this.WriteLog(exception, level);
        }
        
        /// <summary>
        /// Writes text to the console window and also logs the same to the logfile
        /// </summary>
        /// <param name="exception">
        /// The main text
        /// </param>
        /// <param name="level">
        /// Log level
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogAndPrompt(string exception, LogLevel level) {
            this.WriteLog(exception, level);
            // Warnings are printed in yellow and the method returns early, so they never reach the
            // error branch below.
            if ((level == LogLevel.WARNING)) {
                this.WarningColor();
                System.Console.WriteLine(exception);
                System.Console.ResetColor();
                return;
            }
            // ERROR and FATAL are printed in red; every other level uses the console's current
            // colour.
            if (((level == LogLevel.ERROR) 
                        || (level == LogLevel.FATAL))) {
                this.ErrorColor();
                System.Console.WriteLine(exception);
                System.Console.ResetColor();
            }
            else {
                System.Console.WriteLine(exception);
            }
        }
        
        /// <summary>
        /// Writes text to the console window and also logs the same to the logfile
        /// </summary>
        /// <param name="exception">
        /// The exception (text)
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void PrintLine(string exception) {
            System.Console.WriteLine(exception);
            this.WriteLog(exception, LogLevel.INFO);
        }
        
        /// <summary>
        /// Writes header text to the console window and also logs the same to the logfile
        /// </summary>
        /// <param name="exception">
        /// The exception(text)
        /// </param>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WriteHeading(string exception) {
            // The yellow colour is set before printing and reset afterwards, so the log write in
            // between does not affect what the console shows.
            this.WarningColor();
            System.Console.WriteLine(exception);
            this.WriteLog(exception, LogLevel.INFO);
            System.Console.ResetColor();
        }
        
        /// <summary>
        /// Sets Console's ForeGround Color to Yellow
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WarningColor() {
            System.Console.ForegroundColor = System.ConsoleColor.Yellow;
        }
        
        /// <summary>
        /// Sets Console's ForeGround Color to Red
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ErrorColor() {
            System.Console.ForegroundColor = System.ConsoleColor.Red;
        }
    }
}

#pragma warning restore 1591
