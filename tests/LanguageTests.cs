/*
 * Checks that the language menu relabels Form1, its controls and its watch-list rows, and that the
 * chosen language comes back after a restart. The constructor starts from first-start settings
 * with one Service entry whose AfterRetryCount is 5, so a row text carries that count. Dispose
 * puts the thread's UI culture back, since switching the language changes it for the test thread.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ProcessGuardAngel;
using Xunit;

namespace Tests
{
	public class LanguageTests : IDisposable
	{
		public LanguageTests()
		{
			Ui.FirstStart();
			Watched w = Ui.Entry("svcL", "Service", "");
			w.contingency.AfterRetryCount = 5;
			Ui.WatchList("lang.xml", w);
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Joins caption, button, column header, tab and two cells of the first row with "|", so
		/// one assert checks them all.
		/// </summary>
		static string Texts(Form1 form)
		{
			ListViewItem row = Ui.Get<ListView>(form, "lvWatchList").Items[0];
			return form.Text + "|" + Ui.Get<Button>(form, "btnAdd").Text + "|" + Ui.Get<ColumnHeader>(form, "colname").Text + "|" + Ui.Get<TabPage>(form, "tpProcess").Text + "|" + row.SubItems[1].Text + "|" + row.SubItems[5].Text;
		}

		/// <summary>
		/// Opening the drop-down first lets its handler set the checks; the checked names are
		/// concatenated, giving "" when none is checked.
		/// </summary>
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
			// Resetting the culture between the two starts means the second form's English can
			// come only from the saved choice.
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
			using (Form1 form = Ui.Start())
			{
				Assert.Equal("Process Guard Angel - Trial|Add|Name|Process|Service|After 5 failed restarts: No action", Texts(form));
			}
		}
	}
}
