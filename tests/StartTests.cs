/*
 * Exercises Form1 starting from first-start settings: caption, tabs and log after loading a watch
 * list, the trial's license.bin with the lost-file and expired cases, refused registration
 * numbers, the Settings tab saved and shown again, and the help tab, tray, hot key and about box.
 * Each test begins with Ui.FirstStart, which resets and saves the settings and deletes
 * license.bin, so no test relies on another's state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using ProcessGuardAngel;
using ProcessGuardAngel.Properties;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		public StartTests()
		{
			Ui.FirstStart();
		}

		[Fact]
		public void StartShowsTabsCaptionAndLoadedList()
		{
			Ui.WatchList("two.xml", Ui.Entry("svcA", "Service", ""), Ui.Entry("svcB", "Service", ""));

			using (Form1 form = Ui.Start())
			{
				Assert.Equal("进程守护天使 - 试用版", form.Text);
				TabControl tab = Ui.Get<TabControl>(form, "tab");
				Assert.Equal(new string[] { "记录", "进程", "设置" }, new string[] { tab.TabPages[0].Text, tab.TabPages[1].Text, tab.TabPages[2].Text });
				Assert.Equal(3, tab.TabPages.Count);
				// Two log lines in order: monitoring started, then the count of the two loaded
				// entries.
				Assert.Equal(new string[] { "开始监护", "共监护 2 个进程" }, Ui.Log(form).ToArray());
				Assert.Equal(2, Ui.Get<ListView>(form, "lvWatchList").Items.Count);
				Assert.Contains("INFO 共监护 2 个进程", Ui.LogFile());
				Ui.Click(form, "timer1_Tick");
				// Only the first ten characters of the time are compared, so seconds passing
				// between the tick and the assert don't matter.
				Assert.StartsWith("现在:" + DateTime.Now.ToString().Substring(0, 10), Ui.Get<ToolStripStatusLabel>(form, "tslNow").Text);
				Assert.StartsWith("运行中:00:00:", Ui.Get<ToolStripStatusLabel>(form, "tslTotalTime").Text);
			}
		}
	
		[Fact]
		public void TrialWritesLicenseThenClosesOnLostFileAndExpiredTrial()
		{
			string license = Path.Combine(Ui.Dir, "license.bin");
			using (Form1 form = Ui.Start())
			{
				// The first trial start writes license.bin and stamps LicenseStart with the
				// current time.
				Assert.True(File.Exists(license));
				Assert.True((DateTime.Now - Settings.Default.LicenseStart).TotalMinutes < 1);
			}
			// The bytes are kept so the same file can be put back after the lost-file case.
			byte[] written = File.ReadAllBytes(license);
			File.Delete(license);
			List<string> dialogs = new List<string>();
			// With license.bin gone, the start shows only the LoseFileWrong message and the form
			// ends disposed.
			Form1 lost = Ui.Start(dialogs);
			Assert.Equal(new string[] { Ui.Text("LoseFileWrong") }, dialogs);
			Assert.True(lost.IsDisposed);

			File.WriteAllBytes(license, written);
			// The file is back but the trial began 31 days ago: the expiry message, then the
			// LicenseForm (recorded by type name, not being a message box), and the form is
			// disposed.
			Settings.Default.LicenseStart = DateTime.Now.AddDays(-31);
			dialogs.Clear();
			Form1 expired = Ui.Start(dialogs);
			Assert.Equal(new string[] { Ui.Text("ExpireDateWrong"), "LicenseForm" }, dialogs);
			Assert.True(expired.IsDisposed);
		}

		[Fact]
		public void LicenseFormRefusesEmptyAndWrongNumbers()
		{
			using (LicenseForm form = new LicenseForm())
			{
				form.Show();
				Assert.Equal(LicenseForm.GetMachineCode(""), Ui.Get<TextBox>(form, "textMachineCode").Text);
				// The second number starts with the machine code itself, not with the hash of code
				// plus licence type, so CheckRegHead refuses it like the empty one.
				foreach (string number in new string[] { "", LicenseForm.GetMachineCode("") + "-1" })
				{
					Ui.Get<TextBox>(form, "textRegNumber").Text = number;
					Assert.Equal(new string[] { Ui.Text("RegNumberWrong") }, Ui.Click(form, "btnOk_Click"));
					Assert.Equal(DialogResult.None, form.DialogResult);
				}
				Assert.False(File.Exists(Path.Combine(Ui.Dir, "license.bin")));
			}
		}

		[Fact]
		public void SettingsTabSavesAndShowsAgain()
		{
			using (Form1 form = Ui.Start())
			{
				Ui.Get<RadioButton>(form, "rbStartHide").Checked = true;
				Ui.Get<ComboBox>(form, "comboLogLength").Text = "1000";
				Ui.Get<ComboBox>(form, "comboRebootDays").Text = "3";
				Ui.Get<ComboBox>(form, "comboRebootHour").Text = "5";
				Ui.Get<CheckBox>(form, "checkStartWithWindows").Checked = true;
				Assert.Empty(Ui.Click(form, "btnSave_Click"));
				ComboBox configSet = Ui.Get<ComboBox>(form, "comboConfigSetFile");
				configSet.Text = "other.xml";
				// A changed config-set file brings the RestartInfo message, and the box is set
				// back to wampserver.xml.
				Assert.Equal(new string[] { Ui.Text("RestartInfo") }, Ui.Click(form, "btnSave_Click"));
				Assert.Equal("wampserver.xml", configSet.Text);
			}
			// Reload reads the stored values, so the assert shows btnSave_Click saved them and did
			// not just keep them in memory.
			Settings.Default.Reload();
			// StartStyle 2 is what the checked rbStartHide saves.
			Assert.Equal(new int[] { 2, 1000, 3, 5 }, new int[] { Settings.Default.StartStyle, Settings.Default.LogLength, Settings.Default.RebootDays, Settings.Default.RebootHour });
			RegistryKey run = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
			// Starting with Windows is stored as a Run value under HKLM holding the program's
			// path.
			Assert.Equal(Application.StartupPath + "\\ProcessGuardAngel.exe", run.GetValue("ProcessGuardAngel"));
			using (Form1 form = Ui.Start())
			{
				// Waits until timerHideStartup has stopped before checking that neither the window
				// nor the tray icon shows.
				Ui.WaitFor(() => !Ui.Get<Timer>(form, "timerHideStartup").Enabled);
				Assert.False(form.Visible || Ui.Get<NotifyIcon>(form, "notifyIcon1").Visible);
				Assert.True(Ui.Get<RadioButton>(form, "rbStartHide").Checked);
				Assert.True(Ui.Get<CheckBox>(form, "checkStartWithWindows").Checked);
				Assert.Equal("1000 3 5", Ui.Get<ComboBox>(form, "comboLogLength").Text + " " + Ui.Get<ComboBox>(form, "comboRebootDays").Text + " " + Ui.Get<ComboBox>(form, "comboRebootHour").Text);
			}
		}

		[Fact]
		public void HelpTrayHotkeyAndAbout()
		{
			using (Form1 form = Ui.Start())
			{
				TabControl tab = Ui.Get<TabControl>(form, "tab");
				TabPage help = Ui.Get<TabPage>(form, "tabHelp");
				// The help tab is added and shown by the button and removed again once another tab
				// is selected.
				Ui.Click(form, "tbHelp_Click");
				Assert.True(tab.TabPages.Contains(help) && help.Visible);
				Assert.Contains("Ctrl+F1", Ui.Get<RichTextBox>(form, "richTextBox1").Text);
				tab.SelectedIndex = 1;
				Assert.False(tab.TabPages.Contains(help));

				NotifyIcon icon = Ui.Get<NotifyIcon>(form, "notifyIcon1");
				// tbNotify hides the window behind the tray icon; tbHide hides both.
				Ui.Click(form, "tbNotify_Click");
				Assert.False(form.Visible);
				Assert.True(icon.Visible);
				form.Show();
				Ui.Click(form, "tbHide_Click");
				Assert.False(form.Visible || icon.Visible);
				IMessageFilter hotkey = Ui.Get<Hotkey>(form, "hotkey");
				// A WM_HOTKEY message with the id from key1 is fed straight to the filter; each
				// call returns true (consumed), the first shows window and icon, the second hides
				// both.
				Message ctrlF1 = Message.Create(form.Handle, 0x0312, (IntPtr)Ui.Get<int>(form, "key1"), IntPtr.Zero);
				Assert.True(hotkey.PreFilterMessage(ref ctrlF1));
				Assert.True(form.Visible && icon.Visible);
				Assert.True(hotkey.PreFilterMessage(ref ctrlF1));
				Assert.False(form.Visible || icon.Visible);

				Ui.Click(form, "tbAbout_Click");
				// The about box is the last form opened; its three labels are joined to check
				// title, version and licence text.
				AboutForm about = (AboutForm)Application.OpenForms[Application.OpenForms.Count - 1];
				Assert.Equal("进程守护天使 版本 1.0.0 试用版", Ui.Get<Label>(about, "labelTitle").Text + " " + Ui.Get<Label>(about, "labelVersion").Text + " " + Ui.Get<Label>(about, "labelLicense").Text);
				about.Close();
			}
		}
	}
}
