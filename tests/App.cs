using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CalvaFen.Functions;
using Xunit;

namespace CalvaFen.Tests
{
    /// <summary>
    /// The running program: one main window on its own UI thread, as Program.Main starts it, with
    /// the spoken WAV files going to a folder of the tests' own.
    /// </summary>
    public sealed class App : IDisposable
    {
        public static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "data");
        public static readonly string SpeechDir = Path.Combine(Path.GetTempPath(), "calvafen-tests-speech");
        public static readonly string WorkDir = Path.Combine(Path.GetTempPath(), "calvafen-tests-files");

        public MainForm Form { get; private set; }

        /// <summary>Whether the buttons that need a document were on as the window first showed.</summary>
        public bool ToolbarOnAtStart { get; private set; }

        public App()
        {
            Directory.CreateDirectory(SpeechDir);
            Directory.CreateDirectory(WorkDir);
            Environment.SetEnvironmentVariable("CALVAFEN_SPEECH_DIR", SpeechDir);
            // No file is reopened from an earlier run.
            Properties.Settings.Default.FilePath = string.Empty;
            Properties.Settings.Default.Save();

            var shown = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                Form = new MainForm();
                Form.Shown += (sender, e) =>
                {
                    ToolbarOnAtStart = Form.ToolStripSave.Enabled || Form.ToolStripPrint.Enabled || Form.btnPlay.Enabled || Form.txtPageNumber.Enabled;
                    shown.Set();
                };
                Application.Run(Form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(shown.Wait(TimeSpan.FromSeconds(60)), "the main window did not open");
        }

        /// <summary>Runs an action on the UI thread and waits for it.</summary>
        public void Ui(Action action) => Form.Invoke(action);

        /// <summary>Runs a function on the UI thread and returns its result.</summary>
        public T Ui<T>(Func<T> function) => (T)Form.Invoke(function);

        /// <summary>Lets the UI thread handle what is queued, e.g. paints and posted events.</summary>
        public void Settle(int milliseconds = 200)
        {
            Thread.Sleep(milliseconds);
            Ui(Application.DoEvents);
        }

        /// <summary>
        /// Copies a test PDF into a working folder, so that a test may save it, and opens it in the
        /// program, with no unsaved changes left from an earlier test.
        /// </summary>
        public string Open(string name, string copyName = null)
        {
            string path = Path.Combine(WorkDir, copyName ?? name);
            File.Copy(Path.Combine(Data, name), path, true);
            Ui(() =>
            {
                Globals.bSave = false;
                SaveLoadFile.OpenFileWithChecks(path, true, false);
            });
            Settle();
            return path;
        }

        /// <summary>Writes a PDF with one line of text on each page into the working folder and opens it.</summary>
        public void OpenNew(string name, params string[] pageLines)
        {
            var objects = new System.Collections.Generic.List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pageLines.Select((line, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pageLines.Length + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            foreach (string line in pageLines)
            {
                string content = "BT /F1 14 Tf 72 720 Td (" + line + ") Tj ET";
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents " + (objects.Count + 2) + " 0 R /Resources << /Font << /F1 3 0 R >> >> >>");
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            var pdf = new System.Text.StringBuilder("%PDF-1.7\n");
            var xref = new System.Text.StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Count; i++)
            {
                xref.Append(pdf.Length.ToString("D10")).Append(" 00000 n \n");
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            string path = Path.Combine(WorkDir, name);
            File.WriteAllText(path, pdf.ToString() + xref + "trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + pdf.Length + "\n%%EOF\n");
            Ui(() => SaveLoadFile.OpenFileWithChecks(path, true, false));
            Settle();
        }

        /// <summary>
        /// Waits for a dialog other than the main window (a message box, the password or Go To
        /// dialog), with the given title if one is given, lets the caller act on it on the UI
        /// thread, and returns its texts.
        /// </summary>
        public string OnDialog(string title, Action<Form> act, int timeoutMilliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while (DateTime.Now < end)
            {
                Form dialog = null;
                try
                {
                    Form.Invoke(new Action(() => dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible && f.Modal && (title == null || f.Text == title))));
                }
                catch (InvalidOperationException)
                {
                }
                if (dialog != null)
                {
                    string text = null;
                    // Mono's message box draws its text itself and keeps it in a field.
                    Form.Invoke(new Action(() => text = dialog.Text + "\n" + string.Join("\n", AllControls(dialog).Select(c => c.Text)) + "\n" +
                        string.Join("\n", dialog.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog)))));
                    // Posted, so that a dialog the action opens in turn does not hold up this thread.
                    Form.BeginInvoke(new Action(() => act(dialog)));
                    return text;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no dialog opened");
        }

        /// <summary>Presses keys in the main window, as its KeyDown event (KeyPreview) gets them.</summary>
        public KeyEventArgs Key(Keys keyData)
        {
            var e = new KeyEventArgs(keyData);
            Ui(() => Call(Form, "OnKeyDown", e));
            return e;
        }

        /// <summary>Sends a window message to the main window, as another program does, and returns it answered.</summary>
        public Message Send(int msg, int lParam)
        {
            object[] args = { Message.Create(Form.Handle, msg, IntPtr.Zero, new IntPtr(lParam)) };
            // The array goes to Call as its own arguments, so the answered message comes back in it.
            Ui(() => Call(Form, "WndProc", args));
            return (Message)args[0];
        }

        /// <summary>Clicks a page point in the main viewer: the mouse goes there, then the viewer gets the click.</summary>
        public void ClickPage(int pageIndex, System.Drawing.PointF pagePoint)
        {
            Ui(() =>
            {
                var viewer = Globals.MainPdfViewer;
                System.Drawing.Point client = viewer.PageToClient(pageIndex, pagePoint);
                Cursor.Position = viewer.PointToScreen(client);
                var e = new MouseEventArgs(MouseButtons.Left, 1, client.X, client.Y, 0);
                Call(viewer, "OnMouseMove", e);
                Call(viewer, "OnMouseClick", e);
            });
            Settle();
        }

        /// <summary>Waits until a condition, read on the UI thread, holds.</summary>
        public bool WaitFor(Func<bool> condition, int timeoutMilliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while (DateTime.Now < end)
            {
                if (Ui(condition))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>The WAV files spoken so far, in speaking order.</summary>
        public static string[] Spoken() => Directory.GetFiles(SpeechDir, "*.wav").OrderBy(f => f).ToArray();

        /// <summary>Calls a method that the program or WinForms keeps protected or private.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (info != null)
                {
                    return info.Invoke(target, args);
                }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>Reads a field that the program keeps private, such as a designer's control.</summary>
        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);

        /// <summary>Clicks the button with the given text on a dialog.</summary>
        public static void Click(Form dialog, string buttonText) =>
            AllControls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText).PerformClick();

        public static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        public void Dispose()
        {
            try
            {
                Ui(() =>
                {
                    Globals.bSave = false;
                    Application.ExitThread();
                });
            }
            catch (Exception)
            {
            }
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<App>
    {
    }
}
