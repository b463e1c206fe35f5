/*
 * Checks a downloaded version file for a newer release and then hands off to an external updater
 * program. CheckForUpdates saves the remote file under the user's application data folder,
 * compares its first line with the running version and stores its second line in VersionNbr.
 * Update later passes that stored value to the updater, so calling it first sends an empty version
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Net;
namespace GALVONIX
{
	public class Updater
	{
		private string VersionNbr { get; set; }
		public string ApplicationName { get; set; }
		public string UpdaterFilePath { get; set; }
		public string DestinationFolder { get; set; }
		public List<string> AppsToClose { get; set; }
		public List<string> AppsToStart { get; set; }
		public Updater(string apName, string updFilePath, string destFolder)
		{
			VersionNbr = "";
			ApplicationName = apName;
			UpdaterFilePath = updFilePath;
			DestinationFolder = destFolder;
			AppsToStart = new List<string>();
			AppsToClose = new List<string>();
		}
		public Updater(string apName, string updFilePath, string destFolder, List<string> apStart, List<string> apClose)
		{
			VersionNbr = "";
			ApplicationName = apName;
			UpdaterFilePath = updFilePath;
			DestinationFolder = destFolder;
			AppsToStart = apStart;
			AppsToClose = apClose;
		}
		public bool CheckForUpdates(string url, decimal actVersion)
		{
			string folderName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\GALVONIX\\";
			string verName = "AbsenceManagerVersion.txt";
			try
			{
				if (!Directory.Exists(folderName))
				{
					Directory.CreateDirectory(folderName);
				}
				using (WebClient myWebClient = new WebClient())
				{
					myWebClient.DownloadFile(url, folderName + verName);
				}
				// A file with fewer than two lines throws on the indexing below, which the catch
				// turns into false, as it does for download or parse failures.
				string[] loadedFile = File.ReadAllLines(folderName + verName, System.Text.Encoding.Default);
				string versionLine = loadedFile[0].Trim();
				VersionNbr = loadedFile[1].Trim();
				// Compared as decimals, not version segments: a remote "1.10" against actVersion
				// 1.9 gives 1.10 < 1.9, so false.
				decimal actVersionNew = decimal.Parse(versionLine, System.Globalization.CultureInfo.InvariantCulture);
				if (actVersion < actVersionNew)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}
		public void Update()
		{
			if (!File.Exists(UpdaterFilePath))
			{
				throw new Exception("Updater at " + UpdaterFilePath + " was not found");
			}
			string startAppsPars = "";
			// Both lists must be set; the three-argument constructor leaves them empty.
			for (int i = 0; i < AppsToStart.Count; i++)
			{
				startAppsPars += AppsToStart[i].Trim();
				if (i < AppsToStart.Count - 1)
				{
					startAppsPars += ";";
				}
			}
			string closeAppsPars = "";
			for (int i = 0; i < AppsToClose.Count; i++)
			{
				closeAppsPars += AppsToClose[i].Trim();
				if (i < AppsToClose.Count - 1)
				{
					closeAppsPars += ";";
				}
			}
			// The updater receives five arguments in this order; the app lists are joined with
			// semicolons, e.g. "a.exe;b.exe".
			string pars = QuoteArgument(ApplicationName) + " " + QuoteArgument(VersionNbr) + " " + QuoteArgument(DestinationFolder) + " " + QuoteArgument(startAppsPars) + " " + QuoteArgument(closeAppsPars);
			System.Diagnostics.Process.Start(UpdaterFilePath, pars);
		}
		/// <summary>
		/// Wraps a value for a Windows command line: backslashes are kept literal unless followed
		/// by a quote, where they are doubled and the quote escaped; null becomes "".
		/// </summary>
		private static string QuoteArgument(string value)
		{
			StringBuilder sb = new StringBuilder("\"");
			int backslashes = 0;
			foreach (char c in value ?? "")
			{
				if (c == '\\')
				{
					backslashes++;
					continue;
				}
				if (c == '"')
				{
					sb.Append('\\', backslashes * 2 + 1);
				}
				else
				{
					sb.Append('\\', backslashes);
				}
				sb.Append(c);
				backslashes = 0;
			}
			// Trailing backslashes are doubled so they don't escape the closing quote: C:\dir\
			// becomes "C:\dir\\".
			sb.Append('\\', backslashes * 2);
			sb.Append('"');
			return sb.ToString();
		}
	}
}
