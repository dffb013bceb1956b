using System;
using System.Runtime.InteropServices;

namespace AntEater.Integration
{
	/// <summary>
	/// Windows functions that AntEater calls.
	/// </summary>
	internal static class Win32Methods
	{
		/// <summary>
		/// Makes a window the child of another.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true)]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
	}
}
