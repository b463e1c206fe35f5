/*
 * Covers two utilities. Each logger type gets its static constructor re-run over a prepared
 * folder, which checks that it writes a dated daily file and deletes only its own files older than
 * 14 days. The updater is pointed at a local HTTP listener that serves a version file once while
 * the thread runs under a German culture. The test compares the served version with the current
 * one and checks the copy kept under application data. A last test only calls Update.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace GALVONIX.Tests
{
    public class LoggerAndUpdaterTests
    {
        static string AppData => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        // Starts the logger afresh (its static constructor does the file work) over a folder
        // holding an own file and a stranger's file, both older than 14 days, and a recent own one.
        static void StartLoggerOver(Type logger, string folder, string prefix)
        {
            // The folder is wiped first so files left by an earlier run cannot change what the
            // logger deletes.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            foreach (var name in new[] { prefix + "old.txt", "other-old.txt" })
            {
                File.WriteAllText(Path.Combine(folder, name), "x");
                // Twenty days back puts both files beyond the 14-day limit, while the recent file
                // keeps the current time.
                File.SetLastWriteTime(Path.Combine(folder, name), DateTime.Now.AddDays(-20));
            }
            File.WriteAllText(Path.Combine(folder, prefix + "recent.txt"), "x");
            // Invoking the type initializer re-runs the static constructor even though the type is
            // already initialised, so the clean-up runs over this freshly built folder.
            logger.TypeInitializer.Invoke(null, null);
        }

        [Theory]
        [InlineData(typeof(Keystroke.Utilities.Logger), "MeldelinLogs", "MeldelinLogs-")]
        [InlineData(typeof(Keystroke.Utilities.PRILEDOR.Logger), "wgInfo/Log", "LogFile")]
        public void LoggerWritesItsDailyFileAndDropsItsFilesOlderThan14Days(Type logger, string folder, string prefix)
        {
            folder = Path.Combine(AppData, folder);
            StartLoggerOver(logger, folder, prefix);
            // Both logger types expose a static GetInstance and a Log(string), reached by
            // reflection so one theory covers both.
            object instance = logger.GetProperty("GetInstance").GetValue(null);
            logger.GetMethod("Log", new[] { typeof(string) }).Invoke(instance, new object[] { "ticket saved" });

            DateTime now = DateTime.Now;
            // The expected name is prefix, month, day and year joined by dashes without zero
            // padding: month 3 and day 7 give prefix + "3-7-" + year + ".txt".
            string today = Path.Combine(folder, prefix + now.Month + "-" + now.Day + "-" + now.Year + ".txt");
            Assert.Contains("ticket saved", File.ReadAllText(today));
            // Only the prefixed old file goes; the surviving other-old file shows foreign files
            // are left, and the recent one shows age is checked.
            Assert.False(File.Exists(Path.Combine(folder, prefix + "old.txt")));
            Assert.True(File.Exists(Path.Combine(folder, "other-old.txt")));
            Assert.True(File.Exists(Path.Combine(folder, prefix + "recent.txt")));
        }

        [Theory]
        [InlineData("2.5\r\n2.5.0", 2.4, true)]
        [InlineData("2.5\r\n2.5.0", 2.5, false)]
        [InlineData("2.5", 1.0, false)]
        public void CheckForUpdatesReadsTheServedVersionFile(string versionFile, double current, bool expected)
        {
            // A TcpListener on port 0 gets a free port from the system; it is stopped at once so
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The task answers exactly one request with the version text as ASCII bytes, then
            // ends.
            Task serve = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = Encoding.ASCII.GetBytes(versionFile);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            // The served version is read the same under a culture with a decimal comma.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a culture-sensitive parse of "2.5"
            // would not give 2.5; the expected results only hold if the updater's reading ignores
            // the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                bool result = new Updater("app", "upd.exe", "dest").CheckForUpdates("http://127.0.0.1:" + port + "/version.txt", (decimal)current);
                Assert.Equal(expected, result);
                // The fetched text is stored unchanged in this file under application data.
                Assert.Equal(versionFile, File.ReadAllText(Path.Combine(AppData, "GALVONIX", "AbsenceManagerVersion.txt")));
            }
            finally
            {
                // The culture is restored and the server task awaited for up to 5000 ms even when
                // an assertion fails, before the listener is stopped.
                Thread.CurrentThread.CurrentCulture = culture;
                serve.Wait(5000);
                listener.Stop();
            }
        }

        [Fact]
        public void UpdateStartsTheUpdaterWhenNoAppsAreGivenToStartOrClose()
        {
            // The test passes if Update returns without throwing; it makes no assertions.
            new Updater("app", "/bin/true", "dest").Update();
        }
    }
}
