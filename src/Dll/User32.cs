/*
 * Declares the user32 window functions and constants this program calls through P/Invoke, plus a
 * helper that finds the window hosting the desktop icons. GetDesktopHandle first records every
 * top-level window through EnumWindows. It then checks each one for a SHELLDLL_DefView child that
 * holds a SysListView32 titled FolderView, and returns that SHELLDLL_DefView handle, or
 * IntPtr.Zero when no window matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;


namespace DesktopiCalendar.Dll
{
    public class User32
    {
        /// <summary>
        /// Passed as hWndInsertAfter to SetWindowPos, this handle value puts the window at the
        /// bottom of the Z order instead of after a real window.
        /// </summary>
        public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

        /// <summary>
        /// Index values for GetWindowLong and SetWindowLong: -8 addresses the owner window and -20
        /// the extended style bits.
        /// </summary>
        public const Int32 GWL_HWNDPARENT = -8;
        public const Int32 GWL_EXSTYLE = -20;

        public const UInt32 WM_SETICON = 0x0080;
        public const Int32 WS_EX_DLGMODALFRAME = 0x00000001;


        /// <summary>
        /// These flags are ORed into uFlags; for example SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE
        /// is 0x0013, which changes only the Z order. SWP_NOZORDER is Int32, so combining it with
        /// the UInt32 flags needs a cast.
        /// </summary>
        public const UInt32 SWP_NOSIZE = 0x0001;
        public const UInt32 SWP_NOMOVE = 0x0002;
        public const Int32 SWP_NOZORDER = 0x0004;
        public const UInt32 SWP_NOACTIVATE = 0x0010;
        public const UInt32 SWP_FRAMECHANGED = 0x0020;

        public const UInt32 SE_SHUTDOWN_PRIVILEGE = 19;

        [DllImport("user32.dll", SetLastError = true)]

        public static extern Int32 SetWindowLong(IntPtr hWnd, Int32 nIndex, IntPtr dwNewLong);

        #region Window Function

        /// <summary>
        /// Called once per top-level window; returning false would stop the enumeration early.
        /// </summary>
        delegate bool WNDENUMPROC(IntPtr hWnd, int lParam);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, int lParam);

        /// <summary>
        /// Copies at most nMaxCount - 1 characters plus a terminator and returns the copied length,
        /// so long titles are truncated rather than overflowing the buffer.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowTextW(IntPtr hWnd,
         [MarshalAs(UnmanagedType.LPWStr), Out]StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetClassNameW(IntPtr hWnd,
         [MarshalAs(UnmanagedType.LPWStr), Out]StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpWindowClass, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        public static extern Int32 GetWindowLong(IntPtr hwnd, Int32 index);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
        Int32 X, Int32 Y, Int32 cx, Int32 cy, UInt32 uFlags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, IntPtr lParam);

        #endregion
        public static IntPtr GetDesktopHandle()
        {
            IntPtr hwndDesktop = IntPtr.Zero;
            List<WindowInfo> wndList = new List<WindowInfo>();

            EnumWindows(delegate (IntPtr hWnd, int lParam)
            {
                WindowInfo wnd = new WindowInfo();
                // One 256-character buffer serves both the title and the class name; each ToString
                // runs before the next call overwrites the buffer.
                StringBuilder sb = new StringBuilder(256);

                //get hwnd
                wnd.hWnd = hWnd;

                //get window name
                GetWindowTextW(hWnd, sb, sb.Capacity);
                wnd.szWindowName = sb.ToString();

                //get window class
                GetClassNameW(hWnd, sb, sb.Capacity);
                wnd.szClassName = sb.ToString();

                //add it into list
                wndList.Add(wnd);

                return true;
            }, 0);

            foreach (WindowInfo wnd in wndList)
            {

                // The inner call finds the shell view child of this top-level window, and the
                // outer call confirms that it contains the icon list view named FolderView.
                hwndDesktop = FindWindowEx(
                    FindWindowEx(wnd.hWnd, IntPtr.Zero, "SHELLDLL_DefView", ""),
                                IntPtr.Zero, "SysListView32", "FolderView");
                if (hwndDesktop != IntPtr.Zero)
                {
                    // The lookup is repeated so that the method returns the SHELLDLL_DefView
                    // parent, not the list view found above.
                    hwndDesktop = FindWindowEx(wnd.hWnd, IntPtr.Zero, "SHELLDLL_DefView", "");
                    break;
                }
            }

            return hwndDesktop;
        }

        private struct WindowInfo
        {
            public IntPtr hWnd;
            public string szWindowName;
            public string szClassName;
        }
    }
}
