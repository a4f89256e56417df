// Stand-in for CodeBase's Data4 (see Code4.cs): a dBASE table open on one record of its selected tag.
using System;
using System.Collections.Generic;
using Stubs.Dbf;

namespace CodeBase
{
    public class Data4
    {
        internal readonly DbfFile Table;
        internal readonly string Name;
        internal readonly Dictionary<string, List<int>> Tags = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<string, int[]> TagFields = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase);
        private List<int> entries;
        private int[] keyFields;
        private int position;

        /// <summary>Opens name.DBF; the name carries no extension and may use backslashes.</summary>
        public Data4(Code4 code, string name)
        {
            Name = DbfFile.LocalPath(name);
            Table = new DbfFile(Name + ".DBF");
        }

        public int select(Tag4 tag)
        {
            entries = Tags[tag.Name];
            keyFields = TagFields[tag.Name];
            position = 0;
            return 0;
        }

        internal string Key(int record, int[] fields)
        {
            string key = "";
            foreach (int f in fields)
                key += Table.Records[record][f];
            return key;
        }

        /// <summary>
        /// Stands on the first entry whose key is not less than the value: 0 when that key starts
        /// with the value, 1 when it is greater, 3 past the last entry.
        /// </summary>
        public int seek(string value)
        {
            int low = 0, high = entries.Count;
            while (low < high)
            {
                int mid = (low + high) / 2;
                if (string.CompareOrdinal(Key(entries[mid], keyFields), value) < 0) low = mid + 1; else high = mid;
            }
            position = low;
            if (position == entries.Count) return 3;
            return Key(entries[position], keyFields).StartsWith(value, StringComparison.Ordinal) ? 0 : 1;
        }

        /// <summary>Moves to the next entry: 0 while it stands on one, 3 past the last.</summary>
        public int skip()
        {
            if (position < entries.Count) position++;
            return position < entries.Count ? 0 : 3;
        }

        /// <summary>The 1-based record number of the current entry; past the last, the record count plus one.</summary>
        public int recNo()
        {
            return position < entries.Count ? entries[position] + 1 : Table.Records.Count + 1;
        }

        internal string FieldValue(int field)
        {
            int rec = recNo() - 1;
            return rec < Table.Records.Count ? Table.Records[rec][field] : new string(' ', Table.FieldWidths[field]);
        }

        public int close()
        {
            return 0;
        }
    }
}
