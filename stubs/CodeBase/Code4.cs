// Stand-in for the CodeBase dBASE library (namespace CodeBase), which can't be had here: only the
// members the program calls, written from its callers. It reads a plain dBASE III table through
// Stubs.Dbf.DbfFile and its index tags from a text file beside it (NAME.TAG, one tag a line:
// "NAME FIELD+FIELD [UNIQUE]"), and keeps each tag's entries in key order.
namespace CodeBase
{
    /// <summary>The library's settings object: the program sets autoOpen and calls closeAll.</summary>
    public class Code4
    {
        /// <summary>Whether a table's index opens with it; the tag file is only read through Index4 here.</summary>
        public int autoOpen = 1;

        public int closeAll()
        {
            return 0;
        }
    }
}
