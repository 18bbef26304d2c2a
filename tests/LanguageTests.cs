using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ProcessGuardAngel;
using ProcessGuardAngel.Properties;
using Xunit;

namespace Tests
{
	public class LanguageTests : IDisposable
	{
		public LanguageTests()
		{
			Ui.FirstStart();
			Watched w = new Watched();
			w.ApplicationName = "svcL";
			w.WDog.ApplicationType = "Service";
			w.contingency.Action = "NoAction";
			w.contingency.AfterRetryCount = 5;
			Dictionary<string, Watched> list = new Dictionary<string, Watched>();
			list.Add(w.ApplicationName, w);
			new WatchDogSettings().Save(list, Path.Combine(Ui.Dir, "config", "lang.xml"));
			Settings.Default.ConfigSetFile = "lang.xml";
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
		}

		static string Texts(Form1 form)
		{
			ListViewItem row = Ui.Get<ListView>(form, "lvWatchList").Items[0];
			return form.Text + "|" + Ui.Get<Button>(form, "btnAdd").Text + "|" + Ui.Get<ColumnHeader>(form, "colname").Text + "|" + Ui.Get<TabPage>(form, "tpProcess").Text + "|" + row.SubItems[1].Text + "|" + row.SubItems[5].Text;
		}

		static string Checked(Form1 form)
		{
			Ui.Click(form, "toolStripDropDownButton1_DropDownOpening");
			string names = "";
			foreach (string name in new string[] { "menuLangCN", "menuLanB5", "menuLangEn" })
				if (Ui.Get<ToolStripMenuItem>(form, name).Checked)
					names += name;
			return names;
		}

		[Fact]
		public void MenuTurnsTheWindowAndItsListsIntoTheLanguage()
		{
			using (Form1 form = Ui.Start())
			{
				Assert.Equal("menuLangCN", Checked(form));
				Ui.Click(form, "menuLangEn_Click");
				Assert.Equal("Process Guard Angel - Trial|Add|Name|Process|Service|After 5 failed restarts: No action", Texts(form));
				Assert.Equal("menuLangEn", Checked(form));
				Ui.Click(form, "menuLanB5_Click");
				Assert.Equal("進程守護天使 - 試用版|新增|名稱|進程|服務|重新啟動失敗 5 次後: 不處理", Texts(form));
				Assert.Equal("menuLanB5", Checked(form));
			}
		}

		[Fact]
		public void LanguageIsBackAfterARestart()
		{
			using (Form1 form = Ui.Start())
			{
				Ui.Click(form, "menuLangEn_Click");
				form.Close();
			}
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
			using (Form1 form = Ui.Start())
			{
				Assert.Equal("Process Guard Angel - Trial|Add|Name|Process|Service|After 5 failed restarts: No action", Texts(form));
			}
		}
	}
}
