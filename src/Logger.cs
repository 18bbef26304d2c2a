/*
 * Appends time-stamped lines to logs/log.txt beside the program, the file that the Settings tab
 * opens.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ProcessGuardAngel
{
	public static class Logger
	{
		private static object _lock = new object();

		public static void LogInfo(string message)
		{
			Write("INFO", message);
		}

		public static void LogError(string message)
		{
			Write("ERROR", message);
		}

		/// <summary>
		/// ex may be null, as after a failed load that left no exception.
		/// </summary>
		public static void LogError(string codeLocation, Exception ex)
		{
			Write("ERROR", codeLocation + " " + ex);
		}

		private static void Write(string level, string message)
		{
			lock (_lock)
			{
				string dir = Path.Combine(Application.StartupPath, "logs");
				Directory.CreateDirectory(dir);
				File.AppendAllText(Path.Combine(dir, "log.txt"), DateTime.Now.ToString() + " " + level + " " + message + Environment.NewLine);
			}
		}
	}
}
