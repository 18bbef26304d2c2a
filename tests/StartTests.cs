using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ProcessGuardAngel;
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
			Dictionary<string, Watched> list = new Dictionary<string, Watched>();
			foreach (string name in new string[] { "svcA", "svcB" })
			{
				Watched w = new Watched();
				w.ApplicationName = name;
				w.WDog.ApplicationType = "Service";
				list.Add(name, w);
			}
			new WatchDogSettings().Save(list, Path.Combine(Ui.Dir, "config", "two.xml"));
			ProcessGuardAngel.Properties.Settings.Default.ConfigSetFile = "two.xml";

			using (Form1 form = Ui.Start())
			{
				Assert.Equal("进程守护天使 - 试用版", form.Text);
				TabControl tab = Ui.Get<TabControl>(form, "tab");
				Assert.Equal(new string[] { "记录", "进程", "设置" }, new string[] { tab.TabPages[0].Text, tab.TabPages[1].Text, tab.TabPages[2].Text });
				Assert.Equal(3, tab.TabPages.Count);
				Assert.Equal(new string[] { "开始监护", "共监护 2 个进程" }, Ui.Log(form).ToArray());
				Assert.Equal(2, Ui.Get<ListView>(form, "lvWatchList").Items.Count);
				Assert.Contains("INFO 共监护 2 个进程", File.ReadAllText(Path.Combine(Ui.Dir, "logs", "log.txt")));
			}
		}
	}
}
