/*
 * Holds the watch list of programs and services and moves it to and from an XML file. Load
 * rebuilds a dictionary of Watched entries keyed by name. Each entry gets its own WatchDog, set up
 * from the name, type and path elements, plus delay, schedule and retry-threshold values. Save
 * writes a given dictionary back in the same element layout. Errors in every method are caught,
 * stored in LastException and LastErrorLocation, and passed to the LogErrorGenerated event instead
 * of being thrown. A one-line tracking file beside the executable records the latest entry, which
 * is read back together with the file's write time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;


namespace ProcessGuardAngel
{
	/// <summary>
	/// One watch-list entry: its schedule and delay settings, its single contingency, and the
	/// WatchDog that checks and restarts the program. Load fills one of these from each child of
	/// the XML root.
	/// </summary>
	public class Watched
	{
		/// <summary>
		/// Also serves as the dictionary key, so it must be unique within a loaded file. Load
		/// copies the same text into WDog.ApplicationName.
		/// </summary>
		public string ApplicationName = "";
		public short StartUpDelayMinutes = 0;
		public short RestartDelayMinutes = 0;
		public short RestartDays = -1;	// added 9/13/2005 -1=ignore; 0 =sunday..6=sat
		public short RestartHour = 0;
		/// <summary>
		/// Stays at 5 when the file has no success_minutes element.
		/// </summary>
		public short SuccessMinutes = 5;
		public Contingency contingency = new Contingency();    // replaces retry and other action
		/// <summary>
		/// Int16.MaxValue acts as never. Load lowers it to the contingency's AfterRetryCount.
		/// NextMinRetries raises it again: with AfterRetryCount 3 and this value 3, no count is
		/// greater than 3, so it becomes 32767 until ResetMinRetries sets it back to 3.
		/// </summary>
		public short MinRetriesForContingency = System.Int16.MaxValue;  // the minimum retry count for contingency - added 9/8/2005
		/// <summary>
		/// A separate instance per entry, so each program keeps its own timestamps and attempt
		/// counters.
		/// </summary>
		public WatchDog WDog = new WatchDog();   // one watchdog per watched application
		public bool IsStarted = false;
		public bool JustTriedContingency = false;
		public int RebootWait = 0; // added 11/26 to reboot timings

		/// <summary>
		/// go through the topmost action in the contingency class and recalculate what the smallest 
		/// number is. Used to repeat contingency retries in the case of a repetitive emergency
		/// </summary>
		public void NextMinRetries()
		{
			// start with a high number
			short min = System.Int16.MaxValue;
			// foreach retry item
			if (contingency.AfterRetryCount > MinRetriesForContingency && contingency.AfterRetryCount < min)
				min = contingency.AfterRetryCount;
			// set the min
			if (min > MinRetriesForContingency)
				MinRetriesForContingency = min;
			else
				MinRetriesForContingency = System.Int16.MaxValue;
		}


		/// <summary>
		/// go through the topmost action in the contingency class and recalculate what the smallest 
		/// number is. Used to reset boot for contingency retries in the case of a failed attempt
		/// </summary>
		public void ResetMinRetries()
		{
			// start with a high number
			short min = System.Int16.MaxValue;
			// foreach retry item
			if (contingency.AfterRetryCount < min)
				min = contingency.AfterRetryCount;
			// set the min
			MinRetriesForContingency = min;
		}

	}

	/// <summary>
	/// contingencies take place after a certain number of retries have taken place
	/// </summary>
	public class Contingency
	{
		/// <summary>
		/// Read from the retry_threshhold element and written back under the same name.
		/// </summary>
		public System.Int16 AfterRetryCount = 0;  // he counter is stored in the class above
		public string Action = "";  // despite its name, it is really just a string representation
		// and we'll enumerate the allowed strings on the form, just because
	}

	/// <summary>
	/// Owns the dictionary that Load replaces. A caller that kept an earlier WatchedApplications
	/// reference still sees the old entries after a reload.
	/// </summary>
	public class WatchDogSettings
	{
		public event LogErrorHandler LogErrorGenerated; // allows the app to get notifications of errors that occured in this class
		private System.Collections.Generic.Dictionary<string, Watched> _alApps = new System.Collections.Generic.Dictionary<string,Watched>();
		/// <summary>
		/// Only OnErrorGenerated sets this, on each caught error, so it still holds the last error
		/// after later calls succeed.
		/// </summary>
		public Exception LastException = null;
		public string LastErrorLocation = "";

		public System.Collections.Generic.Dictionary<string, Watched> WatchedApplications
		{
			get { return _alApps; }
		}

		/// <summary>
		/// return true if file loaded, false if file not exists or bad
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public bool Load(string file)
		{
			// Stays false unless every child parsed. On any exception, the entries added before it
			// remain in the new dictionary.
			bool bRet = false;
			// Replaced before parsing, so entries from an earlier load never mix with this file's
			// entries.
			_alApps = new System.Collections.Generic.Dictionary<string, Watched>();
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(file);
				if (doc.DocumentElement != null)
				{
				// we don't need any fancy schema, we'll do real simple parsing
					XmlNode nRoot = doc.DocumentElement;
					// Every child node of the root is read as one application, whatever its
					// element name.
					for (int i = 0; i < nRoot.ChildNodes.Count; i++)
					{
						XmlNode n = nRoot.ChildNodes[i];
						Watched w = new Watched();
						if (n["application_name"] != null)
						{
							w.ApplicationName = n["application_name"].InnerText;
							w.WDog.ApplicationName = n["application_name"].InnerText;	
						} 
						else
							throw new Exception(string.Format("settings file {0} is missing 'application_name' element", file));
						if (n["application_type"] != null)
							w.WDog.ApplicationType = n["application_type"].InnerText; 
						else
							throw new Exception(string.Format("settings file {0} is missing 'application_type' element", file));
						// Unlike the optional elements, application_path, retry_threshhold and
						// action are read directly. If one is missing, the indexer gives null, the
						// property access throws, and the catch below ends the load with false.
						string application_path = n["application_path"].InnerText;
						// added 10/13/2005 to allow vars
						application_path = application_path.Replace("{SystemDirectory}", System.Environment.SystemDirectory);
						// Any {SystemDirectory} token has already been replaced by
						// Environment.SystemDirectory, so a path stored as
						// {SystemDirectory}\tool.exe resolves to the system folder of the machine
						// it runs on.
						w.WDog.ApplicationPath = application_path;
						
						// Optional numeric elements keep the field defaults when absent.
						// Convert.ToInt16 throws on text that is not a whole number or lies
						// outside -32768..32767, which fails the whole load.
						if (n["startup_delay_minutes"] != null)
							w.StartUpDelayMinutes = Convert.ToInt16( n["startup_delay_minutes"].InnerText);
						if (n["restart_delay_minutes"] != null)
							w.RestartDelayMinutes = Convert.ToInt16(n["restart_delay_minutes"].InnerText);
						if (n["success_minutes"] != null)
							w.SuccessMinutes = Convert.ToInt16(n["success_minutes"].InnerText);
						if (n["restartdays"] != null)
							w.RestartDays = Convert.ToInt16(n["restartdays"].InnerText);
						if (n["restarthour"] != null)
							w.RestartHour = Convert.ToInt16(n["restarthour"].InnerText);
						w.contingency = new Contingency();   // clear any others
						// MinRetriesForContingency starts at Int16.MaxValue, so the comparison
						// that follows always leaves it equal to this threshold.
						w.contingency.AfterRetryCount = Convert.ToInt16(n["retry_threshhold"].InnerText);
						w.contingency.Action = n["action"].InnerText;
						// search to see if this is the min
						if (w.contingency.AfterRetryCount < w.MinRetriesForContingency)
							w.MinRetriesForContingency = w.contingency.AfterRetryCount;
						// Add throws on a repeated application name, so a file with duplicates
						// returns false.
						_alApps.Add(w.ApplicationName, w); 
					}
					// Reached only after every child was added. A root with no children also
					// returns true, with an empty dictionary.
					bRet = true;
				}
				else
					throw new Exception("no document element in " + file );
			} 
			catch (Exception ex)
			{
				// Errors are reported, not rethrown. The caller learns of failure only from the
				// false result or the event.
				OnErrorGenerated("Load", ex);
			}
			return bRet;
		}

		/// <summary>
		/// save the watchdog info to the xml config file
		/// </summary>
		/// <param name="wds"></param>
		/// <param name="file"></param>
		public void Save(System.Collections.Generic.Dictionary<string, Watched> wds
			, string file)
		{
			XmlDocument doc = new XmlDocument();

			try
			{
				// The text is built by hand. String values go through SecurityElement.Escape so
				// characters such as & and < become entities; numbers need no escaping.
				StringBuilder sb = new StringBuilder("<?xml version='1.0' encoding='utf-8'?>");
				sb.Append("<watchdogs>");
				// Writes the wds argument, not the dictionary held by this object, so the caller
				// picks which set is saved.
				foreach (Watched w in wds.Values)
				{
					sb.Append("<application>");
					sb.Append("<application_name>");
					sb.Append(System.Security.SecurityElement.Escape(w.ApplicationName));
					sb.Append("</application_name>");
					sb.Append("<application_type>");
					sb.Append(System.Security.SecurityElement.Escape(w.WDog.ApplicationType));
					sb.Append("</application_type>");
					sb.Append("<application_path>");
					sb.Append(System.Security.SecurityElement.Escape(w.WDog.ApplicationPath));
					sb.Append("</application_path>");
					sb.Append("<startup_delay_minutes>");
					sb.Append(w.StartUpDelayMinutes.ToString());
					sb.Append("</startup_delay_minutes>");
					sb.Append("<restart_delay_minutes>");
					sb.Append(w.RestartDelayMinutes.ToString());
					sb.Append("</restart_delay_minutes>");
					sb.Append("<success_minutes>");
					sb.Append(w.SuccessMinutes.ToString());
					sb.Append("</success_minutes>");
					sb.Append("<retry_threshhold>");
					sb.Append(w.contingency.AfterRetryCount.ToString());
					sb.Append("</retry_threshhold>");
					sb.Append("<action>");
					sb.Append(System.Security.SecurityElement.Escape(w.contingency.Action.ToString()));
					sb.Append("</action>");
					sb.Append("<restartdays>");
					sb.Append(w.RestartDays.ToString());
					sb.Append("</restartdays>");
					sb.Append("<restarthour>");
					sb.Append(w.RestartHour.ToString());
					sb.Append("</restarthour>");
					sb.Append("</application>");
				}
				sb.Append("</watchdogs>");
				// Parsing the built text before saving means malformed XML throws here, and the
				// file on disk is left unchanged.
				doc.LoadXml(sb.ToString());  // 9/8/2005 fix to bad XML LoadXML had copy of previous
				// Overwrites the file with the parsed document, using the element names that Load
				// reads.
				doc.Save(file);
			}
			catch (Exception ex)
			{
				OnErrorGenerated("Save", ex);
			}
		}

		/// <summary>
		/// Every caught error in this class passes through here. Listeners get the location with a
		/// Settings: prefix, for example Settings:Load.
		/// </summary>
		private void OnErrorGenerated(string codeLocation, Exception ex)
		{
			LastException = ex;
			LastErrorLocation = codeLocation;

			if (LogErrorGenerated != null)
				LogErrorGenerated("Settings:" + codeLocation, ex);
		}

		/// <summary>
		/// gets the current execution directory
		/// </summary>
		public static string ExeDirectory
		{
			get
			{
				// Returns the folder of the assembly that calls this getter.
				return Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location);
			}
		}

		/// <summary>
		/// return file path to the log file for the week tracking
		/// </summary>
		/// <returns></returns>
		private static string TrackerFilePath()
		{
			return Path.Combine(ExeDirectory, "WD_lastTracked.txt");
		}

		public void TouchTrackingFile(string logEntry)
		{
			StreamWriter sw = null;
			try
			{
				// CreateText truncates an existing file, so the file only ever holds the latest
				// entry.
				sw = File.CreateText(TrackerFilePath());
				sw.WriteLine(logEntry);
			}
			catch (Exception ex)
			{
				OnErrorGenerated("TouchTrackingFile", ex);
			}
			finally
			{
				if (sw != null)
				{
					// Closing in finally releases the file even when WriteLine throws.
					sw.Close();
					sw = null;
				}
			}
		}

		public string GetLastTrack()
		{
			string res = "";
			// allow no tracking yet
			StreamReader sr = null;
			try
			{
				string file = TrackerFilePath();
				// With no file yet, the empty string is returned, meaning nothing has been
				// tracked.
				if (File.Exists(file))
				{
					// get the last creation time
					res = File.GetLastWriteTime(file).ToString();
					// get the log
					sr = File.OpenText(file);
					// The result looks like write time|first line. If opening the file fails after
					// the time was read, the result holds only the time, with no separator.
					res = res + "|" + sr.ReadLine();
				}
			}
			catch (Exception ex)
			{
				OnErrorGenerated("GetLastTrack", ex);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
					sr = null;
				}
			}
			return res;
		}

	}
}
