using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// The UI strings, read on first use from Resources/strings.txt beside the program
    /// (UTF-8, one "key=text" a line). An unknown key gives the key itself.
    /// </summary>
    public static class Languages
    {
        private static readonly Dictionary<string, string> table = Load();

        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "strings.txt");
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                    result[line.Substring(0, index).Trim()] = line.Substring(index + 1);
            }
            return result;
        }

        public static string GetResString(string key)
        {
            string text;
            return table.TryGetValue(key, out text) ? text : key;
        }

        public static string FmtResString(string key)
        {
            return GetResString(key);
        }
    }
}
