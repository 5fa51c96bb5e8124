using System;
using System.Runtime.InteropServices;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// File-name helper and the kernel32 time zone call.
    /// </summary>
    public static class Win32
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEMTIME
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TimeZoneInformation
        {
            public int bias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string standardName;
            public SYSTEMTIME standardDate;
            public int standardBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string daylightName;
            public SYSTEMTIME daylightDate;
            public int daylightBias;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetTimeZoneInformation(out TimeZoneInformation lpTimeZoneInformation);

        /// <summary>
        /// Turns a string (a calendar id) into a valid Windows file name: each character Windows
        /// forbids in a file name becomes '_' (the same on every platform).
        /// </summary>
        public static string HandleInvalidString(string name)
        {
            char[] chars = name.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                if (chars[i] < 32 || "\\/:*?\"<>|".IndexOf(chars[i]) >= 0)
                    chars[i] = '_';
            return new string(chars);
        }
    }
}
