/*
 * Runs a shared whiteboard: strokes made with the mouse, or with a PegasusPen device, are drawn
 * into one fixed-size bitmap shown in the picture box, and every drawing step and page command is
 * mirrored to one peer over TCP port 1987. Packets travel as BinaryFormatter-serialized MyPacket
 * objects. Outgoing packets are added to a queue by sendPacket, but only while a connection is up,
 * and a background send thread writes them out. A background receive thread either listens for an
 * inbound peer or reads from the client that the Connect button opened. It hands each packet to
 * ShowPacket, which draws on the bitmap or marshals UI changes onto the UI thread. A state thread
 * polls the connection twice a second, and a timer refreshes the WAN address and sends a PING.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using System.Runtime.Serialization.Formatters.Binary;
using Pegasus.Library;
using Pegasus.Components;
using System.Resources;

namespace FenmeNix
{
    public partial class FenmeNix : Form
    {
        /// <summary>
        /// Application version string
        /// </summary>
        private readonly string ver = Application.ProductVersion;
        
        /// <summary>
        /// Standard TCP port
        /// </summary>
        private const int port = 1987;

        /// <summary>
        /// Copyright info
        /// </summary>
        private readonly string copyrightInfo = "Készítette: Minta Péter 2009.\n" +
                                       "WWW: minta-szerzo.example";

        /// <summary>
        /// The packet to send queue
        /// </summary>
        private Queue queue = new Queue();

		/// <summary>
		/// Both managers read the same FenmeNix.Properties.Resources set from this assembly. The
		/// static fields are reassigned on each construction; rm supplies the splash image and the
		/// remote-cursor image by name.
		/// </summary>
		private static ResourceManager rm;
        private static ResourceManager lang;

        /// <summary>
        /// Drawing states
        /// </summary>
        enum drawState { PEN, MOUSE, NOTHING };

        /// <summary>
        /// Current drawing state
        /// </summary>
        private drawState draw = drawState.NOTHING;

        /// <summary>
        /// Drawing tools
        /// </summary>
        private Pen pen;
        /// <summary>
        /// img is the fixed 1280x1024 drawing surface shown by pictureBox, and g draws into it.
        /// Local strokes come from UI events, while remote strokes and images are drawn inside
        /// pictureBox.Invoke, so drawing runs on the picture box's thread.
        /// </summary>
        private Bitmap img;
        private Graphics g;
        /// <summary>
        /// old is the previous stroke point in bitmap pixels. A pen-down or mouse-down sets it, and
        /// ShowPoint moves it forward after each segment so the next segment joins the last one.
        /// </summary>
        private Point old;
        /// <summary>
        /// clear() fills the bitmap with this colour. The constructor replaces the default from
        /// saved settings, and an incoming CLEAR packet overwrites it with the peer's colour.
        /// </summary>
        private Color bgColor = Color.White;

        /// <summary>
        /// Packet serializer
        /// </summary>
        private BinaryFormatter formatter = new BinaryFormatter() { Binder = new PacketBinder() };

        /// <summary>
        /// Network stuff
        /// </summary>
        private NetworkStream netstream;
        /// <summary>
        /// client holds the single peer connection, whether it was accepted by the listener or
        /// opened by connectButton. It stays null until the first connection, and isOnline and
        /// sendPacket treat null the same as disconnected.
        /// </summary>
        private TcpClient client;
        /// <summary>
        /// server is only created while inbound mode is on. Calling Stop on it from the checkbox
        /// handler makes the blocking AcceptTcpClient in the receive thread end with an exception,
        /// which lets that loop re-check its mode.
        /// </summary>
        private TcpListener server;
        /// <summary>
        /// Network threads
        /// </summary>
        private Thread recvThread;
        /// <summary>
        /// The receive, send and state loops never return, so they are made background threads
        /// further down, which stops them from keeping the process alive after Application.Exit.
        /// </summary>
        private Thread sendThread;
        private Thread stateThread;
        /// <summary>
        /// acceptInbound is written by the checkbox handler on the UI thread and read by the
        /// receive thread to choose between listening and reading the outgoing client.
        /// </summary>
        private bool acceptInbound;

        /// <summary>
        /// Cursor
        /// </summary>
        private PictureBox rCursor;

        /// <summary>
        /// File storage support
        /// </summary>
        private OpenFileDialog ofd;
        private SaveFileDialog sfd;

        /// <summary>
        /// The current WAN IP address
        /// </summary>
        private string ip = "";

        /// <summary>
        /// Connection up time
        /// </summary>
        private DateTime connectionTime;

        /// <summary>
        /// Previous network state 
        /// </summary>
        private bool lastConnState=false;

        /// <summary>
        /// print holds the image that Document_PrintPage paints. It is a field because the
        /// PrintPage handler only receives the event arguments.
        /// </summary>
        private Image print;


        /// <summary>
        /// Constructor
        /// </summary>
        public FenmeNix()
		{
            // Created before InitializeComponent and Splash, because Splash loads its image
            // through rm.
            rm = new ResourceManager("FenmeNix.Properties.Resources", this.GetType().Assembly);
            lang = new ResourceManager("FenmeNix.Properties.Resources", this.GetType().Assembly);

            //before control init
            
            InitializeComponent();

            // The pen is created after InitializeComponent because it reads the designer's default
            // width of 2. The round end cap smooths the joints between the short segments that
            // ShowPoint draws.
            pen = new Pen(Brushes.Black, (float)width.Value);
            pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

            // Settings are restored only after the pen exists, because setting width.Value raises
            // width_ValueChanged, which writes pen.Width. Setting acceptInboundConnection.Checked
            // from a saved true raises its handler, which sets acceptInbound before the receive
            // thread starts.
            remoteHost.Text = Properties.Settings.Default.RemoteHost;
            width.Value = Properties.Settings.Default.lineWidth;
            pen.Color = Properties.Settings.Default.penColor;
            bgColor = Properties.Settings.Default.bgColor;
            acceptInboundConnection.Checked = Properties.Settings.Default.AcceptInbound;
            copyrightInfoPanel.Text = registration.getRegistrationString() + "\n" + copyrightInfo + " VER: " + ver;

            // Splash blocks the constructor for about five seconds while it pumps messages. It
            // runs before the bitmap exists.
            Splash();

            // imgInit has to come before anything that reads img.Width, such as TranslatePenEvent.
            // Its call to clear() queues no CLEAR packet here, because client is still null and
            // sendPacket drops packets while offline.
            imgInit();

            // The one open dialog is shared by image loading and test-sheet loading. Both dialogs
            // accept only *.jpg and start in c:\temp.
            ofd = new OpenFileDialog();
            ofd.Filter = "*.jpg|*.jpg";
            ofd.InitialDirectory = "c:\\temp";
            ofd.AddExtension = true;
            ofd.CheckPathExists = true;
            ofd.ValidateNames = true;
            sfd = new SaveFileDialog();
            sfd.DefaultExt = ".jpg";
            sfd.Filter = "*.jpg|*.jpg";
            sfd.InitialDirectory = "c:\\temp";
            sfd.AddExtension = true;
            sfd.CheckPathExists = true;
            sfd.ValidateNames = true;

            // The designer starts showDebugPanel checked and enablePen unchecked, so both
            // assignments raise their change events. The first hides the debug panel and the
            // second enables the pen component through pen_CheckedChanged.
            showDebugPanel.Checked = false;
            enablePen.Checked = true;

            //fixed positionused controls
            rCursor = new PictureBox();
            // rCursor shows where the peer's mouse is. It is a child of pictureBox, so its
            // Location is relative to the picture box. It stays hidden until the first CURSOR
            // packet arrives and is hidden again on HIDE_CURSOR.
            rCursor.Image = (Image)rm.GetObject("rCursor");
            rCursor.SizeMode = PictureBoxSizeMode.StretchImage;
            rCursor.BackColor = Color.Transparent;
            rCursor.Size = new Size(31, 35);
            rCursor.Hide();
            pictureBox.Controls.Add(rCursor);

            // Under Mono a control without a window handle answers InvokeRequired with false on
            // every thread, so the hidden controls that other threads update get theirs here; the
            // remote cursor once the picture box has one, or its window would not lie inside it.
            pictureBox.HandleCreated += delegate { IntPtr handle = rCursor.Handle; };
            foreach (Control c in new Control[] { richTextBox, replyTime })
            {
                IntPtr handle = c.Handle;
            }

            //title bar
            this.Text = Application.ProductName + " - " + ver;

            //network threads
            recvThread = new Thread(recvThreadProc);
            // The three loops start only after the controls, the bitmap and the settings are
            // ready, because the receive thread may immediately listen and draw.
            recvThread.IsBackground = true;
            recvThread.Start();
            sendThread = new Thread(sendThreadProc);
            sendThread.IsBackground = true;
            sendThread.Start();
            stateThread = new Thread(stateThreadProc);
            stateThread.IsBackground = true;
            stateThread.Start();

            //start some boring stuff
            Thread getIPThread = new Thread(GetIPThread);
            // Looking up the address and checking for updates run on their own short-lived
            // threads, so that network calls and the update prompt do not hold up the form.
            getIPThread.IsBackground = true;
            getIPThread.Start();
            Thread checkUpdate = new Thread(CheckUpdate);
            checkUpdate.IsBackground = true;
            checkUpdate.Start();

            // With input (100,100), x = 640 + 100/13 ≈ 647.7 and y = 100/13 − 100 ≈ −92.3. After
            // truncation the point is (647, −92), and the result is not stored.
            TranslatePenEvent(new PointF(100.0F,100.0F));

            // From here on, each logger message reaches log(), which prepends it to the debug text
            // box.
            Logger.Logger.NewLogMessageEvent += new Logger.Logger.newLogMessageDelegate(log);
        }

        /// <summary>
        /// Puts message in front of the current text with a dashed separator, so the newest entry
        /// is at the top. When called from a worker thread it re-enters itself through Invoke. The
        /// friendly text and the type do not appear in the box.
        /// </summary>
        private void log(string message, string userFrendlyMessage, Logger.Logger.MessageTypes type)
        {
            if (richTextBox.InvokeRequired)
            {
                richTextBox.Invoke(new logDelegate(log), message, message, type);
            }
            else
            {
                richTextBox.Text = message + "\n------------------\n" + richTextBox.Text;
            }
        }

        private delegate void logDelegate(String message, string userFrendlyMessage, Logger.Logger.MessageTypes type);

        /// <summary>
        /// Empties the debug log box. It marshals to the UI thread when needed, because
        /// pegasusPen_OnConnect and the CLEAR button both call it.
        /// </summary>
        private void logClear()
        {
            if (richTextBox.InvokeRequired)
            {
                richTextBox.Invoke(new logClearDelegate(logClear));
            }
            else
            {
                richTextBox.Clear();
            }
        }

        private delegate void logClearDelegate();

        /// <summary>
        /// Called from the receive thread for each CURSOR packet. On the UI thread it moves the
        /// cursor image, makes it visible on first use, and pumps messages so the move is painted
        /// right away.
        /// </summary>
        private void setrCursor(Point p)
        {
            if (rCursor.InvokeRequired)
            {
                rCursor.Invoke(new setrCursorDelegate(setrCursor), p);
            }
            else
            {
                rCursor.Location = p;
                if (rCursor.Visible != true)
                {
                    rCursor.Visible = true;
                }
                Application.DoEvents();
            }
        }

        private delegate void setrCursorDelegate(Point p);

        /// <summary>
        /// Portrait is disabled while its Checked value changes, so Portrait_CheckedChanged sees
        /// Enabled as false and does not send a PAGE_PORTRAIT packet back to the peer that caused
        /// this change. Landscape is set as the opposite of Portrait explicitly.
        /// </summary>
        private void setPageOrientation(Boolean portrait)
        {
            if (Portrait.InvokeRequired)
            {
                Portrait.Invoke(new setPageOrientationDelegate(setPageOrientation), portrait);
            }
            else
            {
                Logger.Logger.Debug("setPageOrientation: " + portrait);
                Portrait.Enabled = false;
                Portrait.Checked = portrait;
                Landscape.Checked = !Portrait.Checked;
                Portrait.Enabled = true;
            }
        }

        private delegate void setPageOrientationDelegate(Boolean portrait);

        /// <summary>
        /// pageBorder is disabled during the change for the same reason, so
        /// pageBorder_CheckedChanged does not echo a PAGE_BORDER packet back to the peer.
        /// </summary>
        private void setPageBorder(Boolean draw)
        {
            if (pageBorder.InvokeRequired)
            {
                pageBorder.Invoke(new setPageBorderDelegate(setPageBorder), draw);
            }
            else
            {
                Logger.Logger.Debug("setPageBorder: " + draw);
                pageBorder.Enabled = false;
                pageBorder.Checked = draw;
                pageBorder.Enabled = true;
            }
        }

        private delegate void setPageBorderDelegate(Boolean draw);

        /// <summary>
        /// Hides the remote cursor when the peer sends HIDE_CURSOR, marshalling to the UI thread if
        /// needed.
        /// </summary>
        private void hiderCursor()
        {
            if (rCursor.InvokeRequired)
            {
                rCursor.Invoke(new ThreadStart(hiderCursor));
            }
            else
            {
                rCursor.Hide();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Every 500 ms it asks isOnline and passes the result to setOnline. setOnline runs on the
        /// UI thread and updates the indicator, the buttons and the uptime, and reports changes in
        /// the connection.
        /// </summary>
        private void stateThreadProc()
        {
            while (true)
            {
                setOnline(isOnline());
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// The startup splash screen (5 sec)
        /// </summary>
        private void Splash()
        {
            // The window is borderless, topmost and 116x102, and white is its transparency key, so
            // the white parts of the image are see-through. The loop pumps messages until
            // DateTime.CompareTo stops returning 1, which happens once five seconds have passed
            // since Show.
            DateTime wait = DateTime.Now;                        
            Form splash = new Form();
            splash.ShowInTaskbar = false;
            splash.TopMost = true;
            splash.Width = 116;
            splash.Height = 102;
            splash.StartPosition = FormStartPosition.CenterScreen;
            splash.FormBorderStyle = FormBorderStyle.None;
            splash.TransparencyKey = Color.White;
            splash.BackColor = Color.White;
            PictureBox splashImage = new PictureBox();
            splashImage.Image = (Image)rm.GetObject("splash");
            splashImage.Dock = DockStyle.Fill;
            splashImage.SizeMode = PictureBoxSizeMode.StretchImage;
            splash.Controls.Add(splashImage);
            splash.Show();
            wait = DateTime.Now;
            wait = wait.AddSeconds(5);
            while (wait.CompareTo(DateTime.Now) == 1)
            {
                Application.DoEvents();
            }
            splash.Hide();
            splash.Dispose();
        }

        /// <summary>
        /// The first lookup runs at once on this thread. After that, a repeating ten-second
        /// System.Timers.Timer calls the same procedure, and this method returns as soon as the
        /// timer starts.
        /// </summary>
        private void GetIPThread()
        {            
            GetIPThreadTimerProc(null, null);
            System.Timers.Timer ipTimer = new System.Timers.Timer();
            ipTimer.AutoReset = true;
            ipTimer.Interval = 10000;
            ipTimer.Elapsed += new System.Timers.ElapsedEventHandler(GetIPThreadTimerProc);
            ipTimer.Start();
        }

        /// <summary>
        /// Runs on a background thread. If an update is reported and the user answers Yes, it
        /// starts updater.exe from the executable's folder. It then exits the application through
        /// Invoke on the form, whether or not the updater started.
        /// </summary>
        private void CheckUpdate()
        {
            Logger.Logger.Debug("Új frissítés keresése");
            Update upd = new Update();
            if (upd.UpdateAvailable() == true)
            {
                Logger.Logger.Info("Új frissítés érhető el");
                if (MessageBox.Show("ÚJ PROGRAMFRISSÍTÉS ÉRHETŐ EL!\n\n" +
                    "Kiakarsz lépni a programból, hogy futtathasd a frissítő alkalmazást?\n\n" +
                    "Az IGEN gomb hatására a program kilép, majd az elinduló frissítő" +
                    " alkalmazás segítségével automatikusan letöltheted és telepítheted" +
                    " a frissítéseket.\n" +
                    "A NEM gomb hatására a következő indításkor újra értesítést kapsz," +
                    " a program pedig a frissítések alkalmazása nélkül változatlanul elindul.",
                    "Programfrissítés",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    Logger.Logger.Info("A felhasználó a kilépést választotta");
                    try
                    {
                        System.Diagnostics.Process p = new System.Diagnostics.Process();
                        p.StartInfo.FileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "updater.exe");
                        p.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                        p.Start();
                        p.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Debug(ex);
                        MessageBox.Show("Nem sikerült elindítani a frissítő alkalmazást!\n" +
                            "A program újratelepítése megoldhatja a problémát.",
                            "",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    this.Invoke(new ThreadStart(Application.Exit));
                }
            }
        }

        /// <summary>
        /// Works in two phases. Off the UI thread it downloads the page named by the WanIpSite app
        /// setting and extracts the address, then re-invokes itself on the label's thread with null
        /// arguments. That UI-thread phase shows the result and sends a PING.
        /// </summary>
        private void GetIPThreadTimerProc(Object sender, System.Timers.ElapsedEventArgs e)
        {
            if (localIP.InvokeRequired)
            {
                try
                {
                    System.Net.WebClient myWebClient = new System.Net.WebClient();
                    ip = myWebClient.DownloadString(System.Configuration.ConfigurationSettings.AppSettings["WanIpSite"]);

                    ip = ip.Substring(ip.LastIndexOf(' ') + 1);
                    ip = ip.Substring(0, ip.IndexOf('<'));

                    myWebClient.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error(ex);
                    ip = ex.Message;
                }

                localIP.Invoke(new System.Timers.ElapsedEventHandler(GetIPThreadTimerProc), null, null);
            }
            else
            {
                if (ip != "")
                {
                    // Split(' ')[0] removes a " (ROUTER)" suffix added on an earlier run, so the
                    // address is logged only when it actually changes.
                    if (localIP.Text.Split(' ')[0] != ip)
                    {
                        Logger.Logger.Info("IP: " + ip);
                    }
                    localIP.Text = ip;
                    // The addresses of the local host are compared with the WAN address. If one
                    // matches, the machine holds the public address directly and the label turns
                    // green. Otherwise it turns red and gets the ROUTER suffix.
                    System.Net.IPAddress[] ips = System.Net.Dns.GetHostAddresses("");

                    Boolean isPrivateIP = true;
                    foreach (System.Net.IPAddress ipa in ips)
                    {
                        if (ipa.ToString() == ip)
                        {
                            isPrivateIP = false;
                            break;
                        }
                    }
                    if (isPrivateIP == false)
                    {
                        localIP.ForeColor = Color.Green;
                    }
                    else
                    {
                        localIP.ForeColor = Color.Red;
                        localIP.Text += " (ROUTER)";
                    }
                }
                else
                {
                    localIP.Text = "Unknown error";
                    localIP.ForeColor = Color.Black;
                }
                // The PING carries the local send time. The peer echoes it back in a PONG, and
                // ShowPacket turns that into a round-trip time. When offline, sendPacket drops the
                // PING.
                sendPacket(new MyPacket(MyPacket.CommandType.PING, DateTime.Now));
                Logger.Logger.Debug("PING sent");
            }
        }

        /// <summary>
        /// Initalize the drawing objects
        /// </summary>
        private void imgInit()
        {
            // The bitmap size is fixed no matter how large the window is. The picture box zooms it
            // to fit, and the mouse and cursor translations scale between window size and bitmap
            // size.
            int width = 1280, height = 1024;
            img = new Bitmap(width, height, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(img);
            pictureBox.Image = img;
            clear();
        }

        /// <summary>
        /// Set the "online" button color
        /// </summary>
        /// <param name="state">online state</param>
        private void setOnline(Boolean state)
        {
            // Called twice a second by the state thread. It marshals to the UI thread, then
            // colours the ONL indicator green or red.
            if (online.InvokeRequired)
            {
                online.Invoke(new setOnlineDelegate(setOnline), state);
            }
            else
            {
                online.BackColor = state == true ? Color.Green : Color.Red;
                string message;
                // The message box appears only when the state changes. lastConnState starts as
                // false, so the first offline poll shows nothing.
                if (lastConnState != state)
                {
                    if (state)
                    {
                        message = "A hálózati kapcsolat létrejött!";
                        MessageBox.Show(message);
                    }
                    else
                    {
                        message = "A hálózati kapcsolat megszakadt!";
                        MessageBox.Show(message);
                    }
                    Logger.Logger.Debug(message);
                    lastConnState = state;
                }
                if (state == true)
                {
                    // The uptime is measured from connectionTime, which is set at accept or
                    // connect, and shown as hh:mm:ss. For example, 1 h 2 min 5 s shows as
                    // "01:02:05". TimeSpan.Hours does not include whole days.
                    TimeSpan tc = DateTime.Now.Subtract(connectionTime);
                    connectButton.Text = "Bontás";
                    remoteHost.Enabled = false;
                    connectButton.Enabled = true;
                    acceptInboundConnection.Enabled = false;
                    upTime.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", tc.Hours, tc.Minutes, tc.Seconds);
                    // The registration check receives the connection uptime. If it returns false,
                    // the connection is closed, the trial message is shown and the application
                    // exits.
                    if (registration.periodicCheck(tc) == false)
                    {
                        client.Close();
                        MessageBox.Show(registration.TrialExpiredString(), "Próba verzió", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        System.Windows.Forms.Application.Exit();
                    }
                }
                else
                {
                    // While offline, connecting by hand is allowed only when inbound accepting is
                    // off, so the two ways of connecting are never both offered.
                    connectButton.Text = "Csatlakozás";
                    connectButton.Enabled = !acceptInbound;
                    remoteHost.Enabled = !acceptInbound;
                    acceptInboundConnection.Enabled = true;
                }
            }
        }

        private delegate void setOnlineDelegate(Boolean state);

        /// <summary>
        /// Check for online state
        /// </summary>
        /// <returns>online or not</returns>
        private Boolean isOnline()
        {
            // Treats a client that was never created as offline. Otherwise it reports the socket's
            // Connected flag.
            if (client == null)
            {
                return false;
            }
            return client.Connected;
        }

        /// <summary>
        /// Send a TCP data
        /// </summary>
        private void sendThreadProc()
        {
            // Polls the queue every millisecond and takes one packet per pass. A packet taken
            // while disconnected is dropped. Any exception is logged and the loop continues.
            while (true)
            {
                try
                {
                    while (Queue.Synchronized(queue).Count == 0)
                    {
                        Thread.Sleep(1);
                    }

                    MyPacket packet = (MyPacket)Queue.Synchronized(queue).Dequeue();

                    if ((client != null) && client.Connected)
                    {
                        MemoryStream bufferstream = new MemoryStream();
                        formatter.Serialize(bufferstream, packet);
                        bufferstream.Seek(0, SeekOrigin.Begin);
                        // GetBuffer returns the stream's whole internal array, which can be longer
                        // than the data. That is why the write is limited to bufferstream.Length.
                        byte[] strBytes = bufferstream.GetBuffer();
                        netstream.BeginWrite(strBytes, 0, Convert.ToInt32(bufferstream.Length), writeCallback, netstream);
                        Application.DoEvents();
                        Thread.Sleep(1);
                    }

                }
                catch (Exception e)
                {
                    Logger.Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Completes each BeginWrite from the send thread. A failed write is only logged, and the
        /// receive side notices the broken connection.
        /// </summary>
        private void writeCallback(IAsyncResult result)
        {
            try
            {
                ((NetworkStream)result.AsyncState).EndWrite(result);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Loop to receive data (listen or connect)
        /// </summary>
        private void recvThreadProc()
        {
            // Loops forever in one of two modes. In inbound mode it listens and serves one
            // accepted peer at a time. Otherwise it reads from whatever client connectButton
            // opened, sleeping 1 ms between tries. Exceptions, including the one Stop causes in a
            // blocked accept, are logged and the mode is chosen again.
            while (true)
            {
                try
                {
                    if (acceptInbound)
                    {
                        // The port-only TcpListener constructor listens on all local addresses.
                        server = new TcpListener(port);
                        server.Start();

                        while (acceptInbound == true)
                        {
                            // The next accept happens only after RecvPacket returns, that is,
                            // after the current peer's connection has ended.
                            client = server.AcceptTcpClient();
                            connectionTime = DateTime.Now;
                            // Re-checks the flag after a connection arrives, so a peer accepted
                            // after inbound mode was switched off is closed again.
                            if (acceptInbound == false)
                            {
                                client.Close();
                                break;
                            }
                            // Packets queued for an earlier session are dropped. The first thing
                            // sent to the new peer is this side's VERSION.
                            Queue.Synchronized(queue).Clear();
                            netstream = client.GetStream();
                            sendPacket(new MyPacket(MyPacket.CommandType.VERSION, Application.ProductVersion));
                            RecvPacket();
                        }
                        server.Stop();
                    }
                    else
                    {
                        RecvPacket();
                        Thread.Sleep(1);
                    }
                }
                catch (Exception e)
                {
                    Logger.Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Try to receive a MyPacket data type
        /// </summary>
        private void RecvPacket()
        {
            // Blocks on Deserialize for each packet until the connection ends. Any failure, such
            // as the peer closing or data that cannot be read, closes the client. That makes
            // Connected false, which ends the loop, and the state thread then reports offline.
            if (client == null)
                return;

            while (client.Connected)
            {
                try
                {
                    MyPacket packet = (MyPacket)formatter.Deserialize(netstream);
                    ShowPacket(packet);
                }
                catch (Exception e)
                {
                    Logger.Logger.Error(e);
                    client.Close();
                }
            }
        }

        /// <summary>
        /// Draws a line and sends it
        /// </summary>
        /// <param name="e">current event</param>
        private void ShowPoint(Point e)
        {
            // Works only during a stroke. It draws the segment from the previous point to the new
            // one, sends both endpoints with the current pen so the peer draws the same segment,
            // and then advances old.
            if (draw != drawState.NOTHING)
            {
                g.DrawLine(pen, e, old);
                MyPacket p = new MyPacket(e, old, pen);
                old = e;
                pictureBox.Invalidate();
                sendPacket(p);
            }
        }

        /// <summary>
        /// Draws the remote line
        /// </summary>
        /// <param name="e">a remote packet</param>
        private void ShowPacket(MyPacket e)
        {
            // Line packets are drawn with the pen that came in the packet, so the peer's colour
            // and width are reproduced. Command packets are dispatched below.
            if (e.isCommand == false)
            {
                //rajz, a tábla szálán, mint a helyi vonalak
                pictureBox.Invoke((MethodInvoker)delegate
                {
                    g.DrawLine(e.pen, e.a, e.b);
                    pictureBox.Invalidate();
                });
            }
            else
            {
                switch (e.command)
                {
                    case MyPacket.CommandType.CLEAR:
                        // bgColor is set first, and border and orientation are applied before
                        // clearing. That way clear(false) fills with the peer's colour and draws a
                        // matching page frame, and the false argument stops a CLEAR being sent
                        // back.
                        CleatPacket clearPacket = (CleatPacket)e.data;
                        bgColor = clearPacket.color;
                        setPageBorder(clearPacket.border);
                        setPageOrientation(clearPacket.portrait);
                        clear(false);
                        break;
                    // The sender transmits its whole bitmap, so it is drawn unscaled at the origin
                    // over the local one.
                    case MyPacket.CommandType.IMG_LOAD:                        
                        Bitmap b = (Bitmap)e.data;
                        pictureBox.Invoke((MethodInvoker)delegate
                        {
                            g.DrawImage(b, new Point(0, 0));
                            pictureBox.Invalidate();
                        });
                        break;
                    // On the receiving side, a test sheet is both drawn into the page frame and
                    // offered for printing.
                    case MyPacket.CommandType.IMG_LOAD_TEST_SHEET:
                        LoadTestSheet((Image)e.data);
                        PrintTestSheet((Image)e.data);
                        break;
                    case MyPacket.CommandType.CURSOR:
                        // The peer's window coordinates are rescaled to this window before the
                        // cursor image is moved.
                        CursorPacket cp = (CursorPacket)e.data;
                        setrCursor(TranslateCursorPacket(cp));
                        break;
                    case MyPacket.CommandType.HIDE_CURSOR:
                        hiderCursor();
                        break;
                    case MyPacket.CommandType.PAGE_PORTRAIT:
                        setPageOrientation((bool)e.data);
                        break;
                    case MyPacket.CommandType.PAGE_BORDER:
                        setPageBorder((bool)e.data);
                        break;
                    // Only the text before the first dot is compared, so "2.1.0" and "2.4.3" match
                    // while "2.1.0" and "3.0.0" disconnect. Before closing, it waits for the send
                    // queue to empty so that packets already queued still go out.
                    case MyPacket.CommandType.VERSION:
                        {
                            string remoteVersion = (string)e.data;
                            string remoteMajor = remoteVersion.Split('.')[0];
                            string thisMajor = Application.ProductVersion.Split('.')[0];
                            Logger.Logger.Info(String.Format("Távoli program verzió: {0}", remoteVersion));
                            if (remoteMajor.CompareTo(thisMajor) != 0)
                            {
                                while (Queue.Synchronized(queue).Count > 0)
                                {
                                    Application.DoEvents();
                                }
                                client.Close();
                                Logger.Logger.Error(String.Format("Nem megfelelő major verziók: {0} (helyi: {1})", remoteVersion, Application.ProductVersion));
                                MessageBox.Show("Inkompatibilis program verziók!\nA kapcsolat bontva!\n\nA helyes működéshez a major verziónak egyeznie kell!\n"+
                                    "Ellenőrizd, hogy a legfrissebb verzió van e telepítve!", "Hiba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                        break;
                    case MyPacket.CommandType.PING:
                        // The timestamp goes back unchanged, so the original sender can compute
                        // the round trip on its own clock.
                        sendPacket(new MyPacket(MyPacket.CommandType.PONG, e.data));
                        Logger.Logger.Debug("PONG reply sent");
                        break;
                    case MyPacket.CommandType.PONG:
                        {
                            // The timestamp is this side's own PING send time, echoed back by the
                            // peer, so the difference is a full round trip and does not depend on
                            // the peer's clock.
                            DateTime pingTime = (DateTime)e.data;
                            TimeSpan reply = (DateTime.Now - pingTime);
                            setReplyTime(reply);
                            Logger.Logger.Debug(String.Format("PONG received ({0}ms)", reply.TotalMilliseconds.ToString()));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps the text up to and including the first newline and replaces the rest. For example,
        /// "Connection time:\n0ms" with 42.5 ms becomes "Connection time:\n42.5ms".
        /// </summary>
        private void setReplyTime(TimeSpan st)
        {
            if (replyTime.InvokeRequired)
            {
                replyTime.Invoke(new setReplyTimeDelegate(setReplyTime), st);
            }
            else
            {
                replyTime.Text = replyTime.Text.Substring(0, replyTime.Text.IndexOf('\n')+1) + st.TotalMilliseconds.ToString() + "ms";
            }
        }

        private delegate void setReplyTimeDelegate(TimeSpan st);

        /// <summary>
        /// Handles both the form and the picture box. It draws during a mouse stroke. While online
        /// with cursor sending on, it sends the position only when both coordinates are multiples
        /// of three, together with the client size so the peer can rescale. For example, (300,150)
        /// is sent and (301,150) is not.
        /// </summary>
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (draw == drawState.MOUSE)
            {
                ShowPoint(TranslateMouseEvent(e));
            }
            if (sendCursor.Checked == true)
            {
                if (isOnline() == true)
                {
                    if (((e.X % 3) == 0) && ((e.Y % 3) == 0))
                    {
                        MyPacket m = new MyPacket(MyPacket.CommandType.CURSOR);                        
                        CursorPacket cp = new CursorPacket(new Point(e.X, e.Y), ClientRectangle.Size);
                        m.data = cp;
                        sendPacket(m);
                    }
                }
            }
        }

        /// <summary>
        /// A mouse stroke can start only when no pen stroke is in progress, so the two inputs never
        /// feed the same stroke.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (draw == drawState.NOTHING)
            {
                draw = drawState.MOUSE;
                old = TranslateMouseEvent(e);
            }
        }

        /// <summary>
        /// Ends only a mouse stroke, so releasing the mouse leaves a pen stroke running.
        /// </summary>
        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            if (draw == drawState.MOUSE)
            {
                draw = drawState.NOTHING;
            }
        }

        /// <summary>
        /// Exit app
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Exits only after the user confirms.
            if (MessageBox.Show("Biztos ki akarsz lépni a programból?", "Figyelmeztetés", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Logger.Logger.Info("*** A program kilép ***");
                Application.Exit();
            }
        }

        /// <summary>
        /// Clear image
        /// </summary>
        private void clear()
        {
            // A local clear is always sent to the peer as well.
            clear(true);
        }

        /// <summary>
        /// Clear image
        /// </summary>
        private void clear(Boolean sendCmd)
        {
            // Marshals to the picture box's thread when needed. It fills with bgColor and redraws
            // the page frame if the border is on. When sendCmd is true it sends a CLEAR with the
            // colour, the border flag and the orientation, so the peer can rebuild the same page.
            Logger.Logger.Debug("Clear");
            if (pictureBox.InvokeRequired)
            {
                pictureBox.Invoke(new clearDelegate(clear), sendCmd);
            }
            else
            {
                g.Clear(bgColor);
                if (pageBorder.Checked)
                {
                    drawPage();
                }
                pictureBox.Invalidate();
                if (sendCmd == true)
                {
                    MyPacket p = new MyPacket(MyPacket.CommandType.CLEAR);
                    CleatPacket cp = new CleatPacket();
                    cp.color = bgColor;
                    cp.border = pageBorder.Checked;
                    cp.portrait = Portrait.Checked;
                    p.data = cp;
                    sendPacket(p);
                }
            }
        }

        private delegate void clearDelegate(Boolean sendCmd);

        /// <summary>
        /// Uses the A4 size in millimetres, 210x297, swapped for landscape. Each millimetre is
        /// divided by 0.023090908 into pen units, and the top starts at pen y 1325. In portrait the
        /// corners come out as (290,1) and (989,991), and in landscape as (145,1) and (1134,701),
        /// at about 3.33 pixels per millimetre.
        /// </summary>
        private void calcPage(ref PointF a, ref PointF c)
        {
            int w, h;
            if (Portrait.Checked == true)
            {
                w = 210;
                h = 297;
            }
            else
            {
                w = 297;
                h = 210;
            }
            float mm = 0.023090908F;
            a = TranslatePenEvent(new PointF((float)(-(w / 2.0) / mm), 1325));
            c = TranslatePenEvent(new PointF((float)((w / 2.0) / mm), 1325 + h / mm));
        }

        /// <summary>
        /// Builds the other two corners from a and c, then draws a closed rectangle through five
        /// points, ending back at a, with a one-pixel red pen.
        /// </summary>
        private void drawPage()
        {
            PointF a = new PointF(), c = new PointF();
            calcPage(ref a, ref c);
            PointF b = new PointF(a.X, c.Y);
            PointF d = new PointF(c.X, a.Y);

            PointF[] p = { a, b, c, d, a };
            g.DrawLines(Pens.Red, p);
        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The form has KeyPreview on, so Escape toggles the right-hand panel even when a child
        /// control has focus. panel_VisibleChanged then hides or shows the debug panel with it.
        /// </summary>
        private void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)Keys.Escape:
                    panel.Visible = !panel.Visible;
                    break;
            }
        }

        /// <summary>
        /// Clear image
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Clearing sends a CLEAR to the peer too, which is why the user is asked first.
            if (MessageBox.Show("Biztos törlöd a táblát?", "Figyelmeztetés", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                clear();
            }
        }

        /// <summary>
        /// Enable/Disable pen mode
        /// </summary>
        private void pen_CheckedChanged(object sender, EventArgs e)
        {
            // The pen component is enabled or disabled to match the checkbox. The constructor
            // turns it on.
            pegasusPen.Enabled = enablePen.Checked;
        }

        /// <summary>
        /// Signal is low
        /// </summary>
        private void pegasusPen1_OnLowSignal(object sender, EventArgs e)
        {
            // Only turns SIG red. It goes green again on the next device connect.
            Logger.Logger.Debug("OnLowSignal");            
            signal.BackColor = Color.Red;
        }

        /// <summary>
        /// Battery status
        /// </summary>
        private void pegasusPen_OnBatteryStatus(object source, BatteryStatusEventArgs e)
        {
            // Battery reports are logged and change nothing else.
            switch (e.Status)
            {
                case BatteryStatus.BatteryLow:
                    Logger.Logger.Debug("OnBatteryStatus: Low");                    
                    break;
                case BatteryStatus.Normal:
                    Logger.Logger.Debug("OnBatteryStatus: Normal");                    
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Connect event (device is ready)
        /// </summary>
        private void pegasusPen_OnConnect(object sender, EventArgs e)
        {
            // Clears the log, turns SIG and CON green and enables the mode and position groups. It
            // writes the device's properties into the device box, then sets position Top and Pen
            // mode, which match the designer defaults of the radio buttons.
            logClear();
            Logger.Logger.Debug("OnConnect");
            signal.BackColor = Color.Green;
            connection.BackColor = Color.Green;
            modeGroup.Enabled = devicePositionGropup.Enabled = true;
            device.Clear();
            device.Text += "BatteryStatus: "+ pegasusPen.Device.BatteryStatus+"\n";
            device.Text += "DeviceAngle: " + pegasusPen.Device.DeviceAngle + "\n";
            device.Text += "DeviceOffset: " + pegasusPen.Device.DeviceOffset + "\n";
            device.Text += "DevicePosition: " + pegasusPen.Device.DevicePosition + "\n";
            device.Text += "Firmware: " + pegasusPen.Device.Firmware + "\n";
            device.Text += "MouseResolution: " + pegasusPen.Device.MouseResolution+ "\n";
            device.Text += "Port: " + pegasusPen.Device.Port + "\n";
            device.Text += "ProductID: " + pegasusPen.Device.ProductID + "\n";
            device.Text += "OrientationSupport: " + pegasusPen.Device.OrientationSupport + "\n";
            pegasusPen.Device.DevicePosition = Pegasus.Library.DevicePosition.Top;
            pegasusPen.Device.PenMode = Pegasus.Library.PenMode.Pen;
            Logger.Logger.Debug(device.Text);
        }

        /// <summary>
        /// Device is disconnected
        /// </summary>
        private void pegasusPen_OnDisconnect(object sender, EventArgs e)
        {
            // The mode and position groups are disabled again, so their handlers do not run while
            // there is no device.
            Logger.Logger.Debug("OnDisconnect");
            signal.BackColor = Color.Red;
            connection.BackColor = Color.Red;
            modeGroup.Enabled = devicePositionGropup.Enabled = false;
        }

        /// <summary>
        /// Mode changed
        /// </summary>
        private void pegasusPen_OnPenModeChange(object source, PenModeEventArgs e)
        {
            // When the device reports a mode different from the selected radio button,
            // mode_CheckedChanged is called to push the selected mode back to the device.
            switch (e.Mode)
            {
                case PenMode.Mouse:
                    Logger.Logger.Debug("OnPenModeChange: Mouse");                    
                    if (mouseMode.Checked != true)
                    {
                        Logger.Logger.Debug("OnPenModeChange: restore!");
                        mode_CheckedChanged(null, null);
                    }
                    break;
                case PenMode.Pen:
                    Logger.Logger.Debug("OnPenModeChange: Pen");
                    if (penMode.Checked != true)
                    {
                        Logger.Logger.Debug("OnPenModeChange: restore!");
                        mode_CheckedChanged(null, null);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Penpoint move (when pen is down)
        /// </summary>
        private void pegasusPen_OnPenMove(object source, PenEventArgs e)
        {
            // Pen movement draws only during a pen stroke that pegasusPen_OnPenDown started.
            if (draw == drawState.PEN)
            {
                ShowPoint(TranslatePenEvent(e));
            }
        }

        /// <summary>
        /// Pen up
        /// </summary>
        private void pegasusPen_OnPenUp(object source, PenEventArgs e)
        {
            // Ends a pen stroke and leaves a mouse stroke untouched.
            if (draw == drawState.PEN)
            {
                draw = drawState.NOTHING;
            }
        }

        /// <summary>
        /// Pen down
        /// </summary>
        private void pegasusPen_OnPenDown(object source, PenEventArgs e)
        {
            // Starts a pen stroke only when nothing is being drawn, and records its first point in
            // bitmap pixels.
            if (draw == drawState.NOTHING)
            {
                draw = drawState.PEN;
                old = TranslatePenEvent(e);
            }
        }

        /// <summary>
        /// Change coordinates
        /// </summary>
        private Point TranslatePenEvent(PenEventArgs e)
        {
            // Converts the event coordinates to a PointF and uses the shared conversion.
            return TranslatePenEvent(new PointF(e.x, e.y));
        }

        /// <summary>
        /// Change coordinates
        /// HACK: correction
        /// </summary>
        private Point TranslatePenEvent(PointF e)
        {
            // Thirteen pen units make one pixel. Pen x = 0 lands on the bitmap's horizontal
            // centre, and the result is shifted 100 pixels up. For example, (0,1300) gives
            // (640,0), and (100,100) gives (647,−92), because the int cast truncates toward zero.
            double x, y;
            Point p;

            x = img.Width / 2.0 + e.X/13.0 - 0;
            y = e.Y/13.0 - 100;
            p = new Point((int)x, (int)y);
            return p;
        }

        /// <summary>
        /// Change coordinates
        /// </summary>
        private Point TranslateMouseEvent(MouseEventArgs e)
        {
            // Scales window client coordinates to the bitmap proportionally. For example, in a
            // 640x512 client area, (100,50) becomes (200,100). Convert.ToInt32 rounds to the
            // nearest integer.
            int x = e.X;
            int y = e.Y;
            double w = img.Width;
            double h = img.Height;
            double wt = w / ClientRectangle.Width;
            double ht = h / ClientRectangle.Height;
            Point p = new Point(Convert.ToInt32(x * wt), Convert.ToInt32(y * ht));
            return p;
        }

        /// <summary>
        /// Change coordinates
        /// </summary>
        private Point TranslateCursorPacket(CursorPacket e)
        {
            // Scales the sender's coordinates by the ratio between the two client sizes, then adds
            // 5 to y. For example, a sender at 1000x800 reporting (500,400) becomes (750,505) on a
            // 1500x1000 receiver.
            double xt, yt;
            Point p;
            xt = (double)ClientRectangle.Width / e.size.Width;
            yt = (double)ClientRectangle.Height / e.size.Height;
            //the visible cursor position is a little lower
            p = new Point(Convert.ToInt32(e.point.X * xt), Convert.ToInt32(e.point.Y * yt)+5);
            return p;
        }

        /// <summary>
        /// Select new color
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current colour. A new colour is saved to the settings and
            // applies to the following segments, each of which carries the pen to the peer.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = pen.Color;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                pen.Color = dlg.Color;
                Properties.Settings.Default.penColor = dlg.Color;
                Properties.Settings.Default.Save();
                Logger.Logger.Debug("new color " + dlg.Color.ToString());
            }
        }

        /// <summary>
        /// Change line width
        /// </summary>
        private void width_ValueChanged(object sender, EventArgs e)
        {
            // Applies the new width to the pen and saves it on every change. width_KeyPress also
            // calls this, so typed digits take effect.
            pen.Width = (float)width.Value;
            Properties.Settings.Default.lineWidth = width.Value;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Clear log
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            logClear();
        }

        /// <summary>
        /// Change mode
        /// </summary>
        private void mode_CheckedChanged(object sender, EventArgs e)
        {
            // Both mode radio buttons call this, and so does pegasusPen_OnPenModeChange with null
            // arguments. Without a connected device it does nothing. Otherwise it sets the device
            // to Pen or Mouse to match penMode.
            if (pegasusPen.Device == null)
            {
                Logger.Logger.Debug("pegasusPen.Device == null is true");                
                return;
            }
            if (pegasusPen.Device.PenMode == Pegasus.Library.PenMode.Pen && penMode.Checked == true)
            {
                return; //így tudom visszaállítani 2x checkbox állapotváltozásnál
            }
            if (penMode.Checked == true)
            {
                pegasusPen.Device.PenMode = Pegasus.Library.PenMode.Pen;
            }
            else
            {
                pegasusPen.Device.PenMode = Pegasus.Library.PenMode.Mouse;
            }
        }

        /// <summary>
        /// Change background
        /// </summary>
        private void bgColor_button_Click(object sender, EventArgs e)
        {
            // The colour changes only if a colour is chosen and the clear is confirmed. clear()
            // then repaints with it and sends it to the peer in the CLEAR packet.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = bgColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (MessageBox.Show("Biztos törlöd a táblát?", "Figyelmeztetés", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    bgColor = dlg.Color;
                    Properties.Settings.Default.bgColor = dlg.Color;
                    Properties.Settings.Default.Save();
                    Logger.Logger.Debug("bgColor " + dlg.Color.ToString());
                    clear();
                }
            }
        }

        /// <summary>
        /// Load image
        /// </summary>
        private void loadButton_Click(object sender, EventArgs e)
        {
            // Draws the JPEG either stretched over the whole bitmap or at its natural size at the
            // origin, and releases the file image. It then sends a clone of the whole bitmap, so
            // the peer gets the combined result and the queued copy does not change when later
            // strokes are drawn.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Logger.Logger.Debug("Load " + ofd.FileName);
                Image loaded = Image.FromFile(ofd.FileName);
                if (StretchImage.Checked == true)
                {
                    g.DrawImage(loaded, 0, 0, img.Width, img.Height);
                }
                else
                {
                    g.DrawImage(loaded, 0, 0);
                }
                loaded.Dispose();
                pictureBox.Invalidate();
                MyPacket p = new MyPacket(MyPacket.CommandType.IMG_LOAD);
                p.data = img.Clone();
                sendPacket(p);
            }
        }

        /// <summary>
        /// Save image
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            // Writes the current bitmap as a JPEG. A failure is logged and shown to the user.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                Logger.Logger.Debug("Save " + sfd.FileName);
                try
                {
                    img.Save(sfd.FileName, ImageFormat.Jpeg);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error(ex);
                    MessageBox.Show("A mentés nem sikerült!\n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// All three position radio buttons share this handler. It sets the device position from
        /// whichever one is checked. The group is disabled until the device connects, so Device is
        /// present when this runs.
        /// </summary>
        private void DPRight_Click(object sender, EventArgs e)
        {
            if (DPTop.Checked == true)
            {
                pegasusPen.Device.DevicePosition = Pegasus.Library.DevicePosition.Top;
            }
            if (DPLeft.Checked == true)
            {
                pegasusPen.Device.DevicePosition = Pegasus.Library.DevicePosition.Left;
            }
            if (DPRight.Checked == true)
            {
                pegasusPen.Device.DevicePosition = Pegasus.Library.DevicePosition.Right;
            }
            Logger.Logger.Debug("DevicePosition " + pegasusPen.Device.DevicePosition);
        }

        /// <summary>
        /// While connected, this closes the connection after confirmation. Otherwise it clears the
        /// queue, connects synchronously to port 1987 on the typed host, and sends this side's
        /// VERSION first. Only a SocketException is caught here.
        /// </summary>
        private void connectButton_Click(object sender, EventArgs e)
        {
            if ((client != null) && (client.Connected == true))
            {
                if (MessageBox.Show("A kapcsolat bontása után megszűnik a távoli féllel való együttműködés!\nBiztos bontani akarod a kapcsolatot?", "Figyelmeztetés", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    client.Close();
                    acceptInboundConnection.Enabled = true;
                }
            }
            else
            {
                try
                {
                    Queue.Synchronized(queue).Clear();
                    // The receiving thread reads netstream as soon as client is set.
                    TcpClient connected = new TcpClient(remoteHost.Text, port);
                    netstream = connected.GetStream();
                    client = connected;
                    acceptInboundConnection.Enabled = false;
                    connectionTime = DateTime.Now;
                    sendPacket(new MyPacket(MyPacket.CommandType.VERSION, Application.ProductVersion));
                }
                catch (SocketException ex)
                {
                    Logger.Logger.Error(ex);
                    acceptInboundConnection.Enabled = true;
                    MessageBox.Show("A kapcsolódás sikertelen volt!", "Kapcsolódás sikertelen");
                }
            }
        }

        private void acceptInboundConnection_CheckedChanged(object sender, EventArgs e)
        {
            // The setting is saved immediately. Turning inbound off stops the listener, which ends
            // the receive thread's blocking accept with an exception and moves it to the outgoing
            // mode.
            acceptInbound = acceptInboundConnection.Checked;
            Properties.Settings.Default.AcceptInbound = acceptInboundConnection.Checked;
            Properties.Settings.Default.Save();
            connectButton.Enabled = !acceptInbound;
            remoteHost.Enabled = !acceptInbound;
            if (acceptInbound == false)
            {
                if (server != null)
                {
                    server.Stop();
                }
            }
        }

        private void windowStateButton_Click(object sender, EventArgs e)
        {
            // Switches between borderless maximized and a tool window 600 pixels high whose width
            // follows the bitmap's aspect ratio: 600 × 1280 / 1024 = 750. The window is hidden
            // while it goes back to maximized.
            if (WindowState == FormWindowState.Maximized)
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                WindowState = FormWindowState.Normal;
                int height = 600;
                int width = (int)(height * ((double)img.Width / img.Height));
                // The chained assignment sets Size first and then ClientSize, both to 750x600.
                ClientSize = Size = new Size(width, height);
            }
            else
            {
                Hide();
                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Maximized;
                Show();
            }
        }

        private void width_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each key press re-applies the current value through the change handler.
            width_ValueChanged(sender, e);
        }

        private void sendCursor_CheckedChanged(object sender, EventArgs e)
        {
            // Turning cursor sending off tells the peer to hide the cursor. Turning it back on
            // sends nothing until the next mouse move that qualifies.
            if (sendCursor.Checked == false)
            {
                sendPacket(new MyPacket(MyPacket.CommandType.HIDE_CURSOR));
            }
        }

        private void showDebugPanel_CheckedChanged(object sender, EventArgs e)
        {
            // The debug panel follows the checkbox.
            debugPanel.Visible = showDebugPanel.Checked;
        }

        private void panel_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the right panel with Escape also hides the debug panel. Showing the right
            // panel again brings the debug panel back only if its checkbox is checked.
            debugPanel.Visible = (showDebugPanel.Checked == true) && panel.Visible;
        }

        private void Portrait_CheckedChanged(object sender, EventArgs e)
        {
            // Sends PAGE_PORTRAIT only for changes made by the user. Landscape has no handler of
            // its own, but clicking it unchecks Portrait, which raises this handler.
            if (Portrait.Enabled == true)
            {
                MyPacket m = new MyPacket(MyPacket.CommandType.PAGE_PORTRAIT);
                m.data = Portrait.Checked;
                sendPacket(m);
            }
        }

        /// <summary>
        /// Sends PAGE_BORDER only while the checkbox is enabled, so a change applied by
        /// setPageBorder is not echoed back.
        /// </summary>
        private void pageBorder_CheckedChanged(object sender, EventArgs e)
        {
            if (pageBorder.Enabled == true)
            {
                MyPacket m = new MyPacket(MyPacket.CommandType.PAGE_BORDER);
                m.data = pageBorder.Checked;
                sendPacket(m);
            }
            
        }
        /// <summary>
        /// Add packet to send queue
        /// </summary>
        /// <param name="packet">the packet to send</param>
        private void sendPacket(MyPacket packet)
        {
            // Packets created while offline are dropped, not kept, so nothing builds up before a
            // connection exists.
            if (isOnline() == true)
            {
                Queue.Synchronized(queue).Enqueue(packet);
            }
        }

        private void FenmeNix_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marshals to the picture box's thread when needed. It draws the sheet stretched into the
        /// page frame from calcPage, starting one pixel inside the top-left corner and ending at
        /// the opposite corner. The aspect ratio is only logged.
        /// </summary>
        private void LoadTestSheet(Image testSheet)
        {
            if (pictureBox.InvokeRequired)
            {
                pictureBox.Invoke(new LoadTestSheetDelegate(LoadTestSheet), testSheet);
            }
            else
            {
                PointF a = new PointF(), c = new PointF();
                calcPage(ref a, ref c);
                float ratio = (float)testSheet.Height / testSheet.Width;
                Logger.Logger.Debug(ratio.ToString());

                g.DrawImage(testSheet, a.X + 1, a.Y + 1, c.X - a.X - 1, c.Y - a.Y - 1);
                pictureBox.Invalidate();
            }
        }

        /// <summary>
        /// Keeps the image in print for the PrintPage handler, sets landscape from the radio button
        /// and prints only if the dialog is confirmed.
        /// </summary>
        private void PrintTestSheet(Image testSheet)
        {
            Logger.Logger.Debug("Nyomtatás");
            print = testSheet;
            System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument();
            doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.Document_PrintPage);
            doc.DefaultPageSettings.Landscape = Landscape.Checked;
            doc.DocumentName = "FenmeNix";
            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                dlg.Document.Print();
            }
        }

        /// <summary>
        /// Stretches the stored image over the full page bounds.
        /// </summary>
        private void Document_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(print, 0, 0, e.PageBounds.Width, e.PageBounds.Height);
        }

        private delegate void LoadTestSheetDelegate(Image testSheet);

        /// <summary>
        /// The local img hides the bitmap field. The sheet is drawn, a clone is queued because the
        /// original is disposed straight afterwards, and printing happens before the dispose
        /// because the PrintPage handler reads it.
        /// </summary>
        private void loadTestSheedButton_Click(object sender, EventArgs e)
        {
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                Logger.Logger.Debug("LoadTestSheet " + ofd.FileName);
                Image img = Image.FromFile(ofd.FileName);
                LoadTestSheet(img);
                MyPacket p = new MyPacket(MyPacket.CommandType.IMG_LOAD_TEST_SHEET);
                p.data = img.Clone();
                sendPacket(p);
                PrintTestSheet(img);
                img.Dispose();
            }
        }

        private void LogLevel_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the group's visibility changes, the radio buttons are set to match the
            // logger's current level.
            DebugLogLevel.Checked = Logger.Logger.logLevel == Logger.Logger.MessageTypes.Debug;
            ErrorLogLevel.Checked = Logger.Logger.logLevel == Logger.Logger.MessageTypes.Error;
            InfoLogLevel.Checked = Logger.Logger.logLevel == Logger.Logger.MessageTypes.Info;
            WarningLogLevel.Checked = Logger.Logger.logLevel == Logger.Logger.MessageTypes.Warning;
        }

        /// <summary>
        /// Each of the four log-level radio buttons sets the logger's level to its own level.
        /// </summary>
        private void DebugLogLevel_CheckedChanged(object sender, EventArgs e)
        {
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Debug;
        }

        private void InfoLogLevel_CheckedChanged(object sender, EventArgs e)
        {
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Info;
        }

        private void WarningLogLevel_CheckedChanged(object sender, EventArgs e)
        {
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Warning;
        }

        private void ErrorLogLevel_CheckedChanged(object sender, EventArgs e)
        {
            Logger.Logger.logLevel = Logger.Logger.MessageTypes.Error;
        }

        private void remoteHost_TextChanged(object sender, EventArgs e)
        {
            // Every edit of the host box is saved to the settings at once.
            Properties.Settings.Default.RemoteHost = remoteHost.Text;
            Properties.Settings.Default.Save();
        }

        private void remoteHost_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the box selects the whole address, so it can be replaced by typing.
            remoteHost.SelectAll();
        }

        private void remoteHost_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in the host box runs the Connect button handler with a null event
            // argument.
            if (e.KeyChar == (char)Keys.Enter)
            {
                connectButton_Click(connectButton, null);
            }
        }
    }
}
