/*
 * A Windows Forms serial terminal that opens a SerialPort with its configured settings, sends a
 * start sequence, and then exchanges one command line at a time with the device. DoMyWork must
 * open the port first; until then keystrokes are only echoed locally. Each Return or Escape in the
 * input box writes a framed command, and GetStringFromPort then reads reply lines into the output
 * box until a timeout or the second alive marker. The last reply line decides whether the next
 * input is masked as a password. The IConfigAppView members pass every call, property and event
 * subscription straight to the FormConfigBase members.
 */
using com.lanmeno.telvonia.Views.Interfaces.RS232Term;
using com.lanmeno.telvonia.Views.Interfaces;
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Timers;
using com.lanmeno.telvonia.IO.NETFramework.USBCom;
using Views.WinForms;
using Toolkit.WinForms.Extensions;

namespace RS232TermApp
{
    /// <summary>
    /// IRS232TermConfigView is met by the public settings properties below, while IConfigAppView is
    /// implemented explicitly, so those members are reached only through the interface and each
    /// forwards to the base form.
    /// </summary>
    public sealed class FormRS232Term : FormConfigBase, IRS232TermConfigView, IConfigAppView
    {
        #region Constructors

        /// <summary>
        /// The Guid assigned after CustomizeProperties replaces the one set inside it, so the order
        /// of these two steps decides which Guid the form keeps.
        /// </summary>
        public FormRS232Term()
        {
            this.InitializeComponent();

            this.CustomizeProperties();
            // Due to hijacking FormMain this must be set manually here.
            this.Guid = "86F32ECE-94E9-4BE7-85E8-5E86DD0D7BA4";

            // hide menu items
            Array.ForEach(new ToolStripItem[]
            {
                NewToolStripMenuItem,
                OpenToolStripMenuItem,
                ToolStripSeparatorSave,
                SaveToolStripMenuItem,
                SaveAsToolStripMenuItem,
                ToolStripSeparatorImpExp,
            }, i => i.Visible = false);

            // show menu items
            Array.ForEach(new ToolStripItem[]
            {
            }, i => i.Visible = true);
        }

        #endregion Constructors

        #region Private Fields
        
        /// <summary>
        /// Defaults for the serial settings: the public properties start from these, and DoMyWork
        /// copies the properties onto the port each time it opens it.
        /// </summary>
        private const int BaudRateDefault = 115200;
        private const int DataBitsDefault = 8;
        private const Parity ParityDefault = Parity.None;
        private const StopBits StopBitsDefault = StopBits.One;
        private const bool DtrEnableDefault = false;
        private const Handshake HandshakeDefault = Handshake.None;
        /// <summary>
        /// Both timeouts are in milliseconds, so with the default a read in GetStringFromPort gives
        /// up after 2000 ms with no complete line.
        /// </summary>
        private const int ReadTimeoutDefault = 2000;
        private const int WriteTimeoutDefault = 2000;
        
        private readonly COMHandler _comHandler = new COMHandler();
        /// <summary>
        /// The one port for the whole session: DoMyWork reconfigures and opens it, the key handlers
        /// write to it, and UndoMyWork closes it.
        /// </summary>
        private readonly SerialPort _serialPort = new SerialPort();

        #endregion Private Fields

        #region IRS232TermConfigView Properties

        public int BaudRate { get; set; } = BaudRateDefault;
        public int DataBits { get; set; } = DataBitsDefault;
        public Parity Parity { get; set; } = ParityDefault;
        public StopBits StopBits { get; set; } = StopBitsDefault;

        public bool DtrEnable { get; set; } = DtrEnableDefault;
        public Handshake Handshake { get; set; } = HandshakeDefault;        
        public int ReadTimeout { get; set; } = ReadTimeoutDefault;
        public int WriteTimeout { get; set; } = WriteTimeoutDefault;

        /// <summary>
        /// DoMyWork takes its port name as a parameter and does not read this property.
        /// </summary>
        public string PortName { get; set; }
        
        /// <summary>
        /// Has no field of its own; it reads and writes the application setting directly.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ImportExportFileName
        {
            get => Properties.Settings.Default.ImportExportFilename;
            set => Properties.Settings.Default.ImportExportFilename = value;
        }

        /// <summary>
        /// Both helpers start the file dialog from the stored import/export filename, and neither
        /// writes the chosen name back to the setting.
        /// </summary>
        public bool SelectImportExportFileForSave(string filter, out string filename)
            => FormConfigBase.SelectFileForSave(Properties.Settings.Default.ImportExportFilename, filter, out filename);

        public bool SelectImportExportFileForOpen(string filter, out string filename)
            => FormConfigBase.SelectFileForOpen(Properties.Settings.Default.ImportExportFilename, filter, out filename);

        #endregion IRS232TermConfigView Properties

        #region IConfigAppView Properties

        /// <summary>
        /// Each explicit member below calls the same-named base member, so a presenter holding only
        /// the interface drives the shared form behaviour.
        /// </summary>
        void IConfigAppView.SetViewTitle(string text) { base.SetViewTitle(text); }

        void IConfigAppView.Close() { base.Close(); }

        void IConfigAppView.ConfirmViewClosing(bool close) { base.ConfirmViewClosing(close); }

        void IConfigAppView.ShowInfoDialog(string text, string caption) { base.ShowInfoDialog(text, caption); }
        void IConfigAppView.ShowWarningDialog(string text, string caption) { base.ShowWarningDialog(text, caption); }
        void IConfigAppView.ShowErrorDialog(string text, string caption) { base.ShowErrorDialog(text, caption); }
        bool IConfigAppView.ShowYesNoDialog(string text, string caption) => base.ShowYesNoDialog(text, caption);
        com.lanmeno.telvonia.Views.Interfaces.DialogResult IConfigAppView.ShowYesNoCancelDialog(string text, string caption)
            => base.ShowYesNoCancelDialog(text, caption);

        bool IConfigAppView.SelectFileForSave(string filter, out string filename)
            => base.SelectFileForSave(filter, out filename);

        bool IConfigAppView.SelectFileForOpen(string filter, out string filename)
            => base.SelectFileForOpen(filter, out filename);

        void IConfigAppView.SaveSettings() { base.SaveSettings(); }

        /// <summary>
        /// Handlers added or removed through the interface are attached to or detached from the
        /// base form's events, so the base form raises them.
        /// </summary>
        event EventHandler IConfigAppView.NewFileEvent { add => base.NewFileEvent += value; remove => base.NewFileEvent -= value; }
        event EventHandler IConfigAppView.OpenFileEvent { add => base.OpenFileEvent += value; remove => base.OpenFileEvent -= value; }
        event EventHandler IConfigAppView.SaveFileEvent { add => base.SaveFileEvent += value; remove => base.SaveFileEvent -= value; }
        event EventHandler IConfigAppView.SaveAsFileEvent { add => base.SaveAsFileEvent += value; remove => base.SaveAsFileEvent -= value; }
        event EventHandler IConfigAppView.ConnectEvent { add => base.ConnectEvent += value; remove => base.ConnectEvent -= value; }
        event EventHandler IConfigAppView.DisconnectEvent { add => base.DisconnectEvent += value; remove => base.DisconnectEvent -= value; }
        event EventHandler IConfigAppView.SaveToDeviceEvent { add => base.SaveToDeviceEvent += value; remove => base.SaveToDeviceEvent -= value; }
        event EventHandler IConfigAppView.LoadFromDeviceEvent { add => base.LoadFromDeviceEvent += value; remove => base.LoadFromDeviceEvent -= value; }
        event EventHandler IConfigAppView.ViewLoaded { add => base.ViewLoaded += value; remove => base.ViewLoaded -= value; }
        event EventHandler IConfigAppView.ViewModified { add => base.ViewModified += value; remove => base.ViewModified -= value; }
        event EventHandler IConfigAppView.ChangePasswordEvent { add => base.ChangePasswordEvent += value; remove => base.ChangePasswordEvent -= value; }
        event EventHandler IConfigAppView.RFDEvent { add => base.RFDEvent += value; remove => base.RFDEvent -= value; }
        event EventHandler IConfigAppView.ImportEvent { add => base.ImportEvent += value; remove => base.ImportEvent -= value; }
        event EventHandler IConfigAppView.ExportEvent { add => base.ExportEvent += value; remove => base.ExportEvent -= value; }
        event EventHandler IConfigAppView.ViewClosing { add => base.ViewClosing += value; remove => base.ViewClosing -= value; }

        string IConfigAppView.ProductTitle { get => base.ProductTitle; set => base.ProductTitle = value; }
        string IConfigAppView.ToolTitle { get => base.ToolTitle; set => base.ToolTitle = value; }
        string IConfigAppView.Status { get => base.Status; set => base.Status = value; }
        string IConfigAppView.CopywriteYear { get => base.CopywriteYear; set => base.CopywriteYear = value; }
        string IConfigAppView.Version { get => base.Version; set => base.Version = value; }
        string IConfigAppView.PublisherShort => base.PublisherShort;
        string IConfigAppView.PublisherLong => base.PublisherLong;

        string[] IConfigAppView.SerialPortNames => base.SerialPortNames;
        string[] IConfigAppView.SerialPortItems { get => base.SerialPortItems; set => base.SerialPortItems = value; }
        string IConfigAppView.SelectedSerialPort { get => base.SelectedSerialPort; set => base.SelectedSerialPort = value; }
        string IConfigAppView.LastConnectedSerialPort { get => base.LastConnectedSerialPort; set => base.LastConnectedSerialPort = value; }
        string IConfigAppView.FileName { get => base.FileName; set => base.FileName = value; }
        bool IConfigAppView.NoDevice => base.NoDevice;

        event EventHandler IConfigAppView.SerialPortRefreshEvent { add => base.SerialPortRefreshEvent += value; remove => base.SerialPortRefreshEvent -= value; }

        (string version, int errorCode) IConfigAppView.GetFw(string portName)
            => base.GetFw(portName);

        void IConfigAppView.SaveConfigToDevice(string portName, uint address, byte[] bytes)
            => base.SaveConfigToDevice(portName, address, bytes);

        byte[] IConfigAppView.GetConfigFromDevice(string portName, uint address)
            => base.GetConfigFromDevice(portName, address);

        #endregion IConfigAppView Properties

        #region Public Properties

        /// <summary>
        /// Write-only: the value goes straight into the firmware text box in the toolbar.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Fw { set => ToolStripTextBoxFw.Text = value; }

        /// <summary>
        /// Each assignment appends to the output box rather than replacing it, so setting "OK"
        /// twice leaves "OKOK" at the end.
        /// </summary>
        public string DeviceOutput
        {
            set
            {
                // ugly but it works
                this.txtOutput.Text += value;
            }
        }

        #endregion Public Properties

        #region Private Methods
        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] sp_data = new byte[1024];
            _serialPort.Read(sp_data, 0, 1024 );
        }

        /// <summary>
        /// Runs the base connected state first, then hides the file and device menu entries and
        /// enables and focuses the input box. The visibility changes are wrapped in SuspendLayout
        /// and ResumeLayout so they are laid out in one pass.
        /// </summary>
        public override void ShowConnected()
        {
            base.ShowConnected();

            this.UIThread(() =>
            {
                this.SuspendLayout();

                // show menu items
                Array.ForEach(new ToolStripItem[]
                {
                }, i => i.Visible = true);

                Array.ForEach(new ToolStripItem[]
                {
                    NewToolStripMenuItem,
                    OpenToolStripMenuItem,
                    ToolStripSeparatorSave,
                    SaveToolStripMenuItem,
                    SaveAsToolStripMenuItem,
                    ToolStripSeparatorImpExp,
                    ToolStripSeparatorFile,
                    ToolStripSeparatorAfterImportExport,
                    ToolStripSeparatorDevice,
                    ToolStripButtonSaveToDevice,
                    ToolStripButtonLoadFromDevice,
                    SaveToDeviceToolStripMenuItem,
                    LoadFromDeviceToolStripMenuItem,
                    ToolStripMenuItemChangePassword,
                    ToolStripMenuItemRFD,
                    ToolStripSeparatorAdmin,

                }, i => i.Visible = false);

                txtInput.Enabled = true;
                txtInput.Focus();

                this.ResumeLayout();
            });
        }

        /// <summary>
        /// After the base disconnected state, hides the firmware box and label and disables input
        /// until ShowConnected enables it again.
        /// </summary>
        public override void ShowDisconnected()
        {
            base.ShowDisconnected();

            this.UIThread(() =>
            {
                this.ToolStripTextBoxFw.Visible = false;
                this.ToolStripLabelFw.Visible = false;
                this.txtInput.Enabled = false;
            });
        }
        #endregion Private Methods

        #region Private Properties

        /// <summary>
        /// Sets the publisher names, logo and icon from resources. Its Guid does not last, because
        /// the constructor sets another one afterwards.
        /// </summary>
        private void CustomizeProperties()
        {
            this.Guid = "D3223CFF-5F19-437A-B76E-AAAAAB1B7C48";
            this.PublisherLong = "Quavazo";
            this.PublisherShort = "Quavazo";

            // try to load an image as the miniature logo
            this.Logo = RS232TermApp.Properties.Resources.ver_logo_tm_hrz_rgb_blk;

            // try to load an icon
            this.Icon = RS232TermApp.Properties.Resources.KMLoader;
        }

        /// <summary>
        /// On load, the load-from-device button is hidden and the connected label is coloured
        /// green.
        /// </summary>
        private void FormRS232Term_Load(object sender, EventArgs e)
        {
            ButtonLoadFromDeviceVisible = false;

            ToolStripLabelConnected.ForeColor = System.Drawing.Color.Green;
        }

        /// <summary>
        /// Return and Escape are swallowed here so the text box itself never processes them; the
        /// actual action for both keys happens in txtInput_KeyUp.
        /// </summary>
        private void txtInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// The send path. Return with "help" typed echoes "help" and writes "#help)#\r"; Escape
        /// writes "#(#\r". Both clear the box, and a reply is read only when something was actually
        /// written.
        /// </summary>
        private void txtInput_KeyUp(object sender, KeyEventArgs e)
        {
            bool send = false;
            string line = null;

            if (e.KeyCode == Keys.Return)
            {
                if (txtInput.Text.Length > 0)
                {
                    // In password mode the echo is one asterisk per character, so "secret" appears
                    // as "******".
                    if (txtInput.UseSystemPasswordChar == true)
                    {
                        txtOutput.AppendText(new string('*', txtInput.Text.Length) + "\r\n");
                    }
                    else
                    {
                        txtOutput.AppendText(txtInput.Text + "\r\n");
                    }
                    
                    // With the port closed the line is still echoed and cleared, but send stays
                    // false, so no reply is awaited.
                    if (_serialPort.IsOpen)
                    {
                        _serialPort.Write("#" + txtInput.Text + ")#\r");
                        send = true;
                    }

                    txtInput.Clear();
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                if (_serialPort.IsOpen)
                {
                    _serialPort.Write("#(#\r");
                    send = true;
                }

                txtInput.Clear();
            }

            if (send == true)
            {
                // The returned line is the last one read, which may be an alive marker or null if
                // nothing arrived before the timeout.
                line = GetStringFromPort();

                if (line != null)
                {
                    // Masks the next input when the reply does not start with "1" and contains
                    // "assword", which matches both "Password" and "password". For example, "Enter
                    // password:" masks, "1 password ok" unmasks, and a null reply unmasks.
                    if ((line.StartsWith("1") != true) && (line.Contains("assword")))
                    {
                        txtInput.UseSystemPasswordChar = true;
                    }
                    else
                    {
                        txtInput.UseSystemPasswordChar = false;
                    }
                }
                else
                {
                    txtInput.UseSystemPasswordChar = false;
                }
            }
        }

        private void txtOutput_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for both null and empty names. Any exception from Open
        /// propagates because nothing here catches it; on a normal return the result is always true
        /// and strError is always empty.
        /// </summary>
        public bool DoMyWork(string portName, out string strError)
        {
            strError = "";
            if (string.IsNullOrEmpty(portName))
                throw new ArgumentNullException(nameof(portName));

            // The port is closed before the settings are applied, so a second call reopens it with
            // the current property values.
            if (_serialPort.IsOpen)
                _serialPort.Close();

            _serialPort.PortName = portName;
            _serialPort.BaudRate = BaudRate;
            _serialPort.DataBits = DataBits;
            _serialPort.Parity = Parity;
            _serialPort.StopBits = StopBits;
            _serialPort.DtrEnable = DtrEnable;
            _serialPort.Handshake = Handshake;
            _serialPort.ReadTimeout = ReadTimeout;
            _serialPort.WriteTimeout = WriteTimeout;

            _serialPort.Open();
            // Discarding right after opening drops bytes left from before, so the first reads see
            // only replies to the commands sent below.
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();

            _serialPort.Write("#ANATA 10\r\n");

            // Whatever answer "#ANATA 10" produced is discarded once the command has gone out and
            // the answer has had time to arrive, so only the reply to "#TERM_START" is read.
            Thread.Sleep(100);
            _serialPort.DiscardInBuffer();
            _serialPort.DiscardOutBuffer();

            _serialPort.Write("#TERM_START\r\n");

            // The start reply is echoed into the output box and the returned line is not used.
            GetStringFromPort();

            return true;
        }

        /// <summary>
        /// Ends the session; after this, txtInput_KeyUp sees a closed port and stops sending.
        /// </summary>
        public void UndoMyWork()
        {
            _serialPort.Close();
        }

        /// <summary>
        /// Waits 20 ms and then reads lines until ReadLine times out or a second line starting with
        /// "~00@alive" arrives. Lines not starting with "~00@" are echoed, and other "~00@" lines
        /// are dropped silently. For "OK", "~00@alive", "~00@alive", only "OK" is echoed and
        /// "~00@alive" is returned.
        /// </summary>
        private string GetStringFromPort()
        {
            string line = null;
            int alive_counter = 0;

            // A quick rest is needed for reading lines to be stable even at fast speed
            Thread.Sleep(20);

            while (true)
            {
                try
                {
                    // On a timeout, line keeps its previous value, so the result is the last
                    // successfully read line, or null if none arrived.
                    line = _serialPort.ReadLine();
                    if (line.StartsWith("~00@") == false)
                    {
                        txtOutput.AppendText(line + "\r\n");
                    }
                    else if (line.StartsWith("~00@alive"))
                    {
                        alive_counter++;
                        // The first alive marker alone does not end the read, because the counter
                        // must exceed one.
                        if (alive_counter > 1)
                        {
                            break;
                        }
                    }
                }
                catch (TimeoutException)
                {
                    break;
                }
            }

            return line;
        }

        #endregion Private Properties

        #region Visual Studio Code Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base form then disposes its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one "Term" tab holding a read-only multiline output box that fills the page and a
        /// single-line input box docked at the bottom, and wires the key and Load handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.bindingSourceLogs = new System.Windows.Forms.BindingSource(this.components);
            this.tabControlMain.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceLogs)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPage1);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Location = new System.Drawing.Point(0, 55);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(905, 406);
            this.tabControlMain.TabIndex = 4;
            this.tabControlMain.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.txtOutput);
            this.tabPage1.Controls.Add(this.txtInput);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(897, 380);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "Term";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtOutput
            // 
            this.txtOutput.AcceptsReturn = true;
            this.txtOutput.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Location = new System.Drawing.Point(0, 0);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(897, 360);
            this.txtOutput.TabIndex = 10;
            this.txtOutput.TabStop = false;
            this.txtOutput.Text = "\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n";
            this.txtOutput.TextChanged += new System.EventHandler(this.txtOutput_TextChanged);
            // 
            // txtInput
            // 
            this.txtInput.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtInput.Location = new System.Drawing.Point(0, 360);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(897, 20);
            this.txtInput.TabIndex = 0;
            this.txtInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInput_KeyDown);
            this.txtInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtInput_KeyUp);
            // 
            // FormRS232Term
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(905, 488);
            this.Controls.Add(this.tabControlMain);
            this.DoubleBuffered = true;
            this.Name = "FormRS232Term";
            this.ProductTitle = "Serial Terminal";
            this.SerialPortItems = new string[0];
            this.Version = "1.02";
            this.Load += new System.EventHandler(this.FormRS232Term_Load);
            this.Controls.SetChildIndex(this.tabControlMain, 0);
            this.tabControlMain.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceLogs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Visual Studio Code Generated Code

        #region Visual Studio Code Generated Fields

        /// <summary>
        /// Holds designer-created components so Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// SetChildIndex puts this control at index 0, so it docks last and its Fill takes only the
        /// space the base form's docked bars leave free.
        /// </summary>
        private TabControl tabControlMain;

        #endregion Visual Studio Code Generated Fields

        private BindingSource bindingSourceLogs;
        private TabPage tabPage1;
        /// <summary>
        /// The terminal log: local echoes and every non-marker line from the device are appended
        /// here.
        /// </summary>
        private TextBox txtOutput;
        /// <summary>
        /// The only place commands are typed; its password masking is switched after each reply.
        /// </summary>
        private TextBox txtInput;
    }
}
