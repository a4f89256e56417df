using System;
using System.Windows.Forms;

namespace Exports
{
    /// <summary>
    /// The program's start: runs Form1, which looks for the CD's files in the working folder.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
