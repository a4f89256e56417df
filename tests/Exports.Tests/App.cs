// Test helper: starts the program's Form1 on an STA thread of its own, in a given working folder,
// and acts as its user: menus, buttons, list picks, grid double-clicks, and the answers to the
// modal dialogs (message boxes, the save dialog, Form2, Form3, Form4) it opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Exports;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Exports.Tests
{
    public sealed class App
    {
        public static readonly string CdRom = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(typeof(App).Assembly.Location), "..", "..", "..", "..", "..", "stubs", "cdrom"));
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public Form1 Form;
        /// <summary>The texts of the message boxes shown, in order.</summary>
        public readonly List<string> Messages = new List<string>();
        private readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
        private readonly List<string> faults = new List<string>();

        /// <summary>Starts the program in the folder and runs the body as its user.</summary>
        public static void Run(Action<App> body, string folder = null, Action<App> before = null)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                App app = new App();
                string saved = Environment.CurrentDirectory;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => app.AnswerDialog();
                timer.Start();
                try
                {
                    Environment.CurrentDirectory = folder ?? CdRom;
                    if (before != null) before(app);
                    app.Form = new Form1();
                    app.Form.Show();
                    Application.DoEvents();
                    body(app);
                    Assert.Empty(app.answers);
                    Assert.Empty(app.faults);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Stop();
                    // The pages the program wrote stay open for its browser: let them go, since
                    // the next test's program writes the same file names.
                    if (app.Form != null && app.Get<FileStream>("reportStream") != null) app.Get<FileStream>("reportStream").Dispose();
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Environment.CurrentDirectory = saved;
                    if (app.Form != null && !app.Form.IsDisposed) app.Form.Dispose();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("the program did not answer");
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>Called by the timer inside a modal loop: answers the dialog on top.</summary>
        private void AnswerDialog()
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (dialog == null || dialog.Tag as string == "answered") return;
            // A dialog is answered on the tick after it shows, once it has set itself up.
            if (dialog.Tag as string != "shown")
            {
                dialog.Tag = "shown";
                return;
            }
            dialog.Tag = "answered";
            // The save dialog's window is shown again for the next save.
            dialog.VisibleChanged += (s, e) => dialog.Tag = null;
            FieldInfo text = dialog.GetType().GetField("msgbox_text", Any);
            if (text != null) Messages.Add((string)text.GetValue(dialog));
            if (answers.Count == 0 && text != null)
            {
                dialog.DialogResult = DialogResult.OK;
                return;
            }
            if (answers.Count == 0)
            {
                faults.Add("unexpected dialog: " + dialog.GetType().Name + " " + (text != null ? text.GetValue(dialog) : dialog.Text));
                dialog.DialogResult = DialogResult.Cancel;
                return;
            }
            answers.Dequeue()(dialog);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Form1).GetField(field, Any).GetValue(Form);
        }

        /// <summary>The next modal dialog gets this answer.</summary>
        public void Then(Action<Form> answer)
        {
            answers.Enqueue(answer);
        }

        /// <summary>The next message box is answered with the result (OK where nothing is queued).</summary>
        public void ThenReply(DialogResult result)
        {
            Then(d => d.DialogResult = result);
        }

        /// <summary>The next save dialog saves to the file, with the file type of that filter index.</summary>
        public void ThenSave(string file, int filterIndex)
        {
            Then(d =>
            {
                SaveFileDialog dlg = Get<SaveFileDialog>("sdlgFile");
                ((ComboBox)typeof(FileDialog).GetField("fileTypeComboBox", Any).GetValue(dlg)).SelectedIndex = filterIndex - 1;
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dlg)).Text = file;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dlg)).PerformClick();
            });
        }

        /// <summary>A control of a dialog, by its field name.</summary>
        public static T Control<T>(Form form, string field)
        {
            return (T)form.GetType().GetField(field, Any).GetValue(form);
        }

        /// <summary>Clicks a menu item the user can see.</summary>
        public void Menu(string field)
        {
            MenuItem item = Get<MenuItem>(field);
            Assert.True(item.Visible && item.Enabled, field + " is not offered");
            item.PerformClick();
            Application.DoEvents();
        }

        public void Button(string field)
        {
            System.Windows.Forms.Button button = Get<System.Windows.Forms.Button>(field);
            Assert.True(button.Visible, field + " is not shown");
            button.PerformClick();
            Application.DoEvents();
        }

        /// <summary>Picks an entry of a list, as a user's pick commits it.</summary>
        public void Pick(string field, int index)
        {
            ComboBox combo = Get<ComboBox>(field);
            Assert.True(combo.Visible, field + " is not shown");
            combo.SelectedIndex = index;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Any).Invoke(combo, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>Picks the first entry that starts with the text.</summary>
        public void Pick(string field, string text)
        {
            int index = Get<ComboBox>(field).FindString(text);
            Assert.True(index > -1, text + " is not in " + field);
            Pick(field, index);
        }

        public DataGridView Grid { get { return Get<DataGridView>("dataGridView1"); } }

        /// <summary>Double-clicks the grid row.</summary>
        public void DoubleClickRow(int row)
        {
            Grid.CurrentCell = Grid.Rows[row].Cells[1];
            typeof(Control).GetMethod("OnDoubleClick", Any).Invoke(Grid, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>The text of the page the program last wrote for its browser.</summary>
        public string Page
        {
            get { return File.ReadAllText(Get<FileStream>("reportStream").Name); }
        }

        public static string TempFile(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "exports-test-" + Guid.NewGuid().ToString("N") + "." + ext);
        }
    }
}
