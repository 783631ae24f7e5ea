using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenmeNix.Tests
{
    // Answers each message box that opens, on any thread, and keeps its text; a common dialog
    // (colour, file, print) is answered by Dialog, which may fill it in first.
    static class Ui
    {
        public static readonly List<string> Boxes = new List<string>();
        public static DialogResult Answer = DialogResult.OK;
        public static Func<CommonDialog, DialogResult> Dialog = d => DialogResult.Cancel;
        public static string Dir = Path.GetDirectoryName(Application.ExecutablePath);

        static Ui()
        {
            FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
                .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            FieldInfo owner = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic)
                .GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
            var seen = new HashSet<Form>();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(50);
                    try
                    {
                        seen.RemoveWhere(f => !f.Visible); // a dialog's form is shown again
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                            if (f.GetType() == text.DeclaringType && f.IsHandleCreated && seen.Add(f))
                            {
                                lock (Boxes) Boxes.Add((string)text.GetValue(f));
                                DialogResult answer = Answer;
                                f.BeginInvoke((MethodInvoker)(() => f.DialogResult = answer));
                            }
                            else if (f.GetType() == owner.DeclaringType && f.IsHandleCreated && seen.Add(f))
                                f.BeginInvoke((MethodInvoker)(() => Fill(f, (CommonDialog)owner.GetValue(f))));
                    }
                    catch (InvalidOperationException) { }
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        // A chosen file or colour counts only through the dialog's own OK button.
        static void Fill(Form form, CommonDialog dialog)
        {
            if (Dialog(dialog) != DialogResult.OK)
            {
                form.DialogResult = DialogResult.Cancel;
                return;
            }
            Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            if (dialog is FileDialog)
            {
                ((ComboBox)field("fileNameComboBox")).Text = ((FileDialog)dialog).FileName;
                ((Button)field("openSaveButton")).PerformClick();
            }
            else
                ((Button)typeof(ColorDialog).GetField("okButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
        }

        public static void Reset(DialogResult answer = DialogResult.OK)
        {
            lock (Boxes) Boxes.Clear();
            Answer = answer;
            Dialog = d => DialogResult.Cancel;
        }

        // Answers the next file dialogs with this file, the others with Cancel.
        public static Func<CommonDialog, DialogResult> Choose(string file)
        {
            return Dialog = d =>
            {
                if (!(d is FileDialog)) return DialogResult.Cancel;
                ((FileDialog)d).FileName = file;
                return DialogResult.OK;
            };
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Raises a protected On... event method, as the control does on user input.
        public static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        // Ends the processes of this machine that run the given exe, and tells whether there were any.
        public static bool Kill(string exe)
        {
            bool any = false;
            foreach (string dir in Directory.GetDirectories("/proc"))
                try
                {
                    string[] args = File.ReadAllText(Path.Combine(dir, "cmdline")).Split('\0');
                    if (args.Any(a => Path.GetFileName(a) == exe))
                    {
                        Process.GetProcessById(int.Parse(Path.GetFileName(dir))).Kill();
                        any = true;
                    }
                }
                catch (Exception) { }
            return any;
        }

        public static bool Shown(string start)
        {
            lock (Boxes) return Boxes.Any(b => b.StartsWith(start));
        }

        // Pumps this thread's messages until the condition holds.
        public static void Until(Func<bool> condition, int ms = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            bool met;
            while (!(met = condition()) && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(met, "timed out");
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }

    // The update site, at the address the tests' App.config names; one a test, as each test has a
    // process of its own.
    static class Site
    {
        public static void Serve(params string[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < files.Length; i += 2)
                File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
            new Stubs.UpdateSite(folder, 18087);
        }

        // A site whose catalog is given as it is, and that has none of its files; it answers once
        // the gate is set.
        public static void ServeCatalog(string names, ManualResetEvent gate)
        {
            HttpListener l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:18087/");
            l.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext c = l.GetContext();
                    gate.WaitOne();
                    byte[] body = Encoding.UTF8.GetBytes("<ArrayOfFileData>" + string.Concat(names.Split(',').Select(
                        n => "<FileData><name>" + n + "</name><hash>0</hash></FileData>")) + "</ArrayOfFileData>");
                    if (c.Request.Url.AbsolutePath.EndsWith("/catalog.php"))
                        c.Response.OutputStream.Write(body, 0, body.Length);
                    else
                        c.Response.StatusCode = 404;
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }
    }
}
