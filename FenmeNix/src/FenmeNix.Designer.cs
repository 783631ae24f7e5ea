namespace FenmeNix
{
    partial class FenmeNix
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FenmeNix));
            this.pegasusPen = new Pegasus.Components.PegasusPen(this.components);
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.device = new System.Windows.Forms.RichTextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.debugPanel = new System.Windows.Forms.Panel();
            this.replyTime = new System.Windows.Forms.Label();
            this.LogLevel = new System.Windows.Forms.GroupBox();
            this.ErrorLogLevel = new System.Windows.Forms.RadioButton();
            this.WarningLogLevel = new System.Windows.Forms.RadioButton();
            this.InfoLogLevel = new System.Windows.Forms.RadioButton();
            this.DebugLogLevel = new System.Windows.Forms.RadioButton();
            this.panel = new System.Windows.Forms.Panel();
            this.loadTestSheedButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.copyrightInfoPanel = new System.Windows.Forms.Label();
            this.width = new System.Windows.Forms.NumericUpDown();
            this.pageGroup = new System.Windows.Forms.GroupBox();
            this.pageBorder = new System.Windows.Forms.CheckBox();
            this.Portrait = new System.Windows.Forms.RadioButton();
            this.Landscape = new System.Windows.Forms.RadioButton();
            this.StretchImage = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bgColor_button = new System.Windows.Forms.Button();
            this.statusGroup = new System.Windows.Forms.GroupBox();
            this.online = new System.Windows.Forms.Button();
            this.signal = new System.Windows.Forms.Button();
            this.connection = new System.Windows.Forms.Button();
            this.brushGroup = new System.Windows.Forms.GroupBox();
            this.showDebugPanel = new System.Windows.Forms.CheckBox();
            this.sendCursor = new System.Windows.Forms.CheckBox();
            this.enablePen = new System.Windows.Forms.CheckBox();
            this.windowStateButton = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.upTime = new System.Windows.Forms.Label();
            this.localIP = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.acceptInboundConnection = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.remoteHost = new System.Windows.Forms.TextBox();
            this.connectButton = new System.Windows.Forms.Button();
            this.devicePositionGropup = new System.Windows.Forms.GroupBox();
            this.DPLeft = new System.Windows.Forms.RadioButton();
            this.DPRight = new System.Windows.Forms.RadioButton();
            this.DPTop = new System.Windows.Forms.RadioButton();
            this.loadButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.colorButton = new System.Windows.Forms.Button();
            this.modeGroup = new System.Windows.Forms.GroupBox();
            this.mouseMode = new System.Windows.Forms.RadioButton();
            this.penMode = new System.Windows.Forms.RadioButton();
            this.closeButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.debugPanel.SuspendLayout();
            this.LogLevel.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.width)).BeginInit();
            this.pageGroup.SuspendLayout();
            this.statusGroup.SuspendLayout();
            this.brushGroup.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.devicePositionGropup.SuspendLayout();
            this.modeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pegasusPen
            // 
            this.pegasusPen.Enabled = false;
            this.pegasusPen.Saved = false;
            this.pegasusPen.OnPenUp += new Pegasus.Library.PenEventDelegate(this.pegasusPen_OnPenUp);
            this.pegasusPen.OnPenModeChange += new Pegasus.Library.PenModeDelegate(this.pegasusPen_OnPenModeChange);
            this.pegasusPen.OnPenDown += new Pegasus.Library.PenEventDelegate(this.pegasusPen_OnPenDown);
            this.pegasusPen.OnBatteryStatus += new Pegasus.Library.BatteryStatusDelegate(this.pegasusPen_OnBatteryStatus);
            this.pegasusPen.OnDisconnect += new System.EventHandler(this.pegasusPen_OnDisconnect);
            this.pegasusPen.OnLowSignal += new System.EventHandler(this.pegasusPen1_OnLowSignal);
            this.pegasusPen.OnConnect += new System.EventHandler(this.pegasusPen_OnConnect);
            this.pegasusPen.OnPenMove += new Pegasus.Library.PenEventDelegate(this.pegasusPen_OnPenMove);
            // 
            // richTextBox
            // 
            this.richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.richTextBox.Location = new System.Drawing.Point(3, 3);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(274, 378);
            this.richTextBox.TabIndex = 9;
            this.richTextBox.Text = "";
            // 
            // device
            // 
            this.device.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.device.Location = new System.Drawing.Point(3, 420);
            this.device.Name = "device";
            this.device.ReadOnly = true;
            this.device.Size = new System.Drawing.Size(171, 168);
            this.device.TabIndex = 11;
            this.device.Text = "";
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button3.Location = new System.Drawing.Point(3, 387);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(53, 23);
            this.button3.TabIndex = 10;
            this.button3.Text = "CLEAR";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // debugPanel
            // 
            this.debugPanel.Controls.Add(this.replyTime);
            this.debugPanel.Controls.Add(this.LogLevel);
            this.debugPanel.Controls.Add(this.richTextBox);
            this.debugPanel.Controls.Add(this.device);
            this.debugPanel.Controls.Add(this.button3);
            this.debugPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.debugPanel.Location = new System.Drawing.Point(0, 0);
            this.debugPanel.Name = "debugPanel";
            this.debugPanel.Size = new System.Drawing.Size(280, 600);
            this.debugPanel.TabIndex = 2;
            // 
            // replyTime
            // 
            this.replyTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.replyTime.AutoSize = true;
            this.replyTime.Location = new System.Drawing.Point(183, 547);
            this.replyTime.Name = "replyTime";
            this.replyTime.Size = new System.Drawing.Size(86, 26);
            this.replyTime.TabIndex = 13;
            this.replyTime.Text = "Connection time:\r\n0ms";
            // 
            // LogLevel
            // 
            this.LogLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LogLevel.Controls.Add(this.ErrorLogLevel);
            this.LogLevel.Controls.Add(this.WarningLogLevel);
            this.LogLevel.Controls.Add(this.InfoLogLevel);
            this.LogLevel.Controls.Add(this.DebugLogLevel);
            this.LogLevel.Location = new System.Drawing.Point(186, 411);
            this.LogLevel.Name = "LogLevel";
            this.LogLevel.Size = new System.Drawing.Size(82, 115);
            this.LogLevel.TabIndex = 12;
            this.LogLevel.TabStop = false;
            this.LogLevel.Text = "LogLevel";
            this.LogLevel.VisibleChanged += new System.EventHandler(this.LogLevel_VisibleChanged);
            // 
            // ErrorLogLevel
            // 
            this.ErrorLogLevel.AutoSize = true;
            this.ErrorLogLevel.Location = new System.Drawing.Point(6, 89);
            this.ErrorLogLevel.Name = "ErrorLogLevel";
            this.ErrorLogLevel.Size = new System.Drawing.Size(47, 17);
            this.ErrorLogLevel.TabIndex = 3;
            this.ErrorLogLevel.TabStop = true;
            this.ErrorLogLevel.Text = "Error";
            this.ErrorLogLevel.UseVisualStyleBackColor = true;
            this.ErrorLogLevel.CheckedChanged += new System.EventHandler(this.ErrorLogLevel_CheckedChanged);
            // 
            // WarningLogLevel
            // 
            this.WarningLogLevel.AutoSize = true;
            this.WarningLogLevel.Location = new System.Drawing.Point(6, 65);
            this.WarningLogLevel.Name = "WarningLogLevel";
            this.WarningLogLevel.Size = new System.Drawing.Size(65, 17);
            this.WarningLogLevel.TabIndex = 2;
            this.WarningLogLevel.TabStop = true;
            this.WarningLogLevel.Text = "Warning";
            this.WarningLogLevel.UseVisualStyleBackColor = true;
            this.WarningLogLevel.CheckedChanged += new System.EventHandler(this.WarningLogLevel_CheckedChanged);
            // 
            // InfoLogLevel
            // 
            this.InfoLogLevel.AutoSize = true;
            this.InfoLogLevel.Location = new System.Drawing.Point(6, 42);
            this.InfoLogLevel.Name = "InfoLogLevel";
            this.InfoLogLevel.Size = new System.Drawing.Size(43, 17);
            this.InfoLogLevel.TabIndex = 1;
            this.InfoLogLevel.TabStop = true;
            this.InfoLogLevel.Text = "Info";
            this.InfoLogLevel.UseVisualStyleBackColor = true;
            this.InfoLogLevel.CheckedChanged += new System.EventHandler(this.InfoLogLevel_CheckedChanged);
            // 
            // DebugLogLevel
            // 
            this.DebugLogLevel.AutoSize = true;
            this.DebugLogLevel.Location = new System.Drawing.Point(6, 19);
            this.DebugLogLevel.Name = "DebugLogLevel";
            this.DebugLogLevel.Size = new System.Drawing.Size(57, 17);
            this.DebugLogLevel.TabIndex = 0;
            this.DebugLogLevel.TabStop = true;
            this.DebugLogLevel.Text = "Debug";
            this.DebugLogLevel.UseVisualStyleBackColor = true;
            this.DebugLogLevel.CheckedChanged += new System.EventHandler(this.DebugLogLevel_CheckedChanged);
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.Gainsboro;
            this.panel.BackgroundImage = global::FenmeNix.Properties.Resources.images_background_img2a;
            this.panel.Controls.Add(this.loadTestSheedButton);
            this.panel.Controls.Add(this.label2);
            this.panel.Controls.Add(this.copyrightInfoPanel);
            this.panel.Controls.Add(this.width);
            this.panel.Controls.Add(this.pageGroup);
            this.panel.Controls.Add(this.label1);
            this.panel.Controls.Add(this.bgColor_button);
            this.panel.Controls.Add(this.statusGroup);
            this.panel.Controls.Add(this.brushGroup);
            this.panel.Controls.Add(this.windowStateButton);
            this.panel.Controls.Add(this.groupBox2);
            this.panel.Controls.Add(this.devicePositionGropup);
            this.panel.Controls.Add(this.loadButton);
            this.panel.Controls.Add(this.saveButton);
            this.panel.Controls.Add(this.colorButton);
            this.panel.Controls.Add(this.modeGroup);
            this.panel.Controls.Add(this.closeButton);
            this.panel.Controls.Add(this.clearButton);
            this.panel.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel.Location = new System.Drawing.Point(493, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(257, 600);
            this.panel.TabIndex = 1;
            this.panel.VisibleChanged += new System.EventHandler(this.panel_VisibleChanged);
            // 
            // loadTestSheedButton
            // 
            this.loadTestSheedButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadTestSheedButton.BackColor = System.Drawing.Color.LightGray;
            this.loadTestSheedButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.loadTestSheedButton.Location = new System.Drawing.Point(92, 488);
            this.loadTestSheedButton.Name = "loadTestSheedButton";
            this.loadTestSheedButton.Size = new System.Drawing.Size(75, 23);
            this.loadTestSheedButton.TabIndex = 30;
            this.loadTestSheedButton.Text = "Feladatlap";
            this.loadTestSheedButton.UseVisualStyleBackColor = false;
            this.loadTestSheedButton.Click += new System.EventHandler(this.loadTestSheedButton_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(0, 514);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(257, 33);
            this.label2.TabIndex = 15;
            this.label2.Text = "(Eltüntetés/Megjelenítés: ESC)";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // copyrightInfoPanel
            // 
            this.copyrightInfoPanel.BackColor = System.Drawing.Color.Transparent;
            this.copyrightInfoPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.copyrightInfoPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.copyrightInfoPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.copyrightInfoPanel.ForeColor = System.Drawing.Color.Black;
            this.copyrightInfoPanel.Location = new System.Drawing.Point(0, 547);
            this.copyrightInfoPanel.Name = "copyrightInfoPanel";
            this.copyrightInfoPanel.Size = new System.Drawing.Size(257, 53);
            this.copyrightInfoPanel.TabIndex = 29;
            this.copyrightInfoPanel.Text = "copyrightInfoPanel";
            this.copyrightInfoPanel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // width
            // 
            this.width.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.width.Location = new System.Drawing.Point(10, 403);
            this.width.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.width.Name = "width";
            this.width.Size = new System.Drawing.Size(62, 20);
            this.width.TabIndex = 7;
            this.width.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.width.ValueChanged += new System.EventHandler(this.width_ValueChanged);
            this.width.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.width_KeyPress);
            // 
            // pageGroup
            // 
            this.pageGroup.BackColor = System.Drawing.Color.Transparent;
            this.pageGroup.Controls.Add(this.pageBorder);
            this.pageGroup.Controls.Add(this.Portrait);
            this.pageGroup.Controls.Add(this.Landscape);
            this.pageGroup.Controls.Add(this.StretchImage);
            this.pageGroup.Location = new System.Drawing.Point(10, 275);
            this.pageGroup.Name = "pageGroup";
            this.pageGroup.Size = new System.Drawing.Size(108, 109);
            this.pageGroup.TabIndex = 28;
            this.pageGroup.TabStop = false;
            this.pageGroup.Text = "Lap";
            // 
            // pageBorder
            // 
            this.pageBorder.AutoSize = true;
            this.pageBorder.Checked = true;
            this.pageBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pageBorder.Location = new System.Drawing.Point(6, 86);
            this.pageBorder.Name = "pageBorder";
            this.pageBorder.Size = new System.Drawing.Size(51, 17);
            this.pageBorder.TabIndex = 3;
            this.pageBorder.Text = "Keret";
            this.pageBorder.UseVisualStyleBackColor = true;
            this.pageBorder.CheckedChanged += new System.EventHandler(this.pageBorder_CheckedChanged);
            // 
            // Portrait
            // 
            this.Portrait.AutoSize = true;
            this.Portrait.Checked = true;
            this.Portrait.Location = new System.Drawing.Point(6, 18);
            this.Portrait.Name = "Portrait";
            this.Portrait.Size = new System.Drawing.Size(42, 17);
            this.Portrait.TabIndex = 2;
            this.Portrait.TabStop = true;
            this.Portrait.Text = "Álló";
            this.Portrait.UseVisualStyleBackColor = true;
            this.Portrait.CheckedChanged += new System.EventHandler(this.Portrait_CheckedChanged);
            // 
            // Landscape
            // 
            this.Landscape.AutoSize = true;
            this.Landscape.Location = new System.Drawing.Point(6, 40);
            this.Landscape.Name = "Landscape";
            this.Landscape.Size = new System.Drawing.Size(55, 17);
            this.Landscape.TabIndex = 1;
            this.Landscape.Text = "Fekvő";
            this.Landscape.UseVisualStyleBackColor = true;
            // 
            // StretchImage
            // 
            this.StretchImage.AutoSize = true;
            this.StretchImage.Checked = true;
            this.StretchImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.StretchImage.Location = new System.Drawing.Point(6, 64);
            this.StretchImage.Name = "StretchImage";
            this.StretchImage.Size = new System.Drawing.Size(81, 17);
            this.StretchImage.TabIndex = 0;
            this.StretchImage.Text = "Kép nyújtás";
            this.StretchImage.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(7, 387);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Toll vastagság:";
            // 
            // bgColor_button
            // 
            this.bgColor_button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bgColor_button.BackColor = System.Drawing.Color.LightGray;
            this.bgColor_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bgColor_button.Location = new System.Drawing.Point(173, 430);
            this.bgColor_button.Name = "bgColor_button";
            this.bgColor_button.Size = new System.Drawing.Size(75, 23);
            this.bgColor_button.TabIndex = 16;
            this.bgColor_button.Text = "Háttér";
            this.bgColor_button.UseVisualStyleBackColor = false;
            this.bgColor_button.Click += new System.EventHandler(this.bgColor_button_Click);
            // 
            // statusGroup
            // 
            this.statusGroup.Controls.Add(this.online);
            this.statusGroup.Controls.Add(this.signal);
            this.statusGroup.Controls.Add(this.connection);
            this.statusGroup.Location = new System.Drawing.Point(10, 3);
            this.statusGroup.Name = "statusGroup";
            this.statusGroup.Size = new System.Drawing.Size(238, 51);
            this.statusGroup.TabIndex = 27;
            this.statusGroup.TabStop = false;
            this.statusGroup.Text = "Státusz";
            // 
            // online
            // 
            this.online.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.online.BackColor = System.Drawing.Color.Red;
            this.online.Enabled = false;
            this.online.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.online.Location = new System.Drawing.Point(191, 19);
            this.online.Name = "online";
            this.online.Size = new System.Drawing.Size(41, 23);
            this.online.TabIndex = 23;
            this.online.Text = "ONL";
            this.online.UseVisualStyleBackColor = false;
            // 
            // signal
            // 
            this.signal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.signal.BackColor = System.Drawing.Color.Red;
            this.signal.Enabled = false;
            this.signal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.signal.Location = new System.Drawing.Point(9, 19);
            this.signal.Name = "signal";
            this.signal.Size = new System.Drawing.Size(41, 23);
            this.signal.TabIndex = 19;
            this.signal.Text = "SIG";
            this.signal.UseVisualStyleBackColor = false;
            // 
            // connection
            // 
            this.connection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.connection.BackColor = System.Drawing.Color.Red;
            this.connection.Enabled = false;
            this.connection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.connection.Location = new System.Drawing.Point(99, 19);
            this.connection.Name = "connection";
            this.connection.Size = new System.Drawing.Size(41, 23);
            this.connection.TabIndex = 20;
            this.connection.Text = "CON";
            this.connection.UseVisualStyleBackColor = false;
            // 
            // brushGroup
            // 
            this.brushGroup.BackColor = System.Drawing.Color.Transparent;
            this.brushGroup.Controls.Add(this.showDebugPanel);
            this.brushGroup.Controls.Add(this.sendCursor);
            this.brushGroup.Controls.Add(this.enablePen);
            this.brushGroup.Location = new System.Drawing.Point(140, 275);
            this.brushGroup.Name = "brushGroup";
            this.brushGroup.Size = new System.Drawing.Size(108, 88);
            this.brushGroup.TabIndex = 26;
            this.brushGroup.TabStop = false;
            this.brushGroup.Text = "Egyéb";
            // 
            // showDebugPanel
            // 
            this.showDebugPanel.AutoSize = true;
            this.showDebugPanel.Checked = true;
            this.showDebugPanel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showDebugPanel.Location = new System.Drawing.Point(6, 65);
            this.showDebugPanel.Name = "showDebugPanel";
            this.showDebugPanel.Size = new System.Drawing.Size(85, 17);
            this.showDebugPanel.TabIndex = 29;
            this.showDebugPanel.Text = "Hibakeresés";
            this.showDebugPanel.UseVisualStyleBackColor = true;
            this.showDebugPanel.CheckedChanged += new System.EventHandler(this.showDebugPanel_CheckedChanged);
            // 
            // sendCursor
            // 
            this.sendCursor.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sendCursor.AutoSize = true;
            this.sendCursor.BackColor = System.Drawing.Color.Transparent;
            this.sendCursor.Checked = true;
            this.sendCursor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sendCursor.Location = new System.Drawing.Point(6, 19);
            this.sendCursor.Name = "sendCursor";
            this.sendCursor.Size = new System.Drawing.Size(88, 17);
            this.sendCursor.TabIndex = 25;
            this.sendCursor.Text = "Egér mutatás";
            this.sendCursor.UseVisualStyleBackColor = false;
            this.sendCursor.CheckedChanged += new System.EventHandler(this.sendCursor_CheckedChanged);
            // 
            // enablePen
            // 
            this.enablePen.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.enablePen.AutoSize = true;
            this.enablePen.BackColor = System.Drawing.Color.Transparent;
            this.enablePen.Location = new System.Drawing.Point(6, 42);
            this.enablePen.Name = "enablePen";
            this.enablePen.Size = new System.Drawing.Size(43, 17);
            this.enablePen.TabIndex = 8;
            this.enablePen.Text = "Toll";
            this.enablePen.UseVisualStyleBackColor = false;
            this.enablePen.CheckedChanged += new System.EventHandler(this.pen_CheckedChanged);
            // 
            // windowStateButton
            // 
            this.windowStateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.windowStateButton.BackColor = System.Drawing.Color.LightGray;
            this.windowStateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.windowStateButton.Location = new System.Drawing.Point(174, 459);
            this.windowStateButton.Name = "windowStateButton";
            this.windowStateButton.Size = new System.Drawing.Size(75, 23);
            this.windowStateButton.TabIndex = 24;
            this.windowStateButton.Text = "Vált";
            this.windowStateButton.UseVisualStyleBackColor = false;
            this.windowStateButton.Click += new System.EventHandler(this.windowStateButton_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.upTime);
            this.groupBox2.Controls.Add(this.localIP);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.acceptInboundConnection);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.remoteHost);
            this.groupBox2.Controls.Add(this.connectButton);
            this.groupBox2.Location = new System.Drawing.Point(10, 60);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(238, 110);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Hálózat";
            // 
            // upTime
            // 
            this.upTime.AutoSize = true;
            this.upTime.Location = new System.Drawing.Point(183, 88);
            this.upTime.Name = "upTime";
            this.upTime.Size = new System.Drawing.Size(49, 13);
            this.upTime.TabIndex = 25;
            this.upTime.Text = "00:00:00";
            // 
            // localIP
            // 
            this.localIP.AutoSize = true;
            this.localIP.Location = new System.Drawing.Point(78, 39);
            this.localIP.Name = "localIP";
            this.localIP.Size = new System.Drawing.Size(88, 13);
            this.localIP.TabIndex = 24;
            this.localIP.Text = "???.???.???.???";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 23;
            this.label4.Text = "IP címed:";
            // 
            // acceptInboundConnection
            // 
            this.acceptInboundConnection.AutoSize = true;
            this.acceptInboundConnection.BackColor = System.Drawing.Color.Transparent;
            this.acceptInboundConnection.Location = new System.Drawing.Point(9, 88);
            this.acceptInboundConnection.Name = "acceptInboundConnection";
            this.acceptInboundConnection.Size = new System.Drawing.Size(167, 17);
            this.acceptInboundConnection.TabIndex = 22;
            this.acceptInboundConnection.Text = "Bejövő kapcsolatok fogadása";
            this.acceptInboundConnection.UseVisualStyleBackColor = false;
            this.acceptInboundConnection.CheckedChanged += new System.EventHandler(this.acceptInboundConnection_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Távoli gép címe:";
            // 
            // remoteHost
            // 
            this.remoteHost.Location = new System.Drawing.Point(98, 13);
            this.remoteHost.Name = "remoteHost";
            this.remoteHost.Size = new System.Drawing.Size(134, 20);
            this.remoteHost.TabIndex = 20;
            this.remoteHost.Text = "127.0.0.1";
            this.remoteHost.TextChanged += new System.EventHandler(this.remoteHost_TextChanged);
            this.remoteHost.MouseClick += new System.Windows.Forms.MouseEventHandler(this.remoteHost_MouseClick);
            this.remoteHost.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.remoteHost_KeyPress);
            // 
            // connectButton
            // 
            this.connectButton.BackColor = System.Drawing.Color.LightGray;
            this.connectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.connectButton.Location = new System.Drawing.Point(9, 59);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(223, 23);
            this.connectButton.TabIndex = 19;
            this.connectButton.Text = "Connect";
            this.connectButton.UseVisualStyleBackColor = false;
            this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
            // 
            // devicePositionGropup
            // 
            this.devicePositionGropup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.devicePositionGropup.BackColor = System.Drawing.Color.Transparent;
            this.devicePositionGropup.Controls.Add(this.DPLeft);
            this.devicePositionGropup.Controls.Add(this.DPRight);
            this.devicePositionGropup.Controls.Add(this.DPTop);
            this.devicePositionGropup.Enabled = false;
            this.devicePositionGropup.Location = new System.Drawing.Point(146, 178);
            this.devicePositionGropup.Name = "devicePositionGropup";
            this.devicePositionGropup.Size = new System.Drawing.Size(102, 88);
            this.devicePositionGropup.TabIndex = 21;
            this.devicePositionGropup.TabStop = false;
            this.devicePositionGropup.Text = "Hardver pozíció";
            // 
            // DPLeft
            // 
            this.DPLeft.AutoSize = true;
            this.DPLeft.Location = new System.Drawing.Point(6, 42);
            this.DPLeft.Name = "DPLeft";
            this.DPLeft.Size = new System.Drawing.Size(40, 17);
            this.DPLeft.TabIndex = 2;
            this.DPLeft.Text = "Bal";
            this.DPLeft.UseVisualStyleBackColor = true;
            this.DPLeft.Click += new System.EventHandler(this.DPRight_Click);
            // 
            // DPRight
            // 
            this.DPRight.AutoSize = true;
            this.DPRight.Location = new System.Drawing.Point(6, 64);
            this.DPRight.Name = "DPRight";
            this.DPRight.Size = new System.Drawing.Size(48, 17);
            this.DPRight.TabIndex = 1;
            this.DPRight.Text = "Jobb";
            this.DPRight.UseVisualStyleBackColor = true;
            this.DPRight.Click += new System.EventHandler(this.DPRight_Click);
            // 
            // DPTop
            // 
            this.DPTop.AutoSize = true;
            this.DPTop.Checked = true;
            this.DPTop.Location = new System.Drawing.Point(6, 19);
            this.DPTop.Name = "DPTop";
            this.DPTop.Size = new System.Drawing.Size(55, 17);
            this.DPTop.TabIndex = 0;
            this.DPTop.TabStop = true;
            this.DPTop.Text = "Közép";
            this.DPTop.UseVisualStyleBackColor = true;
            this.DPTop.Click += new System.EventHandler(this.DPRight_Click);
            // 
            // loadButton
            // 
            this.loadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.loadButton.BackColor = System.Drawing.Color.LightGray;
            this.loadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.loadButton.Location = new System.Drawing.Point(92, 459);
            this.loadButton.Name = "loadButton";
            this.loadButton.Size = new System.Drawing.Size(75, 23);
            this.loadButton.TabIndex = 18;
            this.loadButton.Text = "Betöltés";
            this.loadButton.UseVisualStyleBackColor = false;
            this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.BackColor = System.Drawing.Color.LightGray;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Location = new System.Drawing.Point(11, 459);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 17;
            this.saveButton.Text = "Mentés";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // colorButton
            // 
            this.colorButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.colorButton.BackColor = System.Drawing.Color.LightGray;
            this.colorButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.colorButton.Location = new System.Drawing.Point(92, 430);
            this.colorButton.Name = "colorButton";
            this.colorButton.Size = new System.Drawing.Size(75, 23);
            this.colorButton.TabIndex = 13;
            this.colorButton.Text = "Szín";
            this.colorButton.UseVisualStyleBackColor = false;
            this.colorButton.Click += new System.EventHandler(this.button4_Click);
            // 
            // modeGroup
            // 
            this.modeGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.modeGroup.BackColor = System.Drawing.Color.Transparent;
            this.modeGroup.Controls.Add(this.mouseMode);
            this.modeGroup.Controls.Add(this.penMode);
            this.modeGroup.Enabled = false;
            this.modeGroup.Location = new System.Drawing.Point(10, 178);
            this.modeGroup.Name = "modeGroup";
            this.modeGroup.Size = new System.Drawing.Size(102, 88);
            this.modeGroup.TabIndex = 12;
            this.modeGroup.TabStop = false;
            this.modeGroup.Text = "Mód";
            // 
            // mouseMode
            // 
            this.mouseMode.AutoSize = true;
            this.mouseMode.Location = new System.Drawing.Point(6, 39);
            this.mouseMode.Name = "mouseMode";
            this.mouseMode.Size = new System.Drawing.Size(47, 17);
            this.mouseMode.TabIndex = 1;
            this.mouseMode.Text = "Egér";
            this.mouseMode.UseVisualStyleBackColor = true;
            this.mouseMode.CheckedChanged += new System.EventHandler(this.mode_CheckedChanged);
            // 
            // penMode
            // 
            this.penMode.AutoSize = true;
            this.penMode.Checked = true;
            this.penMode.Location = new System.Drawing.Point(6, 16);
            this.penMode.Name = "penMode";
            this.penMode.Size = new System.Drawing.Size(42, 17);
            this.penMode.TabIndex = 0;
            this.penMode.TabStop = true;
            this.penMode.Text = "Toll";
            this.penMode.UseVisualStyleBackColor = true;
            this.penMode.CheckedChanged += new System.EventHandler(this.mode_CheckedChanged);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.BackColor = System.Drawing.Color.LightGray;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Location = new System.Drawing.Point(174, 488);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "Kilépés";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearButton.BackColor = System.Drawing.Color.LightGray;
            this.clearButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.clearButton.Location = new System.Drawing.Point(11, 430);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(75, 23);
            this.clearButton.TabIndex = 6;
            this.clearButton.Text = "Törlés";
            this.clearButton.UseVisualStyleBackColor = false;
            this.clearButton.Click += new System.EventHandler(this.button2_Click);
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.InitialImage = null;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(750, 600);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.pictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.pictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
            // 
            // FenmeNix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(750, 600);
            this.ControlBox = false;
            this.Controls.Add(this.debugPanel);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.pictureBox);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FenmeNix";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form1_KeyPress);
            this.Resize += new System.EventHandler(this.FenmeNix_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.debugPanel.ResumeLayout(false);
            this.debugPanel.PerformLayout();
            this.LogLevel.ResumeLayout(false);
            this.LogLevel.PerformLayout();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.width)).EndInit();
            this.pageGroup.ResumeLayout(false);
            this.pageGroup.PerformLayout();
            this.statusGroup.ResumeLayout(false);
            this.brushGroup.ResumeLayout(false);
            this.brushGroup.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.devicePositionGropup.ResumeLayout(false);
            this.devicePositionGropup.PerformLayout();
            this.modeGroup.ResumeLayout(false);
            this.modeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.NumericUpDown width;
        private Pegasus.Components.PegasusPen pegasusPen;
        private System.Windows.Forms.CheckBox enablePen;
        private System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.RichTextBox device;
        private System.Windows.Forms.GroupBox modeGroup;
        private System.Windows.Forms.RadioButton mouseMode;
        private System.Windows.Forms.RadioButton penMode;
        private System.Windows.Forms.Button colorButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bgColor_button;
        private System.Windows.Forms.Button loadButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button signal;
        private System.Windows.Forms.Button connection;
        private System.Windows.Forms.GroupBox devicePositionGropup;
        private System.Windows.Forms.RadioButton DPLeft;
        private System.Windows.Forms.RadioButton DPRight;
        private System.Windows.Forms.RadioButton DPTop;
        private System.Windows.Forms.Button online;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button connectButton;
        private System.Windows.Forms.CheckBox acceptInboundConnection;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox remoteHost;
        private System.Windows.Forms.Label localIP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Button windowStateButton;
        private System.Windows.Forms.CheckBox sendCursor;
        private System.Windows.Forms.Panel debugPanel;
        private System.Windows.Forms.GroupBox brushGroup;
        private System.Windows.Forms.GroupBox statusGroup;
        private System.Windows.Forms.GroupBox pageGroup;
        private System.Windows.Forms.RadioButton Landscape;
        private System.Windows.Forms.CheckBox StretchImage;
        private System.Windows.Forms.RadioButton Portrait;
        private System.Windows.Forms.CheckBox showDebugPanel;
        private System.Windows.Forms.CheckBox pageBorder;
        private System.Windows.Forms.Label copyrightInfoPanel;
        private System.Windows.Forms.Button loadTestSheedButton;
        private System.Windows.Forms.Label upTime;
        private System.Windows.Forms.GroupBox LogLevel;
        private System.Windows.Forms.RadioButton ErrorLogLevel;
        private System.Windows.Forms.RadioButton WarningLogLevel;
        private System.Windows.Forms.RadioButton InfoLogLevel;
        private System.Windows.Forms.RadioButton DebugLogLevel;
        private System.Windows.Forms.Label replyTime;
    }
}
