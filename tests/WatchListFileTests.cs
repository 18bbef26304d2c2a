/*
 * Tests check that WatchDogSettings reads a watch list written as XML into the config folder,
 * fills in values the XML leaves out, keeps an edited value through a save and reload, and refuses
 * a list with repeated or incomplete entries. Further tests cover how the contingency retry
 * threshold moves and how the tracking file reports its write time with the last entry written.
 */
using System;
using System.IO;
using ProcessGuardAngel;
using Xunit;

namespace Tests
{
	public class WatchListFileTests
	{
		string file = Path.Combine(Ui.Dir, "config", "rules.xml");

		/// <summary>
		/// The given application elements are wrapped in one watchdogs root and written over the
		/// file, so each call replaces the whole list before Load's result is returned.
		/// </summary>
		bool Load(WatchDogSettings settings, string applications)
		{
			File.WriteAllText(file, "<watchdogs>" + applications + "</watchdogs>");
			return settings.Load(file);
		}

		[Fact]
		public void LoadFillsDefaultsAndRefusesDuplicatesAndMissingElements()
		{
			WatchDogSettings settings = new WatchDogSettings();
			string svc = "<application><application_name>a &amp; b</application_name><application_type>Service</application_type><application_path>{SystemDirectory}/x</application_path><retry_threshhold>3</retry_threshhold><action>NoAction</action></application>";
			Assert.True(Load(settings, svc));
			// The escaped ampersand in the XML comes back as a plain "&" in the dictionary key.
			Watched w = settings.WatchedApplications["a & b"];
			Assert.Equal(Environment.SystemDirectory + "/x", w.WDog.ApplicationPath);
			// Unset elements give 5 success minutes, -1 restart days and 0 startup delay, while
			// the retry threshold of 3 from the XML shows up as the minimum retries.
			Assert.Equal(new int[] { 5, -1, 0, 3 }, new int[] { w.SuccessMinutes, w.RestartDays, w.StartUpDelayMinutes, w.MinRetriesForContingency });

			w.SuccessMinutes = 7;
			settings.Save(settings.WatchedApplications, file);
			Assert.True(settings.Load(file));
			w = settings.WatchedApplications["a & b"];
			Assert.Equal("Service 7", w.WDog.ApplicationType + " " + w.SuccessMinutes);

			// The same entry twice fails to load, and afterwards the dictionary holds only one
			// entry.
			Assert.False(Load(settings, svc + svc));
			Assert.Single(settings.WatchedApplications);
			// An entry without application_type fails, and the recorded error names both the
			// method and the missing element.
			Assert.False(Load(settings, "<application><application_name>c</application_name></application>"));
			Assert.Equal("Load", settings.LastErrorLocation);
			Assert.Contains("application_type", settings.LastException.Message);
		}

		[Fact]
		public void ContingencyThresholdMovesPastTheCountAndBack()
		{
			Watched w = new Watched();
			w.contingency.AfterRetryCount = 3;
			w.ResetMinRetries();
			Assert.Equal(3, w.MinRetriesForContingency);
			// After NextMinRetries the threshold sits at short.MaxValue, and ResetMinRetries
			// brings back AfterRetryCount.
			w.NextMinRetries();
			Assert.Equal(short.MaxValue, w.MinRetriesForContingency);
			w.ResetMinRetries();
			Assert.Equal(3, w.MinRetriesForContingency);
		}

		[Fact]
		public void TrackingFileGivesItsTimeAndLastEntry()
		{
			WatchDogSettings settings = new WatchDogSettings();
			string tracker = Path.Combine(WatchDogSettings.ExeDirectory, "WD_lastTracked.txt");
			// With the file gone, GetLastTrack returns an empty string.
			File.Delete(tracker);
			Assert.Equal("", settings.GetLastTrack());
			settings.TouchTrackingFile("first");
			settings.TouchTrackingFile("second");
			// The result is the file's write time, a bar, and only the latest text written.
			Assert.Equal(File.GetLastWriteTime(tracker) + "|second", settings.GetLastTrack());
		}
	}
}
