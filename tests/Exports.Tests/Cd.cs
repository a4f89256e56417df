// Test helper: figures read straight from the sample CD's text files, to check what the program shows.
using System;
using System.IO;
using System.Linq;

namespace Exports.Tests
{
    public static class Cd
    {
        private static readonly string[] Figures = { "CARDS_MO", "QTY1_MO", "QTY2_MO", "ALL_VAL_MO", "AIR_VAL_MO", "AIR_WGT_MO",
            "VES_VAL_MO", "VES_WGT_MO", "CNT_VAL_MO", "CNT_WGT_MO", "CARDS_YR", "QTY1_YR", "QTY2_YR", "ALL_VAL_YR", "AIR_VAL_YR",
            "AIR_WGT_YR", "VES_VAL_YR", "VES_WGT_YR", "CNT_VAL_YR", "CNT_WGT_YR" };

        public static string[] Lines(string file)
        {
            return File.ReadAllLines(Path.Combine(App.CdRom, file));
        }

        /// <summary>The detail records (DF, commodity, country, district at 0, 1, 11, 15) that match.</summary>
        public static string[] Detail(Func<string, bool> where)
        {
            return Lines("EXP_DETL.TXT").Where(where).ToArray();
        }

        /// <summary>The figure summed over the detail records that match.</summary>
        public static long Sum(string figure, Func<string, bool> where)
        {
            int at = 23 + 15 * Array.IndexOf(Figures, figure);
            return Detail(where).Sum(l => Convert.ToInt64(l.Substring(at, 15)));
        }

        public static string Format(long value)
        {
            return string.Format("{0:###,###,###,###,##0}", value);
        }

        /// <summary>A copy of the sample CD in which each line of a root text file becomes what the test
        /// makes of it, or is left out where that is null.</summary>
        public static string Copy(Func<string, string, string> line)
        {
            string copy = Path.Combine(Path.GetTempPath(), "exports-test-cd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(copy, "REF"));
            foreach (string file in Directory.GetFiles(Path.Combine(App.CdRom, "REF")))
                File.Copy(file, Path.Combine(copy, "REF", Path.GetFileName(file)));
            foreach (string file in Directory.GetFiles(App.CdRom))
            {
                string name = Path.GetFileName(file);
                File.WriteAllText(Path.Combine(copy, name), string.Join("\r\n", Lines(name).Select(l => line(name, l)).Where(l => l != null)));
            }
            return copy + Path.DirectorySeparatorChar;
        }
    }
}
