/*
 * Registers system-wide hot keys for a window through user32 and raises OnHotkey with the id of a
 * registered key when its WM_HOTKEY message reaches the application.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ProcessGuardAngel
{
	public class Hotkey : IMessageFilter
	{
		[Flags]
		public enum KeyFlags
		{
			MOD_ALT = 0x1,
			MOD_CONTROL = 0x2,
			MOD_SHIFT = 0x4,
			MOD_WIN = 0x8
		}

		private const int WM_HOTKEY = 0x0312;

		[DllImport("user32.dll")]
		private static extern int RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

		public event HotkeyEventHandler OnHotkey;
		private IntPtr _windowHandle;
		private List<int> _keys = new List<int>();

		public Hotkey(IntPtr windowHandle)
		{
			_windowHandle = windowHandle;
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// returns the id that OnHotkey passes on when the key is pressed
		/// </summary>
		public int RegisterHotkey(Keys key, KeyFlags keyflags)
		{
			int id = _keys.Count + 1;
			RegisterHotKey(_windowHandle, id, (int)keyflags, (int)key);
			_keys.Add(id);
			return id;
		}

		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg == WM_HOTKEY && m.HWnd == _windowHandle && _keys.Contains((int)m.WParam))
			{
				if (OnHotkey != null)
					OnHotkey((int)m.WParam);
				return true;
			}
			return false;
		}
	}
}
