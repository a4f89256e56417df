// Part of the project's stand-ins (see README): a reader of plain dBASE III tables (.DBF), shared by
// the CodeBase stand-in and the Jet dBASE OLE DB stand-in. Character fields only, no memo files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Stubs.Dbf
{
    internal sealed class DbfFile
    {
        public readonly List<string> FieldNames = new List<string>();
        public readonly List<int> FieldWidths = new List<int>();
        /// <summary>The records in file order, deleted ones included; each value at its full width.</summary>
        public readonly List<string[]> Records = new List<string[]>();

        public DbfFile(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            int count = BitConverter.ToInt32(data, 4);
            int headerLength = BitConverter.ToUInt16(data, 8);
            int recordLength = BitConverter.ToUInt16(data, 10);
            for (int pos = 32; data[pos] != 0x0D; pos += 32)
            {
                FieldNames.Add(Encoding.ASCII.GetString(data, pos, 11).TrimEnd('\0', ' '));
                FieldWidths.Add(data[pos + 16]);
            }
            for (int rec = 0; rec < count; rec++)
            {
                int pos = headerLength + rec * recordLength + 1;
                string[] values = new string[FieldNames.Count];
                for (int f = 0; f < values.Length; f++)
                {
                    values[f] = Encoding.Default.GetString(data, pos, FieldWidths[f]);
                    pos += FieldWidths[f];
                }
                Records.Add(values);
            }
        }

        /// <summary>The field's position, matched without regard to case; -1 when there is none.</summary>
        public int FieldIndex(string name)
        {
            return FieldNames.FindIndex(n => string.Equals(n, name.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A path of the program's, with Windows separators and no extension, made usable here.</summary>
        public static string LocalPath(string name)
        {
            return name.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
