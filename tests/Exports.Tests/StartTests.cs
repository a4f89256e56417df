/*
 * Checks start-up in the CD folder and in a folder without it, and checks Exit. App.Run takes the
 * checks, then optionally a folder and a setup that queues dialog answers before the program
 * starts. Counts are compared with line counts of the CD's text files.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Exports.Tests
{
    /// <summary>Job 1, the start, and job 21, E&amp;xit.</summary>
    public class StartTests
    {
        [Fact]
        public void InTheCdFolderTheSummaryAndListsLoad()
        {
            App.Run(app =>
            {
                Assert.Equal("U.S. Exports of Merchandise - October 2026", app.Form.Text);
                Assert.Equal(Cd.Lines("EXP_COMM.TXT").Length, app.Grid.Rows.Count);
                Assert.Equal("Summary File", app.Get<Label>("lblSelectedFile").Text);
                ComboBox headings = app.Get<ComboBox>("comboCommodity");
                // One extra entry, "All Commodities", comes first in the list.
                Assert.Equal(Cd.Lines("HSDESC.TXT").Length + 1, headings.Items.Count);
                Assert.Equal("All Commodities", headings.Items[0]);
                Assert.Equal(Cd.Lines("EXP_CTY.TXT").Length, app.Get<System.Data.DataTable>("ctyTable").Rows.Count);
                Assert.Equal(Cd.Lines("EXP_DIST.TXT").Length, app.Get<System.Data.DataTable>("distTable").Rows.Count);
                Assert.False(app.Get<Form>("fStatus").Visible);
            });
        }

        [Fact]
        public void ElsewhereAnEmptyFolderAsksToQuitAndNoAsksAgain()
        {
            // The temp folder serves as a start folder without the CD's files.
            string elsewhere = Path.GetTempPath();
            App.Run(app =>
            {
                Assert.Equal(new[] { "Do you want to quit?" }, app.Messages);
                Assert.Equal("U.S. Exports of Merchandise - October 2026", app.Form.Text);
                Assert.Equal(Cd.Lines("EXP_COMM.TXT").Length, app.Grid.Rows.Count);
            }, elsewhere, app =>
            {
                // Answers are queued in order: Cancel on the folder dialog, No to the quit
                // question, then the CD folder in the dialog shown again.
                app.Then(d => App.Control<Button>(d, "btnCancel").PerformClick());
                app.ThenReply(DialogResult.No);
                app.Then(d =>
                {
                    App.Control<TextBox>(d, "txtFolder").Text = App.CdRom;
                    App.Control<Button>(d, "btnOK").PerformClick();
                });
            });
        }

        [Fact]
        public void ElsewhereYesQuits()
        {
            App.Run(app =>
            {
                Assert.Equal(new[] { "Do you want to quit?" }, app.Messages);
                // DoEvents lets the close finish; since nothing was loaded, cTable is empty.
                Application.DoEvents();
                Assert.True(app.Form.IsDisposed);
                Assert.Equal(0, app.Get<System.Data.DataTable>("cTable").Rows.Count);
            }, Path.GetTempPath(), app =>
            {
                app.Then(d => App.Control<Button>(d, "btnOK").PerformClick());
                app.ThenReply(DialogResult.Yes);
            });
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            App.Run(app =>
            {
                app.Menu("mnuExit");
                Assert.True(app.Form.IsDisposed);
            });
        }
    }
}
