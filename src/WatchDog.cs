/*
 * Watches one program or Windows service and starts or restarts it. IsExeRunning checks whether it
 * is up, matching process names for the type Application and asking sc.exe for anything else, and
 * records when it was last seen. StartApplication and RestartApplication launch the path, or cycle
 * the service through net.exe stop and start, then call IsExeRunning to judge success. Each
 * attempt stamps its time and updates the attempt and recent-start counters exposed as properties.
 * Errors and notes are caught and passed out through events rather than thrown.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ProcessGuardAngel
{
	public delegate void StatusHandler(string status);
	public delegate void LogHandler(string logevent);
	/// <summary>
	/// Shared by WatchDog and WatchDogSettings to report where an error was caught, together with
	/// the exception.
	/// </summary>
	public delegate void LogErrorHandler(string codeLocation, Exception ex);

	public class WatchDog
	{
		public event StatusHandler StatusChanged; 
		public event LogHandler LogItemGenerated; // allows the app to get notifications of executable events that occured in this class
		public event LogErrorHandler LogErrorGenerated; // allows the app to get notifications of errors that occured in this class
        public Exception LastException = null;
        public string LastErrorLocation = "";
        /// <summary>
        /// Holds the text of the latest note raised through LogItemGenerated.
        /// </summary>
        public string LastNote = "";

		
		#region properties
		/// <summary>
		/// Depending on ApplicationType, matched against process names or passed to sc.exe and
		/// net.exe as the service name.
		/// </summary>
		private string _applicationName = "";

		public string ApplicationPath
		{
			get { return _applicationPath; }
			set { _applicationPath = value; }
		}
		private string _applicationPath = "";
		/// <summary>
		/// Only the exact text Application selects process handling. Any other value, including
		/// empty, is treated as a service.
		/// </summary>
		private string _applicationType = "";

		public string ApplicationType
		{
			get { return _applicationType; }
			set { _applicationType = value; }
		}

		public string ApplicationName
		{
			get { return _applicationName; }
			set { _applicationName = value; }
		}
		/// <summary>
		/// MinValue until the program is first seen, so MinutesSinceRunning is very large before
		/// the first successful check.
		/// </summary>
		private DateTime _dtLastSeen = System.DateTime.MinValue;  // the last time the executable was seen running

		public DateTime LastSeen
		{
			get
			{
				return _dtLastSeen;
			}
		}
		private DateTime _dtLastRestartAttempt = System.DateTime.MinValue; // the last time the restart attempt as made
		public DateTime LastRestartAttempt
		{
			get
			{
				return _dtLastRestartAttempt;
			}
		}

		/// <summary>
		/// the last time this watchdog was able to start the program
		/// </summary>
		private DateTime _dtLastStarted = System.DateTime.Now; // the last time the restart attempt as made
		/// <summary>
		/// Starts at construction time rather than MinValue, so MinutesSinceLastStart counts from
		/// creation until the first successful start.
		/// </summary>
		public DateTime LastStarted
		{
			get
			{
				return _dtLastStarted;
			}
		}

		/// <summary>
		/// Counts restarts since the last successful one. RestartApplication raises it before
		/// trying and sets it to 0 when the program is then found running. Three failed restarts
		/// leave 3; a fourth that succeeds sets 0.
		/// </summary>
		private int _countAttempts = 0;
		public int CountRestartAttempts
		{
			get
			{
				return _countAttempts;
			}
		}

		/// <summary>
		/// StartApplication sets this to 1 on success, while each successful restart adds 1. The
		/// setter lets callers reset it.
		/// </summary>
		private int _countRecentStarts = 0;
		public int CountRecentStarts
		{
			get
			{
				return _countRecentStarts;
			}
			set
			{
				_countRecentStarts = value;
			}
		}
		#endregion

		#region calculations
		/// <summary>
		/// the minutes since the process was last started by this program
		/// </summary>
		/// <returns></returns>
		public double MinutesSinceRunning()
		{
			// Measured from the last time IsExeRunning found the program, not from a start.
			return (System.DateTime.Now - _dtLastSeen).TotalMinutes;
		}

		/// <summary>
		/// the minutes since the last time we tried to start the process
		/// </summary>
		/// <returns></returns>
		public double MinutesSinceRetry()
		{
			return (System.DateTime.Now - _dtLastRestartAttempt).TotalMinutes;
		}


		public double MinutesSinceLastStart()
		{
			return (System.DateTime.Now - _dtLastStarted).TotalMinutes;
		}
		
		/// <summary>
		/// return true if the executable is found running
		/// </summary>
		/// <returns></returns>
		public bool IsExeRunning()
		{
			try
			{
				// The comparison ignores case. Process names carry no .exe extension, so
				// ApplicationName must be given without it.
				if (this._applicationType == "Application")
				{

					Process[] p = Process.GetProcesses();
					foreach (Process px in  p)
					{
						if (px.ProcessName.ToLower() == _applicationName.ToLower())
						{
							// we found it, save the timestamp
							_dtLastSeen = System.DateTime.Now;
							return true;
						}
					}
				}
				else
				{
					// Any type other than Application is checked as a service by name.
					bool ret = IsServiceRunning(_applicationName);
					if (ret)
						_dtLastSeen = System.DateTime.Now;
					return ret;
				}
			}
			catch (Exception ex)
			{
				// An exception, for example while listing processes or starting sc.exe, is
				// reported and counts as not running.
				OnErrorGenerated("IsExeRunning", ex);
			}
			return false;
		}

		/// <summary>
		/// attempt restart
		/// assume the file has a fully qualified executable path
		/// as the start has just tried
		/// </summary>
		/// <returns></returns>
		public bool StartApplication()
		{
			bool ret = false;
			try
			{
				// A program that is already running counts as a successful start and is not
				// launched a second time.
				if (!IsExeRunning())
				{
					if (this._applicationType == "Application")
					{
						// make sure the file exists first
						if (File.Exists(_applicationPath))
						{
							OnNoteGenerated("Starting " + this._applicationPath);
							// Process.Start returns once the program is launched. Success is then
							// judged by an immediate IsExeRunning check.
							Process.Start(_applicationPath);
							// now see if it's running
							ret = IsExeRunning();
						}
						else
							OnErrorGenerated("StartApplication", new Exception("no file exists at " + _applicationPath));
					}
					else
					{
						// is service
						this.StartService("stop", _applicationName);
						// The service is stopped before it is started. Each call waits, because
						// StartService reads net.exe output to its end.
						StartService("start", _applicationName);
						ret = IsExeRunning();
					}
				}
				else
				{
					OnNoteGenerated("Already running " + _applicationPath);
					ret = true;
				}
				if (ret)
				{
					_dtLastStarted = System.DateTime.Now;
					// A successful start resets the recent-start count to 1, whereas
					// RestartApplication adds to it.
					_countRecentStarts = 1;
				}
			}
			catch (Exception ex)
			{
				OnErrorGenerated("StartApplication", ex);
			}
			// either we weren't running or the attempt failed
			_dtLastRestartAttempt = System.DateTime.Now;
			// The attempt time was stamped on every path, including failure and exception, so
			// MinutesSinceRetry measures from this call.
			return ret;
		}

		/// <summary>
		/// attempt restart
		/// assume the file has a fully qualified executable path
		/// </summary>
		/// <returns></returns>
		public bool RestartApplication()
		{
			bool ret = false;
			// Raised before the try, so a failure or an exception still counts as an attempt.
			_countAttempts++;
			try
			{
				if (this._applicationType == "Application")
				{
					// make sure the file exists first
					if (File.Exists(_applicationPath))
					{
						OnNoteGenerated("Restarting " + this._applicationPath);
						Process.Start(_applicationPath);
					}
					else
						OnErrorGenerated("RestartApplication", new Exception("no file exists at " + _applicationPath));
				}
				else
				{
					StartService("stop", _applicationName);
					StartService("start", _applicationName);
					// is service
				}
				// Success depends on the program or service being found, not on whether
				// Process.Start or net.exe reported success.
				if (IsExeRunning())
				{
					ret = true;
					_dtLastStarted = System.DateTime.Now;
					// reset the tries for a contingency plan
					_countAttempts = 0;
					_countRecentStarts = _countRecentStarts + 1;
				}
			}
			catch (Exception ex)
			{
				OnErrorGenerated("RestartApplication", ex);
			}
			// regardless of the success, mark the fact we tried to restart
			// even if we were successful, so as not to restart too often
			_dtLastRestartAttempt = System.DateTime.Now;
			return ret;
		}

		/// <summary>
		/// optional call to pass status back to watchdog daemon their watchdog object is running in
		/// </summary>
		/// <param name="status"></param>
		private void OnStatusChange(string status)
		{
			if (StatusChanged != null)
				StatusChanged(status);
		}

		/// <summary>
		/// optional call to raise an event if the daemon is listening for errors
		/// it's probably more convenient to throw any code errors to this object to the demon
		/// in the rare situation there is a real error
		/// </summary>
		/// <param name="codeLocation"></param>
		/// <param name="ex></param>
		private void OnErrorGenerated(string codeLocation, Exception ex)
		{
			LastErrorLocation = codeLocation;
			LastException = ex;
			if (LogErrorGenerated != null)
				LogErrorGenerated(codeLocation, ex);
		}

		private void OnNoteGenerated(string logevent)
		{
			LastNote = logevent;
			if (LogItemGenerated != null)
				LogItemGenerated(logevent);
		}

		/// <summary>
		/// Removes embedded double quotes and wraps the value in quotes so it stays a single
		/// command-line argument. My "Svc" becomes "My Svc", and null becomes an empty quoted
		/// argument.
		/// </summary>
		private static string QuoteArgument(string value)
		{
			return "\"" + (value ?? "").Replace("\"", "") + "\"";
		}

		/// <summary>
		/// Runs net.exe hidden with the action and the quoted service name, and returns its
		/// standard output once that closes. The callers here ignore the returned text.
		/// </summary>
		private string StartService(string action, string serviceName)
		{
			Process proc = new Process();
			proc.StartInfo.FileName = "net.exe";
			proc.StartInfo.Arguments = action + " " + QuoteArgument(serviceName);
			proc.StartInfo.UseShellExecute = false;
			proc.StartInfo.RedirectStandardOutput = true;
			proc.StartInfo.RedirectStandardError = true;
			proc.StartInfo.CreateNoWindow = true;
			proc.Start();
			string res = proc.StandardOutput.ReadToEnd();
			proc.WaitForExit();
			proc.Close();
			return res;
		}
		/// <summary>
		/// The parameter is the service name passed to sc query.
		/// </summary>
		public bool IsServiceRunning(string serviceName)
		{
			Process proc = new Process();
			proc.StartInfo.FileName = "sc.exe";
			proc.StartInfo.Arguments = "query " + QuoteArgument(serviceName);
			proc.StartInfo.UseShellExecute = false;
			proc.StartInfo.RedirectStandardOutput = true;
			proc.StartInfo.RedirectStandardError = true;
			proc.StartInfo.CreateNoWindow = true;
			proc.Start();
			string res = proc.StandardOutput.ReadToEnd();
			proc.WaitForExit();
			proc.Close();
			// Output containing RUNNING after its first character means running. Output without
			// it, such as for an unknown service, returns false.
			if (res.IndexOf("RUNNING") >0)
				return true;
			else
				return false;
		}

		#endregion

	}
}
