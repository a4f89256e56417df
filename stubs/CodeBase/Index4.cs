// Stand-in for CodeBase's Index4 (see Code4.cs): reads the table's tag file and orders each tag.
using System;
using System.Collections.Generic;
using System.IO;
using Stubs.Dbf;

namespace CodeBase
{
    public class Index4
    {
        /// <summary>Reads name.TAG and puts each tag's entries in key order, ties by record number.</summary>
        public Index4(Data4 data, string name)
        {
            // Tags come from a plain text file named NAME.TAG, unlike CodeBase, which opens a
            // binary index file.
            foreach (string line in File.ReadAllLines(DbfFile.LocalPath(name) + ".TAG"))
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2) continue;
                int[] fields = Array.ConvertAll(parts[1].Split('+'), data.Table.FieldIndex);
                bool unique = parts.Length > 2 && parts[2].Equals("UNIQUE", StringComparison.OrdinalIgnoreCase);
                string[] keys = new string[data.Table.Records.Count];
                List<int> entries = new List<int>();
                HashSet<string> seen = new HashSet<string>();
                for (int rec = 0; rec < keys.Length; rec++)
                {
                    keys[rec] = data.Key(rec, fields);
                    if (!unique || seen.Add(keys[rec]))
                        entries.Add(rec);
                }
                entries.Sort((a, b) =>
                {
                    int c = string.CompareOrdinal(keys[a], keys[b]);
                    return c != 0 ? c : a.CompareTo(b);
                });
                data.Tags[parts[0]] = entries;
                data.TagFields[parts[0]] = fields;
            }
        }
    }
}
