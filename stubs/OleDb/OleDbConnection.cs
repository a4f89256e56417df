// Stand-in for the System.Data.OleDb members the program calls, with Jet's dBASE provider behind
// them (Mono has no OleDb, and Jet is a Windows component). Compiled into the program off Windows,
// where its types take the place of System.Data's (warning CS0436). It reads the .DBF files of the
// connection string's Data Source folder through Stubs.Dbf.DbfFile and answers
// "select * from TABLE" and a select of alias.column items from a comma list of aliased tables with
// a WHERE of column equalities joined by AND (an inner join). Character values come back without
// their trailing blanks.
using System;
using System.Data;
using System.IO;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        private ConnectionState state = ConnectionState.Closed;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    DataSource = Stubs.Dbf.DbfFile.LocalPath(part.Substring(eq + 1).Trim());
            }
        }

        public string ConnectionString { get; private set; }

        /// <summary>The folder that holds the tables.</summary>
        public string DataSource { get; private set; }

        public ConnectionState State { get { return state; } }

        public void Open()
        {
            if (!Directory.Exists(DataSource)) throw new OleDbException("'" + DataSource + "' is not a valid path.");
            state = ConnectionState.Open;
        }

        public void Close()
        {
            state = ConnectionState.Closed;
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand("", this);
        }
    }

    public class OleDbException : Exception
    {
        public OleDbException(string message) : base(message) { }
    }

    public class OleDbDataReader
    {
        private readonly DataTable table;
        private readonly OleDbConnection closeOnEnd;
        private int row = -1;

        internal OleDbDataReader(DataTable table, OleDbConnection closeOnEnd)
        {
            this.table = table;
            this.closeOnEnd = closeOnEnd;
        }

        public bool Read()
        {
            row++;
            return row < table.Rows.Count;
        }

        public void Close()
        {
            if (closeOnEnd != null) closeOnEnd.Close();
        }

        public object this[string name]
        {
            get { return table.Rows[row][name]; }
        }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable result = SelectCommand.Run();
            result.TableName = srcTable;
            dataSet.Tables.Add(result);
            return result.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
