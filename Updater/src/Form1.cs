/*
 * A Windows Forms window runs an update on a worker thread, shows its progress and user-facing
 * messages, and starts the main application when the window closes. The constructor points the
 * update object at a log file beside the executable and subscribes to its log and progress events.
 * Each of those handlers switches to the UI thread before touching a control. Every change to the
 * log box is written back to that file, so the text survives a restart started with "/u". The
 * update button starts one background thread that calls RunUpdate and reports the outcome in a
 * message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Updater {
    public class Form1 : Form {
        private Thread thr = null;
        private IContainer components = null;
        private RichTextBox textBox;
        private Splitter splitter1;
        private ProgressBar progressBar;
        private Button exitButton;
        private Button cancelButton;
        private Button updateButton;
        string tmpLogFileName = "";
        /// <summary>
        /// The constructor reads the log file and the TextChanged handler writes it, both with this
        /// encoding; changing only one side would mangle accented characters on reload.
        /// </summary>
        Encoding enc = Encoding.GetEncoding("cp850");

        FenmeNix.Update update = new FenmeNix.Update();

        public Form1() {
            InitializeComponent();

            tmpLogFileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath ), "updater.dat");
            // The update object receives the same path the form reads and writes.
            update.cmdLogFile = tmpLogFileName;

            // "/u" marks a restart after an update, so the previous run's log file is kept and
            // reloaded below. A normal start deletes it so an old log is not shown.
            if(Environment.GetCommandLineArgs().Length==2 && Environment.GetCommandLineArgs()[1] == "/u") {
                Logger.Logger.Info("A frissítés kész");
            } else {
                if(File.Exists(tmpLogFileName)) {
                    File.Delete(tmpLogFileName);
                }
            }

            try {
                if(File.Exists(tmpLogFileName)) {
                    // Loading the text raises TextChanged, which writes the same content back to
                    // the file. If the read fails, the log starts empty.
                    textBox.Text = System.IO.File.ReadAllText(tmpLogFileName, enc);
                }
            } catch {
            }

            // Both handlers may be raised from the update thread, which is why each checks
            // InvokeRequired.
            update.NewLogMessage += log;
            update.DownloadProgressChanged +=downloadStatus;
        }

        private void downloadStatus(object sender, DownloadProgressChangedEventArgs e) {
            if(progressBar.InvokeRequired) {
                // Update events arrive on the worker thread, so they are marshalled to the UI
                // thread.
                progressBar.Invoke(new DownloadProgressChangedEventHandler(downloadStatus),new object[] { sender,e });
            } else {
                // The maximum matches the 0 to 100 range of ProgressPercentage, so 45 percent
                // fills 45 of 100 units; a value outside Minimum..Maximum would throw.
                progressBar.Maximum = 100;
                progressBar.Value = e.ProgressPercentage;


                // Queued window messages, such as the repaint for the new value, are processed
                // before the handler returns.
                Application.DoEvents();
            }
        }

        private void log(string message, string userFrendlyMessage, Logger.Logger.MessageTypes type) {
            if(textBox.InvokeRequired) {
                textBox.Invoke(new Logger.Logger.newLogMessageDelegate(log), new object[] { message, userFrendlyMessage, type });
            } else {
                // Only the user-facing text is shown. Appending raises TextChanged, so every
                // message is written to the log file at once.
                textBox.Text += userFrendlyMessage + "\n";
            }
        }

        private void exitButton_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void updateButton_Click(object sender, EventArgs e) {
            // Only one update thread may run at a time.
            if(thr != null && thr.IsAlive) {
                MessageBox.Show("A frissítés már folyamatban van!","",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.None;
            // Clearing also raises TextChanged, which empties the log file.
            textBox.Clear();
            thr = new Thread(UpdateThread);
            // A background thread does not keep the process alive once the form has closed.
            thr.IsBackground = true;
            thr.Start();
        }

        public void UpdateThread() {
            // Runs on the worker thread, so the message boxes have no owner window. UPDATED shows
            // nothing, and any other state is reported as a failure.
            switch(update.RunUpdate()) {
                case FenmeNix.Update.state.NOT_FOUND:
                    MessageBox.Show("Nincs elérhető frissítés!");
                    break;
                case FenmeNix.Update.state.UPDATED:
                    break;
                default: //error
                    MessageBox.Show("A frissítés során hiba lépett fel!\nA frissítés nem történt meg!");
                    break;
            }
            
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
            // Any answer but Yes cancels the close. Every close that goes ahead starts the main
            // application, even if no update ran.
            if(update.isRunning && MessageBox.Show("A frissítő alkalmazás épp dolgozik!\nHa most kilépsz elképzelhető, hogy a programot újra kell telepítened!\nMégis ki akarsz lépni?","",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) != DialogResult.Yes) {
                e.Cancel = true;
            } else {
                e.Cancel = false;
                try {
                    // The path is built from the updater's own folder, not the working directory.
                    // If the launch fails, the window still closes, because e.Cancel is already
                    // false.
                    System.Diagnostics.Process.Start(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "FenmeNix.exe"));
                } catch(Exception ex) {
                    Logger.Logger.Error(ex);
                    MessageBox.Show("Az alkalmazást nem sikerült elindítani!\nA program újratelepítése megoldhatja a problémát!", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void cancelButton_Click(object sender, EventArgs e) {
        }

        private void textBox_TextChanged(object sender, EventArgs e) {
            try {
                // Each change rewrites the whole file in cp850, the encoding the constructor reads
                // it with. This file is what carries the log across a restart.
                System.IO.File.WriteAllText(tmpLogFileName, textBox.Text, enc);
            } catch {
            }
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three top-docked controls are laid out in reverse order of Controls.Add. The text
        /// box is added last, so it sits at the top, followed by the splitter at y 189 and the
        /// progress bar at y 192. The buttons have fixed positions below them.
        /// </summary>
        private void InitializeComponent() {
            this.textBox = new RichTextBox();
            this.splitter1 = new Splitter();
            this.progressBar = new ProgressBar();
            this.exitButton = new Button();
            this.cancelButton = new Button();
            this.updateButton = new Button();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Dock = DockStyle.Top;
            this.textBox.Location = new Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Size = new Size(566, 189);
            this.textBox.TabIndex = 3;
            this.textBox.TabStop = false;
            this.textBox.Text = "";
            this.textBox.TextChanged += new EventHandler(this.textBox_TextChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = DockStyle.Top;
            this.splitter1.Location = new Point(0, 189);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(566, 3);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // progressBar
            // 
            this.progressBar.Dock = DockStyle.Top;
            this.progressBar.Location = new Point(0, 192);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(566, 23);
            this.progressBar.TabIndex = 5;
            // 
            // exitButton
            // 
            this.exitButton.Location = new Point(9, 221);
            this.exitButton.Name = "exitButton";
            this.exitButton.Size = new Size(150, 23);
            this.exitButton.TabIndex = 2;
            this.exitButton.Text = "Kilépés";
            this.exitButton.UseVisualStyleBackColor = true;
            this.exitButton.Click += new EventHandler(this.exitButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Enabled = false;
            this.cancelButton.Location = new Point(406, 221);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(150, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Megszakítás";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // updateButton
            // 
            this.updateButton.Location = new Point(208, 221);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new Size(150, 23);
            this.updateButton.TabIndex = 0;
            this.updateButton.Text = "Frissítés";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new EventHandler(this.updateButton_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(566, 245);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.textBox);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CalneLix frissítő";
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
        }
    }

}
