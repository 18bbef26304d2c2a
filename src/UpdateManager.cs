/*
 * Checks in the background whether a newer version of this program is out. The text at the
 * UpdateUrl setting holds the newest version on its first line, the oldest version still usable on
 * its second and the download address on its third. OnUpdateAvailable is raised on the thread that
 * began the check; a failed download or a malformed file is only logged.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Threading;

namespace ProcessGuardAngel
{
	public class UpdateAvailableEventArgs : EventArgs
	{
		public readonly bool NewVersionAvailable;
		public readonly bool CurrentVersionCanUse;
		public readonly string DownloadUrl;

		public UpdateAvailableEventArgs(bool newVersionAvailable, bool currentVersionCanUse, string downloadUrl)
		{
			NewVersionAvailable = newVersionAvailable;
			CurrentVersionCanUse = currentVersionCanUse;
			DownloadUrl = downloadUrl;
		}
	}

	public static class UpdateManager
	{
		public static event EventHandler<UpdateAvailableEventArgs> OnUpdateAvailable;

		/// <summary>
		/// a waitDialog, when given, is shown with waitMessage until the check ends
		/// </summary>
		public static void BeginCheckForUpdates(IWaitDialog waitDialog, string waitMessage)
		{
			AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
			AutoResetEvent finished = new AutoResetEvent(false);
			string url = Properties.Settings.Default.UpdateUrl;
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					string[] lines = new WebClient().DownloadString(url).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					Version current = Assembly.GetExecutingAssembly().GetName().Version;
					UpdateAvailableEventArgs e = new UpdateAvailableEventArgs(new Version(lines[0].Trim()) > current, current >= new Version(lines[1].Trim()), lines[2].Trim());
					operation.PostOperationCompleted(delegate
					{
						if (OnUpdateAvailable != null)
							OnUpdateAvailable(null, e);
					}, null);
				}
				catch (Exception ex)
				{
					Logger.LogError("UpdateManager", ex);
					operation.OperationCompleted();
				}
				finally
				{
					finished.Set();
				}
			});
			if (waitDialog != null)
			{
				waitDialog.Initialize(finished, TimeSpan.FromMinutes(1), null);
				waitDialog.StartWaiting(null, waitMessage, true);
			}
		}
	}
}
