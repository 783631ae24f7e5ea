using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenmeNix.Tests
{
    public class UpdaterTests : IDisposable
    {
        readonly string dat = Path.Combine(Ui.Dir, "updater.dat");
        readonly string updates = Path.Combine(Ui.Dir, "updates");
        Updater.Form1 form;

        public UpdaterTests()
        {
            Ui.Reset();
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Debug;
        }

        public void Dispose()
        {
            if (Directory.Exists(updates)) Directory.Delete(updates, true);
            foreach (string f in new[] { "update.bat", "lockfile.tmp", "updater.dat" })
                File.Delete(Path.Combine(Ui.Dir, f));
        }

        Updater.Form1 Start()
        {
            form = new Updater.Form1();
            form.Show();
            return form;
        }

        void Update()
        {
            Ui.Find<Button>(form, "updateButton").PerformClick();
        }

        [Fact]
        public void NormalStartShowsTheWindowAndDeletesTheOldLog()
        {
            File.WriteAllText(dat, "old log");
            Start();
            Assert.Equal("CalneLix frissítő", form.Text);
            Assert.Equal("Frissítés", Ui.Find<Button>(form, "updateButton").Text);
            Assert.Equal("Kilépés", Ui.Find<Button>(form, "exitButton").Text);
            Assert.False(File.Exists(dat));
        }

        [Fact]
        public void StartAfterAnUpdateKeepsTheLogAndLogsThatTheUpdateIsDone()
        {
            File.WriteAllText(dat, "kept log");
            string monthLog = Path.Combine(Ui.Dir, DateTime.Now.Year + "-" + DateTime.Now.Month + ".log");
            Func<int> done = () => File.Exists(monthLog) ? File.ReadAllText(monthLog).Split(new[] { "A frissítés kész" }, 0).Length : 0;
            int before = done();
            Process p = Process.Start(new ProcessStartInfo("mono", "updater.exe /u") { WorkingDirectory = Ui.Dir, UseShellExecute = false });
            try
            {
                Ui.Until(() => done() > before);
                Thread.Sleep(1000);
                Assert.Equal("kept log", File.ReadAllText(dat));
            }
            finally
            {
                p.Kill();
            }
        }

        [Fact]
        public void UpdateDownloadsTheDifferingFilesAndWritesTheBatchThatAppliesThem()
        {
            Site.Serve("readme.txt", "new readme");
            Start();
            Update();
            Ui.Until(() => Ui.Shown("A frissítés során hiba lépett fel!"));
            Assert.Equal("new readme", File.ReadAllText(Path.Combine(updates, "readme.txt")));
            Assert.Equal(100, Ui.Find<ProgressBar>(form, "progressBar").Value);
            string bat = File.ReadAllText(Path.Combine(Ui.Dir, "update.bat"));
            Assert.Contains("move /Y \"" + Path.Combine(updates, "readme.txt") + "\" \"" + Path.Combine(Ui.Dir, "readme.txt") + "\"", bat);
            Assert.Contains("start \"\" \"" + Application.ExecutablePath + "\" /u", bat);
            Assert.True(File.Exists(Path.Combine(Ui.Dir, "lockfile.tmp")));
            Assert.Contains("readme.txt fájl letöltése\n", Ui.Find<RichTextBox>(form, "textBox").Text);
            Assert.Contains("Frissítések alkalmazása", File.ReadAllText(dat, System.Text.Encoding.GetEncoding("cp850")));
        }

        [Fact]
        public void UpdateAgainstMatchingFilesFindsNothing()
        {
            File.WriteAllText(Path.Combine(Ui.Dir, "same.txt"), "same");
            Site.Serve("same.txt", "same");
            Start();
            Update();
            Ui.Until(() => Ui.Shown("Nincs elérhető frissítés!"));
            Assert.False(Directory.Exists(updates) && Directory.GetFiles(updates).Length > 0);
        }

        [Fact]
        public void DownloadThatFailsIsAnErrorAndLeavesNothingToApply()
        {
            Site.ServeCatalog("missing.txt", new ManualResetEvent(true));
            Start();
            Update();
            Ui.Until(() => Ui.Shown("A frissítés során hiba lépett fel!"));
            Assert.False(File.Exists(Path.Combine(updates, "missing.txt")));
            Assert.False(File.Exists(Path.Combine(Ui.Dir, "update.bat")));
        }

        [Fact]
        public void CatalogNameLeadingOutsideTheFolderIsSkipped()
        {
            Site.ServeCatalog("../outside.txt", new ManualResetEvent(true));
            Start();
            Update();
            Ui.Until(() => Ui.Shown("Nincs elérhető frissítés!"));
            Assert.Contains("Érvénytelen fájlnév a katalógusban: ../outside.txt", Ui.Find<RichTextBox>(form, "textBox").Text);
        }

        [Fact]
        public void SecondUpdateWhileOneRunsIsRefused()
        {
            var gate = new ManualResetEvent(false);
            Site.ServeCatalog("x", gate);
            Start();
            Update();
            Update();
            Assert.True(Ui.Shown("A frissítés már folyamatban van!"));
            gate.Set();
        }

        [Fact]
        public void ExitStartsTheBoardFromTheSameFolder()
        {
            Start();
            Ui.Find<Button>(form, "exitButton").PerformClick();
            Assert.True(form.IsDisposed);
            Ui.Until(() => Ui.Kill("FenmeNix.exe"));
        }
    }
}
