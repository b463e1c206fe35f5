using System;
using System.IO;
using System.Runtime.CompilerServices;

// ReSharper disable InconsistentNaming

namespace Keystroke.Utilities.PRILEDOR
{
    /// <summary>
    /// A simple logging mechanism to write messages out and keep a basic history.
    /// </summary>
    public sealed class Logger
    {
        #region Fields

        // per run variables
        private static string logDirectoryName = "Log";
        private static int daysToKeep = 14;
        /// <summary>
        /// Built once when the type initializes, so the folder is fixed for the process even if the
        /// profile path changes later.
        /// </summary>
        private static string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\wgInfo\" + logDirectoryName;

        private static string filenameFull;

        /// <summary>
        /// Created eagerly with the type, so the constructor's file work runs on first touch of any
        /// static member.
        /// </summary>
        private static readonly Logger instance = new Logger();

        #endregion

        #region Properties

        public static Logger GetInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return instance; }
        }

        #endregion

        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Logger()
        {
            try
            {
                // CreateDirectory also builds missing parent folders such as wgInfo.
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                // Fixed at construction, so a process running past midnight keeps writing to the
                // previous day's file.
                filenameFull = path + @"\" + GetFilenameDate();
                if (!File.Exists(filenameFull))
                {
                    // Close releases the handle from Create before WriteAllText reopens the file;
                    // without it the write would fail on a sharing conflict.
                    File.Create(filenameFull).Close();
                    File.WriteAllText(filenameFull, logDirectoryName + ": New Test Session" + Environment.NewLine + Environment.NewLine);
                    // Old files are only purged when a new day's file is first made, so cleanup
                    // runs at most once per day.
                    CleanUp();
                }

                File.AppendAllText(filenameFull, " ");
                Write("New Test Session", LogLevel.INFO);
            }
            catch
            {
                // ignored
            }
        }

        #endregion

        #region Internal Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CleanUp()
        {
            // Every file in the folder is checked, but only names starting with LogFile,
            // case-insensitively, are deleted.
            var files = Directory.GetFiles(path);
            foreach (var file in files)
            {
                var date = File.GetCreationTime(file);
                var name = Path.GetFileName(file);
                try
                {
                    // With daysToKeep at 14, a file created before now minus 14 days is removed;
                    // creation time is used, not last write.
                    var cutoff = DateTime.Now.Subtract(TimeSpan.FromDays(daysToKeep));
                    if (date < cutoff && name.StartsWith(logDirectoryName + "File", true, new System.Globalization.CultureInfo("en-US")))
                        File.Delete(file);
                }
                catch
                {
                    // ignored
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFilenameDate()
        {
            var fileName = "";
            try
            {
                var now = DateTime.Now;
                // Month and day are not zero-padded, so March 5 2024 gives LogFile3-5-2024.txt and
                // names do not sort by date.
                fileName = logDirectoryName + "File" + now.Date.Month + "-" + now.Date.Day + "-" + now.Date.Year + ".txt";
            }
            catch
            {
                // ignored
            }

            return fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Write(string message, LogLevel level)
        {
            try
            {
                // Keeps each entry on one line; bare line feeds without a carriage return still
                // pass through.
                message = message.Replace(Environment.NewLine, " ");
                var now = DateTime.Now;
                var levelTag = "[" + level + "]";

                // Date and time follow the current culture, so the format differs between
                // machines.
                var timeStamp = now.ToShortDateString() + " " + now.ToLongTimeString() + ":  ";

                // The file is opened and closed on every call; any failure, including a null
                // message, silently drops the entry.
                var sw = new StreamWriter(filenameFull, true);
                sw.WriteLine(timeStamp + levelTag + message);
                sw.Close();
            }
            catch
            {
                // ignored
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string message)
        {
            Write(message, LogLevel.INFO);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string message, LogLevel level)
        {
            Write(message, level);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogAndPrompt(string message, LogLevel level)
        {
            Write(message, level);

            switch (level)
            {
                case LogLevel.WARNING:
                    WriteWarning();
                    Console.WriteLine(message);
                    // Restores the console colour set above so later output is not tinted.
                    Console.ResetColor();
                    break;
                case LogLevel.ERROR:
                case LogLevel.FATAL:
                    WriteError();
                    Console.WriteLine(message);
                    Console.ResetColor();
                    break;
                default:
                    Console.WriteLine(message);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrintLine(string message)
        {
            Console.WriteLine(message);
            Write(message, LogLevel.INFO);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteHeading(string message)
        {
            // Headings reuse the yellow warning colour but are logged at INFO level.
            WriteWarning();
            Console.WriteLine(message);
            Write(message, LogLevel.INFO);
            Console.ResetColor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteWarning()
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteError()
        {
            Console.ForegroundColor = ConsoleColor.Red;
        }

        #endregion
    }

    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL
    }
}
