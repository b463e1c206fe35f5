using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

namespace Keystroke.Utilities.Word
{
    public sealed partial class Logger
    {
        private static readonly Logger instance;

        public static Logger GetInstance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return instance;
            }
        }

        private static string FileName;

        private static int MaximumDaysRetention;

        private static string Path;

        private static string logFilePath;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Logger()
        {
            Initialize();
            try
            {
                if (!DirectoryExists(Path))
                {
                    CreateDirectory(Path);
                }
                // The file name carries today's date, so the first run on each day starts a new
                // file and later runs that day append to it.
                logFilePath = (string)ConcatThree(Path, GetString(130), GetLogFileName());
                if (!FileExists(logFilePath))
                {
                    // The stream from File.Create is closed at once, so WriteAllText can open the
                    // same file without a sharing conflict.
                    CloseStream(CreateFile(logFilePath));
                    string header = (string)ConcatThree(GetString(136), FileName, GetString(172));
                    WriteAllText(logFilePath, header);
                    // Cleanup runs only when a new dated file has just been created, which limits
                    // it to the first run of each day.
                    ManageOldLogFiles();
                }
                // This runs whether or not the file already existed, so every process start
                // appends the same marker before its first entry.
                AppendAllText(logFilePath, GetString(230));
                Write((string)GetString(238), LogLevel.INFO);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ManageOldLogFiles()
        {
            // Directory.GetFiles returns every file in the log folder, not only this logger's
            // files, so the name-prefix test below is what limits deletion.
            string[] files = (string[])GetFiles(Path);
            for (int i = 0; i < files.Length; i++)
            {
                string file = files[i];
                DateTime creationTime = GetCreationTime(file);
                string name = (string)GetFileName(file);
                // Each file has its own try block, so a file that is locked or cannot be deleted
                // does not stop the remaining files from being checked.
                try
                {
                    // Both conditions must hold. With a retention of 14 days and a current time of
                    // the 20th at noon, only files created before the 6th at noon that also start
                    // with the log name prefix are removed. The prefix test ignores case.
                    if (IsBefore(creationTime, SubtractTime(GetNow(), DaysToTimeSpan(MaximumDaysRetention)))
                        && StartsWithCulture(name, ConcatStrings(FileName, GetString(308)), true, new CultureInfo((string)GetString(330))))
                    {
                        DeleteFile(file);
                    }
                }
                catch
                {
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetLogFileName()
        {
            // The result stays empty if building the name throws, in which case the log path is
            // the folder path followed by the separator string only.
            string result = "";
            try
            {
                DateTime now = GetNow();
                result = (string)ConcatAll(new string[]
                {
                    FileName,
                    (string)GetString(308),
                    now.Date.Month.ToString(),
                    (string)GetString(344),
                    now.Date.Day.ToString(),
                    (string)GetString(344),
                    now.Date.Year.ToString(),
                    (string)GetString(350)
                });
            }
            catch
            {
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Write(string text, LogLevel level)
        {
            try
            {
                // The text is normalised before the prefix is added, so every entry is written
                // with a single WriteLine call.
                text = (string)ReplaceText(text, GetString(362), GetString(230));
                DateTime now = GetNow();
                string levelTag = (string)ConcatThree(GetString(368), level.ToString(), GetString(376));
                string timeStamp = (string)ConcatAll(new string[]
                {
                    (string)GetString(388),
                    now.ToShortDateString(),
                    (string)GetString(394),
                    now.ToLongTimeString(),
                    (string)GetString(400)
                });
                // The file is opened in append mode and closed for each entry, so nothing is held
                // open between writes. Each write pays for an open and a close.
                StreamWriter streamWriter = new StreamWriter(logFilePath, true);
                WriteLineTo(streamWriter, ConcatThree(timeStamp, levelTag, text));
                CloseWriter(streamWriter);
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string text)
        {
            Write(text, LogLevel.INFO);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Log(string text, LogLevel level)
        {
            Write(text, level);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogAndPrompt(string text, LogLevel level)
        {
            Write(text, level);
            // Only WARNING, ERROR and CRITICAL change the colour, and each of those paths resets
            // it after printing, so later console output returns to the default colours.
            if (level == LogLevel.WARNING)
            {
                LogWarning();
                ConsoleWrite(text);
                ResetConsoleColor();
            }
            else if (level == LogLevel.ERROR || level == LogLevel.CRITICAL)
            {
                LogError();
                ConsoleWrite(text);
                ResetConsoleColor();
            }
            else
            {
                ConsoleWrite(text);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrintLine(string text)
        {
            // The console line is printed before the file write, so it still appears when the file
            // write fails.
            ConsoleWrite(text);
            Write(text, LogLevel.INFO);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteHeading(string text)
        {
            LogWarning();
            ConsoleWrite(text);
            Write(text, LogLevel.INFO);
            // The colour is reset only after the file write; Write cannot throw, so the reset is
            // always reached.
            ResetConsoleColor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogWarning()
        {
            SetConsoleColor(ConsoleColor.Yellow);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogError()
        {
            SetConsoleColor(ConsoleColor.Red);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Logger()
        {
            InitializeHelpers();
            Initialize();
            FileName = (string)GetString(410);
            // Log files are deleted once their creation time is more than this many days before
            // now.
            MaximumDaysRetention = 14;
            // Path and FileName must be assigned before the instance is built, because the
            // instance constructor reads them to locate and name the log file.
            Path = (string)ConcatThree(GetSpecialFolderPath(Environment.SpecialFolder.ApplicationData), GetString(452), FileName);
            // The single instance is created last in the static constructor, so GetInstance never
            // returns an instance built before the static fields were set.
            instance = new Logger();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path)
        {
            return Directory.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDirectory(object path)
        {
            return Directory.CreateDirectory((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int id)
        {
            return c.ResourceLookup.ey(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatThree(object first, object second, object third)
        {
            return string.Concat((string)first, (string)second, (string)third);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateFile(object path)
        {
            return File.Create((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseStream(object stream)
        {
            ((Stream)stream).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteAllText(object path, object contents)
        {
            File.WriteAllText((string)path, (string)contents);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AppendAllText(object path, object contents)
        {
            File.AppendAllText((string)path, (string)contents);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFiles(object path)
        {
            return Directory.GetFiles((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetCreationTime(object path)
        {
            return File.GetCreationTime((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFileName(object path)
        {
            return System.IO.Path.GetFileName((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan DaysToTimeSpan(double days)
        {
            return TimeSpan.FromDays(days);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime SubtractTime(DateTime time, TimeSpan span)
        {
            return time - span;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsBefore(DateTime time, DateTime limit)
        {
            return time < limit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartsWithCulture(object text, object prefix, bool ignoreCase, object culture)
        {
            return ((string)text).StartsWith((string)prefix, ignoreCase, (CultureInfo)culture);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object path)
        {
            File.Delete((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatAll(object parts)
        {
            return string.Concat((string[])parts);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReplaceText(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteLineTo(object writer, object line)
        {
            ((TextWriter)writer).WriteLine((string)line);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseWriter(object writer)
        {
            ((TextWriter)writer).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ConsoleWrite(object text)
        {
            Console.WriteLine((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetConsoleColor()
        {
            Console.ResetColor();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetConsoleColor(ConsoleColor color)
        {
            Console.ForegroundColor = color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeHelpers()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpecialFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }
    }
}
