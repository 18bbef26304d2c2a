/*
 * Contract for a wait dialog. Initialize takes an AutoResetEvent, a timeout and an icon;
 * StartWaiting shows a message with optional cancel and returns a DialogResult.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ProcessGuardAngel
{
	public interface IWaitDialog
	{
		void Initialize(AutoResetEvent waitHandle, TimeSpan timeout, Icon dialogIcon);
		DialogResult StartWaiting(IWin32Window owner, string waitMessage, bool allowCancel);
	}
}
