/*
 * Tests the update check against a local HttpListener that answers every request with the current
 * versionFile. The constructor resets settings with UpdateCheck 0 so that a start checks, clears
 * OnUpdateAvailable's handlers left by earlier forms, installs a
 * WindowsFormsSynchronizationContext so the check's result is posted to this thread's message
 * loop, and points UpdateUrl at the server. Dispose closes the server, which ends its answering
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ProcessGuardAngel;
using ProcessGuardAngel.Properties;
using Xunit;

namespace Tests
{
	public class UpdateTests : IDisposable
	{
		HttpListener server = new HttpListener();
		string versionFile;

		public UpdateTests()
		{
			Ui.FirstStart(0);
			// A field-like static event is backed by a private static field of the same name;
			// setting it to null drops every handler.
			typeof(UpdateManager).GetField("OnUpdateAvailable", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			// Without this the default context would post the result to the thread pool; with it,
			// the result runs while Ui.WaitFor pumps messages.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			string address = "http://127.0.0.1:" + FreePort() + "/";
			server.Prefixes.Add(address);
			server.Start();
			server.BeginGetContext(Serve, null);
			Settings.Default.UpdateUrl = address + "processguardangel_version.txt";
		}

		public void Dispose()
		{
			server.Close();
		}

		/// <summary>
		/// Port 0 lets the system pick a free port, which is read and released; it serves both the
		/// server and a URL that nothing listens on.
		/// </summary>
		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>
		/// Answers one request with versionFile and waits for the next; after server.Close the
		/// ObjectDisposedException ends the loop.
		/// </summary>
		void Serve(IAsyncResult result)
		{
			try
			{
				HttpListenerContext context = server.EndGetContext(result);
				byte[] body = Encoding.UTF8.GetBytes(versionFile);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
				server.BeginGetContext(Serve, null);
			}
			catch (ObjectDisposedException)
			{
			}
		}

		[Fact]
		public void StartAsksForANewerVersionAndClosesWhenThisOneIsTooOld()
		{
			// Newest 99.0 and minimum 1.0: a newer version exists but this one stays usable, so
			// only the question dialog shows and the form stays open.
			versionFile = "99.0\n1.0\nhttp://127.0.0.1/new.zip\n";
			List<string> dialogs = new List<string>();
			using (Form1 form = Ui.Start(dialogs))
			{
				// The dialog opens from the posted result while WaitFor pumps messages, so it is
				// caught inside Ui.Dialogs; a set LastAutoUpdateCheck marks the check as done.
				dialogs.AddRange(Ui.Dialogs(() => Ui.WaitFor(() => Settings.Default.LastAutoUpdateCheck != DateTime.MinValue)));
				Assert.Equal(new string[] { Ui.Text("DialogQuestionNewAppVersionAvailable") }, dialogs);
				Assert.True((DateTime.Now - Settings.Default.LastAutoUpdateCheck).TotalMinutes < 1);
				Assert.False(form.IsDisposed);
			}
			// A minimum of 98.0 is above the running version, so the must-update message comes
			// last and the form is disposed.
			versionFile = "99.0\n98.0\nhttp://127.0.0.1/new.zip\n";
			Settings.Default.UpdateCheck = 0;
			Form1 old = Ui.Start(dialogs);
			dialogs.AddRange(Ui.Dialogs(() => Ui.WaitFor(() => old.IsDisposed)));
			Assert.Equal(Ui.Text("DialogYouMustUpdateToNewVersion"), dialogs[dialogs.Count - 1]);
			Assert.True(old.IsDisposed);
		}

		[Fact]
		public void CheckComparesVersionsAndLogsAFailedDownload()
		{
			List<UpdateAvailableEventArgs> seen = new List<UpdateAvailableEventArgs>();
			UpdateManager.OnUpdateAvailable += (sender, e) => seen.Add(e);
			string running = typeof(Form1).Assembly.GetName().Version.ToString();
			versionFile = "99.0\n98.0\nhttp://127.0.0.1/new.zip\n";
			UpdateManager.BeginCheckForUpdates(null, "");
			Ui.WaitFor(() => seen.Count == 1);
			Assert.True(seen[0].NewVersionAvailable);
			Assert.False(seen[0].CurrentVersionCanUse);
			Assert.Equal("http://127.0.0.1/new.zip", seen[0].DownloadUrl);

			// Serving the running version as newest and oldest: not newer (equal), and current >=
			// minimum, so usable.
			versionFile = running + "\n" + running + "\nhttp://127.0.0.1/new.zip\n";
			UpdateManager.BeginCheckForUpdates(null, "");
			Ui.WaitFor(() => seen.Count == 2);
			Assert.False(seen[1].NewVersionAvailable);
			Assert.True(seen[1].CurrentVersionCanUse);

			// Splitting on the marker gives occurrences plus one; comparing with the count before
			// ignores older log lines.
			Func<int> failures = () => Ui.LogFile().Split(new string[] { "ERROR UpdateManager" }, StringSplitOptions.None).Length;
			int before = failures();
			// Nothing listens on a freshly freed port, so the download fails, the error is logged
			// and the operation completes without posting an event.
			Settings.Default.UpdateUrl = "http://127.0.0.1:" + FreePort() + "/";
			UpdateManager.BeginCheckForUpdates(null, "");
			Ui.WaitFor(() => failures() > before);
			// A pause and one pump give any posted result a chance to run, so the unchanged two
			// events show none was raised.
			Thread.Sleep(200);
			Application.DoEvents();
			Assert.Equal(before + 1, failures());
			Assert.Equal(2, seen.Count);
		}
	}
}
