/*
 * Helpers for the tests: Form1 started as Program.Main starts it, its private members by name, and
 * a closer for the modal dialogs that a handler opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ProcessGuardAngel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	static class Ui
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static string Dir { get { return Application.StartupPath; } }

		/// <summary>
		/// Settings as at a first start, without the update check unless asked for.
		/// </summary>
		public static void FirstStart(int updateCheck = -1)
		{
			ProcessGuardAngel.Properties.Settings.Default.Reset();
			ProcessGuardAngel.Properties.Settings.Default.UpdateCheck = updateCheck;
			ProcessGuardAngel.Properties.Settings.Default.Save();
			File.Delete(Path.Combine(Dir, "license.bin"));
		}

		public static Watched Entry(string name, string type, string path)
		{
			Watched w = new Watched();
			w.ApplicationName = w.WDog.ApplicationName = name;
			w.WDog.ApplicationType = type;
			w.WDog.ApplicationPath = path;
			w.contingency.Action = "NoAction";
			return w;
		}

		/// <summary>
		/// Saves the entries as config/file and makes it the watch list of the next start.
		/// </summary>
		public static void WatchList(string file, params Watched[] entries)
		{
			Dictionary<string, Watched> watched = new Dictionary<string, Watched>();
			foreach (Watched w in entries)
				watched.Add(w.ApplicationName, w);
			new WatchDogSettings().Save(watched, Path.Combine(Dir, "config", file));
			ProcessGuardAngel.Properties.Settings.Default.ConfigSetFile = file;
		}

		public static Form1 Start(List<string> dialogs = null)
		{
			Form1 form = new Form1();
			List<string> seen = Dialogs(form.Show);
			if (dialogs != null)
				dialogs.AddRange(seen);
			return form;
		}

		public static T Get<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, All).GetValue(o);
		}

		public static void Set(object o, string name, object value)
		{
			o.GetType().GetField(name, All).SetValue(o, value);
		}

		/// <summary>
		/// Calls a handler such as btnAdd_Click with no sender; returns the texts of the dialogs it opened.
		/// </summary>
		public static List<string> Click(object o, string handler)
		{
			return Dialogs(() => o.GetType().GetMethod(handler, All).Invoke(o, new object[] { null, EventArgs.Empty }));
		}

		/// <summary>
		/// Runs action and cancels each modal dialog it opens: a message box gives its message, any
		/// other dialog its type name.
		/// </summary>
		public static List<string> Dialogs(Action action)
		{
			List<string> seen = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in new List<Form>(CollectionOf(Application.OpenForms)))
				{
					if (f.Modal && f.Visible && f.DialogResult == DialogResult.None)
					{
						FieldInfo text = f.GetType().GetField("msgbox_text", All);
						seen.Add(text != null ? (string)text.GetValue(f) : f.GetType().Name);
						f.DialogResult = DialogResult.Cancel;
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}

		static IEnumerable<Form> CollectionOf(FormCollection forms)
		{
			foreach (Form f in forms)
				yield return f;
		}

		/// <summary>
		/// Pumps the window messages until done, ten seconds at the most.
		/// </summary>
		public static void WaitFor(Func<bool> done)
		{
			for (int i = 0; i < 1000 && !done(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		public static string Text(string name)
		{
			return new System.Resources.ResourceManager("ProcessGuardAngel.Properties.Resources", typeof(Form1).Assembly).GetString(name);
		}

		/// <summary>
		/// The program's log file, read so that the Logger may go on appending to it meanwhile.
		/// </summary>
		public static string LogFile()
		{
			using (StreamReader reader = new StreamReader(new FileStream(Path.Combine(Dir, "logs", "log.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return reader.ReadToEnd();
		}

		public static List<string> Log(Form1 form)
		{
			List<string> lines = new List<string>();
			foreach (ListViewItem item in Get<ListView>(form, "lvLog").Items)
				lines.Add(item.SubItems[1].Text);
			return lines;
		}
	}
}
