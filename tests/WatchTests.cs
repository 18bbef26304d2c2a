/*
 * UI tests write a watch list, start Form1 with it, and drive it by reading and setting its named
 * controls and fields and calling its handlers through Ui. Tick forces one process check and
 * returns the form's log. Services are stood in for by one state file each in a temp folder that
 * SERVICES_DIR points to, and programs are real xeyes processes that are killed both before and
 * after each test. The reboot test captures standard output to see the shutdown request the form
 * issues.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using ProcessGuardAngel;
using ProcessGuardAngel.Properties;
using Xunit;

namespace Tests
{
	public class WatchTests : IDisposable
	{
		/// <summary>
		/// Each file here is named after a service and holds its state word, such as STOPPED or
		/// RUNNING.
		/// </summary>
		string services = Path.Combine(Path.GetTempPath(), "pga-services");
		string list = Path.Combine(Ui.Dir, "config", "watch.xml");

		public WatchTests()
		{
			Ui.FirstStart();
			Directory.CreateDirectory(services);
			Environment.SetEnvironmentVariable("SERVICES_DIR", services);
			// Calling Dispose from the constructor kills xeyes left over from earlier runs, so
			// process counts start at zero.
			Dispose();
		}

		public void Dispose()
		{
			foreach (Process p in Process.GetProcessesByName("xeyes"))
			{
				p.Kill();
				// Waiting for exit keeps the next check from still finding the killed process.
				p.WaitForExit();
			}
		}

		Form1 StartWith(params Watched[] entries)
		{
			Ui.WatchList("watch.xml", entries);
			return Ui.Start();
		}

		static Watched Watched(Form1 form, string name)
		{
			return Ui.Get<WatchDogSettings>(form, "_settings").WatchedApplications[name];
		}

		static List<string> Tick(Form1 form)
		{
			// Each Tick sets the counter to 6 before calling the handler, so every call starts
			// from the same count.
			Ui.Set(form, "_timerCount", 6);
			Ui.Click(form, "timerCheckProcesses_Tick");
			return Ui.Log(form);
		}

		static string Status(Form1 form, int row)
		{
			// Column 2 of the watches list is the status text that the tests compare.
			return Ui.Get<ListView>(form, "lvWatches").Items[row].SubItems[2].Text;
		}

		void Service(string name, string state)
		{
			// The state is written with a trailing newline, which ServiceState trims off again.
			File.WriteAllText(Path.Combine(services, name), state + "\n");
		}

		string ServiceState(string name)
		{
			return File.ReadAllText(Path.Combine(services, name)).Trim();
		}

		[Fact]
		public void EditWatchList()
		{
			using (Form1 form = StartWith())
			{
				TextBox name = Ui.Get<TextBox>(form, "textName");
				TextBox path = Ui.Get<TextBox>(form, "textPath");
				ComboBox type = Ui.Get<ComboBox>(form, "comboType");
				ListView rows = Ui.Get<ListView>(form, "lvWatchList");
				Ui.Get<TabControl>(form, "tab").SelectedIndex = 1;
				// Click returns the messages the handler showed, and Add checks the name first,
				// then the path, then the delay.
				Assert.Equal(new string[] { Ui.Text("PleaseInputApplicationOrProcessName") }, Ui.Click(form, "btnAdd_Click"));
				name.Text = "xeyes";
				Assert.Equal(new string[] { Ui.Text("PleaseInputPath") }, Ui.Click(form, "btnAdd_Click"));
				path.Text = "/usr/bin/xeyes";
				TextBox delay = Ui.Get<TextBox>(form, "textSDelay");
				delay.Text = "";
				Assert.Equal(new string[] { Ui.Text("PleaseInputDelay") }, Ui.Click(form, "btnAdd_Click"));
				delay.Text = "0";
				Assert.Empty(Ui.Click(form, "btnAdd_Click"));
				// Adding the same name a second time is refused.
				Assert.Equal(new string[] { Ui.Text("AlreadyExitCanNotAddAgain") }, Ui.Click(form, "btnAdd_Click"));
				// Choosing index 1, the service type, hides the path box and relabels the name
				// field.
				type.SelectedIndex = 1;
				Assert.False(path.Visible);
				Assert.Equal(Ui.Text("ServiceName"), Ui.Get<Label>(form, "label5").Text);
				Ui.Click(form, "button1_MouseEnter");
				Assert.True(Ui.Get<Label>(form, "label7").Visible);
				name.Text = "svc1";
				Assert.Empty(Ui.Click(form, "btnAdd_Click"));
				Assert.Equal(2, rows.Items.Count);
				Assert.Equal(2, Ui.Get<ListView>(form, "lvWatches").Items.Count);

				// Selecting a row copies its name, path and type into the edit fields.
				rows.Items[0].Selected = true;
				Assert.Equal("xeyes /usr/bin/xeyes 0", name.Text + " " + path.Text + " " + type.SelectedIndex);
				name.Text = "xclock";
				path.Text = "/usr/bin/xclock";
				// Ok writes watch.xml, and a fresh settings object reads it back with xeyes
				// replaced by xclock.
				Assert.Empty(Ui.Click(form, "btnOk_Click"));
				WatchDogSettings saved = new WatchDogSettings();
				Assert.True(saved.Load(list));
				Assert.Equal(new string[] { "svc1", "xclock" }, Sorted(saved.WatchedApplications.Keys));
				Assert.Equal("/usr/bin/xclock", saved.WatchedApplications["xclock"].WDog.ApplicationPath);
				Assert.Equal(2, rows.Items.Count);

				// Renaming onto the other entry, or a delay that is no number, changes nothing.
				rows.Items[0].Selected = true;
				name.Text = rows.Items[1].Text;
				Assert.Equal(new string[] { Ui.Text("AlreadyExitCanNotAddAgain") }, Ui.Click(form, "btnOk_Click"));
				name.Text = rows.Items[0].Text;
				delay.Text = "x";
				Assert.Equal(new string[] { Ui.Text("PleaseInputDelay") }, Ui.Click(form, "btnOk_Click"));
				Assert.Equal(new string[] { "svc1", "xclock" }, Sorted(Ui.Get<WatchDogSettings>(form, "_settings").WatchedApplications.Keys));
				saved.Load(list);
				Assert.Equal(2, saved.WatchedApplications.Count);

				name.Text = "";
				// With the name empty, Ok shows its own message key, one that differs from Add's.
				Assert.Equal(new string[] { Ui.Text("PleaseInputApplicationOrServiceName") }, Ui.Click(form, "btnOk_Click"));
				rows.Items[0].Selected = true;
				// Deleting also rewrites the saved list, which then holds one entry.
				Ui.Click(form, "btn_Del_Click");
				saved.Load(list);
				Assert.Single(saved.WatchedApplications);
				Assert.Single(rows.Items);
			}
		}

		static string[] Sorted(IEnumerable<string> names)
		{
			List<string> sorted = new List<string>(names);
			sorted.Sort();
			return sorted.ToArray();
		}

		[Fact]
		public void ProgramIsStartedAndRestartedAfterItStops()
		{
			using (Form1 form = StartWith(Ui.Entry("xeyes", "Application", "/usr/bin/xeyes")))
			{
				// A start is judged at once, when the new process may not be listed yet; then the next
				// check finds it running.
				Tick(form);
				// The second check may report either a fresh start or an already running process.
				List<string> log = TickWhenListed(form);
				Assert.True(log.Contains("xeyes " + Ui.Text("StartedSucess")) || log.Contains("xeyes " + Ui.Text("IsRunning")));
				Assert.Equal(Ui.Text("Running"), Status(form, 0));
				Dispose();
				Assert.Contains("xeyes " + Ui.Text("NotRunning"), Tick(form));
				TickWhenListed(form);
				Assert.Equal(Ui.Text("Running"), Status(form, 0));
				// Exactly one xeyes remains, so the restart did not start a second copy.
				Assert.Single(Process.GetProcessesByName("xeyes"));
			}
		}

		static List<string> TickWhenListed(Form1 form)
		{
			Ui.WaitFor(() => Process.GetProcessesByName("xeyes").Length > 0);
			return Tick(form);
		}

		[Fact]
		public void ServiceIsStartedAndRestartedAfterItStops()
		{
			Service("svc1", "STOPPED");
			using (Form1 form = StartWith(Ui.Entry("svc1", "Service", "")))
			{
				Assert.Equal(Ui.Text("NotRunning"), Status(form, 0));
				Assert.Contains("svc1 " + Ui.Text("StartedSucess"), Tick(form));
				Assert.Equal("RUNNING", ServiceState("svc1"));
				// The service is stopped outside the form, and the next tick restarts it so that
				// its state file reads RUNNING again.
				Process.Start("net.exe", "stop svc1").WaitForExit();
				Assert.Contains("svc1 " + Ui.Text("RestartApplication"), Tick(form));
				Assert.Equal("RUNNING", ServiceState("svc1"));
				Assert.Equal(Ui.Text("Running"), Status(form, 0));
			}
		}

		[Fact]
		public void RunningServiceIsRestartedWhenItsDaysHavePassed()
		{
			Service("svc2", "RUNNING");
			Watched entry = Ui.Entry("svc2", "Service", "");
			entry.RestartDays = 1;
			// Setting the restart hour to the current hour leaves the day count as the only
			// condition still unmet.
			entry.RestartHour = (short)DateTime.Now.Hour;
			using (Form1 form = StartWith(entry))
			{
				Assert.Contains("svc2 " + Ui.Text("IsRunning"), Tick(form));
				Assert.DoesNotContain("svc2 " + Ui.Text("ForceRestartApplication"), Tick(form));
				// Moving the last start two days back passes the one-day interval, so the next
				// tick forces a restart.
				Ui.Set(Watched(form, "svc2").WDog, "_dtLastStarted", DateTime.Now.AddDays(-2));
				Assert.Contains("svc2 " + Ui.Text("ForceRestartApplication"), Tick(form));
			}
		}

		[Fact]
		public void ComputerRestartsAfterFailedRestartsAndOnSchedule()
		{
			StringWriter console = new StringWriter();
			Console.SetOut(console);
			Watched entry = Ui.Entry("ghost", "Service", "");
			entry.contingency.AfterRetryCount = 2;
			entry.contingency.Action = "RestartComputer";
			using (Form1 form = StartWith(entry))
			{
				Watched(form, "ghost").IsStarted = true;
				Tick(form);
				// With AfterRetryCount at 2, the first failed check issues no shutdown.
				Assert.Equal("", console.ToString());
				// The second check logs the reboot message with the count 2 and writes one
				// shutdown line.
				Assert.Contains(string.Format(Ui.Text("RestartComputerInfo"), 2, "ghost"), Tick(form));
				Assert.Equal("Win32Shutdown Flags=2 Reserved=0" + Environment.NewLine, console.ToString());

				Ui.Get<ComboBox>(form, "comboRebootDays").Text = "1";
				Ui.Get<ComboBox>(form, "comboRebootHour").Text = DateTime.Now.Hour.ToString();
				Ui.Click(form, "btnSave_Click");
				// A one-day reboot schedule at the current hour, with the last reboot two days
				// back, makes the next tick reboot.
				Settings.Default.LastRebootTime = DateTime.Now.AddDays(-2);
				Tick(form);
				// A second shutdown line appears, and LastRebootTime is moved up to the present.
				Assert.Equal(2, console.ToString().Split('\n').Length - 1);
				Assert.True((DateTime.Now - Settings.Default.LastRebootTime).TotalMinutes < 1);
			}
		}
	}
}
