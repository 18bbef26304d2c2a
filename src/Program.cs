/*
 * Entry point: runs Form1 as the main window inside the Windows Forms message loop.
 */
using System;
using System.Windows.Forms;

namespace ProcessGuardAngel
{
	internal static class Program
	{
		/// <summary>
		/// the main entry point for the application
		/// </summary>
		[STAThread]
		private static void Main()
		{
			Application.Run(new Form1());
		}
	}
}
