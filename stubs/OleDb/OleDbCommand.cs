// Part of the Jet dBASE OLE DB stand-in (see OleDbConnection.cs): the command and its small SQL.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Stubs.Dbf;

namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            if (Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            return new OleDbDataReader(Run(), (behavior & CommandBehavior.CloseConnection) != 0 ? Connection : null);
        }

        private DbfFile OpenTable(string name)
        {
            foreach (string file in Directory.GetFiles(Connection.DataSource))
                if (Path.GetExtension(file).Equals(".dbf", StringComparison.OrdinalIgnoreCase)
                    && Path.GetFileNameWithoutExtension(file).Equals(name, StringComparison.OrdinalIgnoreCase))
                    return new DbfFile(file);
            throw new OleDbException("The Microsoft Jet database engine could not find the object '" + name + "'.");
        }

        /// <summary>Runs the select and returns its rows, every column a string.</summary>
        internal DataTable Run()
        {
            // Only select, from and an optional where of column equalities joined by and are
            // understood in this stub. Jet takes fuller SQL, but here any other statement throws a
            // syntax error.
            Match m = Regex.Match(CommandText, @"^\s*select\s+(.+?)\s+from\s+(.+?)(?:\s+where\s+(.+?))?\s*$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) throw new OleDbException("Syntax error in query: " + CommandText);

            // Each aliased table, and each of its rows as the join grows: rows[i][t] is table t's record.
            List<string> aliases = new List<string>();
            List<DbfFile> tables = new List<DbfFile>();
            foreach (string item in m.Groups[2].Value.Split(','))
            {
                string[] words = item.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                tables.Add(OpenTable(words[0]));
                aliases.Add(words[words.Length - 1]);
            }
            Func<string, int[]> column = text =>
            {
                string[] parts = text.Trim().Split('.');
                int t = parts.Length == 1 ? 0 : aliases.FindIndex(a => a.Equals(parts[0], StringComparison.OrdinalIgnoreCase));
                int f = t < 0 ? -1 : tables[t].FieldIndex(parts[parts.Length - 1]);
                if (f < 0) throw new OleDbException("No value given for one or more required parameters: " + text.Trim());
                return new[] { t, f };
            };
            List<int[][]> conditions = new List<int[][]>();
            if (m.Groups[3].Success)
                foreach (string cond in Regex.Split(m.Groups[3].Value, @"\s+and\s+", RegexOptions.IgnoreCase))
                {
                    string[] sides = cond.Split('=');
                    conditions.Add(new[] { column(sides[0]), column(sides[1]) });
                }

            List<string[][]> rows = tables[0].Records.Select(r => new[] { r }).ToList();
            for (int t = 1; t < tables.Count; t++)
            {
                List<string[][]> joined = new List<string[][]>();
                // The conditions that tie this table to the ones before it.
                List<int[][]> ties = conditions.Where(c => Math.Max(c[0][0], c[1][0]) == t).ToList();
                foreach (string[][] row in rows)
                    foreach (string[] record in tables[t].Records)
                        if (ties.All(c => Value(row, record, t, c[0]) == Value(row, record, t, c[1])))
                            joined.Add(row.Concat(new[] { record }).ToArray());
                rows = joined;
            }

            List<int[]> columns = new List<int[]>();
            DataTable result = new DataTable();
            string list = m.Groups[1].Value.Trim();
            // In this stub * lists only the first table's fields. In SQL as Jet runs it, * in a
            // join returns the columns of every table.
            if (list == "*")
                for (int f = 0; f < tables[0].FieldNames.Count; f++)
                {
                    columns.Add(new[] { 0, f });
                    result.Columns.Add(tables[0].FieldNames[f], typeof(string));
                }
            else
                foreach (string item in list.Split(','))
                {
                    columns.Add(column(item));
                    result.Columns.Add(item.Trim().Split('.').Last(), typeof(string));
                }
            // Every value comes back as a string in this stub, whereas the Jet provider gives
            // numeric and date fields typed values.
            foreach (string[][] row in rows)
                result.Rows.Add(columns.Select(c => (object)Value(row, c)).ToArray());
            return result;
        }

        private static string Value(string[][] row, string[] record, int t, int[] column)
        {
            return (column[0] == t ? record[column[1]] : row[column[0]][column[1]]).TrimEnd();
        }

        private static string Value(string[][] row, int[] column)
        {
            return row[column[0]][column[1]].TrimEnd();
        }
    }
}
