/*
 * P/Invoke declarations for kernel32, user32, ole32 and gdi32. They come with the window-message,
 * hit-test and virtual-key constants those calls use, whose values match the Windows headers.
 */
using System;
using System.Runtime.InteropServices;

namespace FendaLin.Basic
{
    /// <summary>
    /// Win32 declarations used by the loader, the bridge and the control.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Message numbers passed to SendMessage and PostMessage or seen in a window procedure; the
        /// mouse-button messages run in order from 0x0201 to 0x0208.
        /// </summary>
        public const int WM_SETFOCUS = 0x0007;
        public const int WM_NCHITTEST = 0x0084;
        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_CHAR = 0x0102;
        public const int WM_MOUSEMOVE = 0x0200;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_RBUTTONUP = 0x0205;
        public const int WM_RBUTTONDBLCLK = 0x0206;
        public const int WM_MBUTTONDOWN = 0x0207;
        public const int WM_MBUTTONUP = 0x0208;
        /// <summary>
        /// Returned for WM_NCHITTEST, it lets mouse input pass to the window beneath in the same
        /// thread.
        /// </summary>
        public const int HTTRANSPARENT = -1;
        /// <summary>
        /// Virtual-key codes, as carried in WM_KEYDOWN and WM_KEYUP wParam.
        /// </summary>
        public const int VK_TAB = 0x09;
        public const int VK_END = 0x23;
        public const int VK_HOME = 0x24;
        public const int VK_LEFT = 0x25;
        public const int VK_UP = 0x26;
        public const int VK_RIGHT = 0x27;
        public const int VK_DOWN = 0x28;
        public const int VK_DELETE = 0x2E;

        /// <summary>
        /// Sequential layout with four ints in Win32 RECT order, so it can be passed by ref to
        /// GetWindowRect.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("kernel32.dll")]
        public static extern int GetVersion();

        /// <summary>
        /// Returns the previous error mode, which callers can restore afterwards.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint SetErrorMode(uint uMode);

        /// <summary>
        /// Bound to the Unicode entry point; SetLastError lets Marshal.GetLastWin32Error report why
        /// a load returned zero.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Export names are ANSI, and ExactSpelling stops the runtime from looking for an A or W
        /// suffix.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// bAutoFree is a Win32 BOOL sent as an int.
        /// </summary>
        [DllImport("ole32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CoLoadLibrary(string lpszLibName, int bAutoFree);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessageA(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The same SendMessageW export, declared so that lParam can pass a managed object as a
        /// VARIANT by reference.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessageV(IntPtr hWnd, int msg, IntPtr wParam, [MarshalAs(UnmanagedType.Struct)] ref object lParam);

        /// <summary>
        /// Queues the message and returns without waiting for it to be handled.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns the window that had focus before, or zero.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetLastActivePopup(IntPtr hWnd);

        /// <summary>
        /// Fills the rectangle in screen coordinates.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// The 32-bit W forms, so values travel as int.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongW")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// These four return a Win32 BOOL as int, where nonzero means true.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int IsWindowEnabled(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int IsZoomed(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// bEnable is a BOOL as int; the return tells whether the window was disabled before.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr hWnd, int bEnable);

        /// <summary>
        /// Frees a GDI object handle.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
