/*
 * Builds a tool's main window in code and turns user actions into events for a presenter, which
 * steers the window back through properties and Show methods. The constructor arranges the
 * field-created items into the strips and forwards each click to an event. ShowConnected and
 * ShowDisconnected switch which connection, device and admin items are visible. Closing is a
 * handshake: OnFormClosing raises ViewClosing and cancels the close unless a handler called
 * ConfirmViewClosing(true). Port names are read from the system on every access; the last
 * connected port sits in the user settings, which SaveSettings writes.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace Views.WinForms
{
    /// <summary>
    /// The base window of a configuration tool: File menu, toolbar with the serial port list and
    /// Connect/Disconnect, logo and status strip. Its menu items and buttons raise the view
    /// events that a presenter handles.
    /// </summary>
    public class FormConfigBase : Form
    {
        #region Controls

        /// <summary>
        /// Every control is created in its field initializer, so all of them exist before the
        /// constructor body runs; the constructor only files them into their strips and wires their
        /// clicks.
        /// </summary>
        private readonly MenuStrip MenuStripMain = new MenuStrip { Name = "MenuStripMain" };
        private readonly ToolStripMenuItem FileToolStripMenuItem = new ToolStripMenuItem("&File") { Name = "FileToolStripMenuItem" };
        /// <summary>
        /// Protected items can be reached, hidden or relabelled by derived forms; private ones such
        /// as Import, Export and Exit keep the setup done here.
        /// </summary>
        protected readonly ToolStripMenuItem NewToolStripMenuItem = new ToolStripMenuItem("&New") { Name = "NewToolStripMenuItem" };
        protected readonly ToolStripMenuItem OpenToolStripMenuItem = new ToolStripMenuItem("&Open...") { Name = "OpenToolStripMenuItem" };
        /// <summary>
        /// Separators sit between the File groups; the ones around the device and admin groups are
        /// hidden together with those groups by ShowConnectedState.
        /// </summary>
        protected readonly ToolStripSeparator ToolStripSeparatorSave = new ToolStripSeparator();
        protected readonly ToolStripMenuItem SaveToolStripMenuItem = new ToolStripMenuItem("&Save") { Name = "SaveToolStripMenuItem" };
        protected readonly ToolStripMenuItem SaveAsToolStripMenuItem = new ToolStripMenuItem("Save &As...") { Name = "SaveAsToolStripMenuItem" };
        protected readonly ToolStripSeparator ToolStripSeparatorImpExp = new ToolStripSeparator();
        private readonly ToolStripMenuItem ImportToolStripMenuItem = new ToolStripMenuItem("&Import...") { Name = "ImportToolStripMenuItem" };
        private readonly ToolStripMenuItem ExportToolStripMenuItem = new ToolStripMenuItem("&Export...") { Name = "ExportToolStripMenuItem" };
        protected readonly ToolStripSeparator ToolStripSeparatorAfterImportExport = new ToolStripSeparator();
        /// <summary>
        /// Save to Device and Load from Device appear both here and on the toolbar, and both copies
        /// raise the same events.
        /// </summary>
        protected readonly ToolStripMenuItem SaveToDeviceToolStripMenuItem = new ToolStripMenuItem("Save to &Device") { Name = "SaveToDeviceToolStripMenuItem" };
        protected readonly ToolStripMenuItem LoadFromDeviceToolStripMenuItem = new ToolStripMenuItem("&Load from Device") { Name = "LoadFromDeviceToolStripMenuItem" };
        protected readonly ToolStripSeparator ToolStripSeparatorAdmin = new ToolStripSeparator();
        protected readonly ToolStripMenuItem ToolStripMenuItemChangePassword = new ToolStripMenuItem("Change &Password...") { Name = "ToolStripMenuItemChangePassword" };
        protected readonly ToolStripMenuItem ToolStripMenuItemRFD = new ToolStripMenuItem("&Restore Factory Defaults") { Name = "ToolStripMenuItemRFD" };
        protected readonly ToolStripSeparator ToolStripSeparatorFile = new ToolStripSeparator();
        private readonly ToolStripMenuItem ExitToolStripMenuItem = new ToolStripMenuItem("E&xit") { Name = "ExitToolStripMenuItem" };

        private readonly ToolStrip ToolStripMain = new ToolStrip { Name = "ToolStripMain" };
        /// <summary>
        /// DropDown style lets the user type a port name that is not in the list;
        /// SelectedSerialPort reads this text as it stands.
        /// </summary>
        private readonly ToolStripComboBox ToolStripComboBoxSerialPort = new ToolStripComboBox { Name = "ToolStripComboBoxSerialPort", DropDownStyle = ComboBoxStyle.DropDown };
        private readonly ToolStripButton ToolStripButtonRefresh = new ToolStripButton("Refresh") { Name = "ToolStripButtonRefresh" };
        private readonly ToolStripButton ToolStripButtonConnect = new ToolStripButton("Connect") { Name = "ToolStripButtonConnect" };
        private readonly ToolStripButton ToolStripButtonDisconnect = new ToolStripButton("Disconnect") { Name = "ToolStripButtonDisconnect" };
        protected readonly ToolStripLabel ToolStripLabelConnected = new ToolStripLabel("Connected") { Name = "ToolStripLabelConnected" };
        protected readonly ToolStripSeparator ToolStripSeparatorDevice = new ToolStripSeparator();
        protected readonly ToolStripButton ToolStripButtonSaveToDevice = new ToolStripButton("Save to Device") { Name = "ToolStripButtonSaveToDevice" };
        protected readonly ToolStripButton ToolStripButtonLoadFromDevice = new ToolStripButton("Load from Device") { Name = "ToolStripButtonLoadFromDevice" };
        protected readonly ToolStripLabel ToolStripLabelFw = new ToolStripLabel("FW:") { Name = "ToolStripLabelFw" };
        /// <summary>
        /// Read-only for the user; no code in this class sets its text.
        /// </summary>
        protected readonly ToolStripTextBox ToolStripTextBoxFw = new ToolStripTextBox { Name = "ToolStripTextBoxFw", ReadOnly = true };
        private readonly ToolStripLabel ToolStripLabelLogo = new ToolStripLabel { Name = "ToolStripLabelLogo", Alignment = ToolStripItemAlignment.Right };

        private readonly StatusStrip StatusStripMain = new StatusStrip { Name = "StatusStripMain" };
        private readonly ToolStripStatusLabel ToolStripStatusLabelStatus = new ToolStripStatusLabel { Name = "ToolStripStatusLabelStatus" };

        #endregion Controls

        #region Constructors

        public FormConfigBase()
        {
            this.SuspendLayout();
            FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                NewToolStripMenuItem, OpenToolStripMenuItem, ToolStripSeparatorSave,
                SaveToolStripMenuItem, SaveAsToolStripMenuItem, ToolStripSeparatorImpExp,
                ImportToolStripMenuItem, ExportToolStripMenuItem, ToolStripSeparatorAfterImportExport,
                SaveToDeviceToolStripMenuItem, LoadFromDeviceToolStripMenuItem, ToolStripSeparatorAdmin,
                ToolStripMenuItemChangePassword, ToolStripMenuItemRFD, ToolStripSeparatorFile,
                ExitToolStripMenuItem,
            });
            MenuStripMain.Items.Add(FileToolStripMenuItem);
            ToolStripMain.Items.AddRange(new ToolStripItem[]
            {
                ToolStripComboBoxSerialPort, ToolStripButtonRefresh, ToolStripButtonConnect,
                ToolStripButtonDisconnect, ToolStripLabelConnected, ToolStripSeparatorDevice,
                ToolStripButtonSaveToDevice, ToolStripButtonLoadFromDevice, ToolStripLabelFw,
                ToolStripTextBoxFw, ToolStripLabelLogo,
            });
            StatusStripMain.Items.Add(ToolStripStatusLabelStatus);

            // Each handler raises a view event with the form, not the clicked item, as sender;
            // with no subscriber the null-conditional call makes the click do nothing.
            NewToolStripMenuItem.Click += (s, e) => NewFileEvent?.Invoke(this, e);
            OpenToolStripMenuItem.Click += (s, e) => OpenFileEvent?.Invoke(this, e);
            SaveToolStripMenuItem.Click += (s, e) => SaveFileEvent?.Invoke(this, e);
            SaveAsToolStripMenuItem.Click += (s, e) => SaveAsFileEvent?.Invoke(this, e);
            ImportToolStripMenuItem.Click += (s, e) => ImportEvent?.Invoke(this, e);
            ExportToolStripMenuItem.Click += (s, e) => ExportEvent?.Invoke(this, e);
            SaveToDeviceToolStripMenuItem.Click += (s, e) => SaveToDeviceEvent?.Invoke(this, e);
            LoadFromDeviceToolStripMenuItem.Click += (s, e) => LoadFromDeviceEvent?.Invoke(this, e);
            ToolStripMenuItemChangePassword.Click += (s, e) => ChangePasswordEvent?.Invoke(this, e);
            ToolStripMenuItemRFD.Click += (s, e) => RFDEvent?.Invoke(this, e);
            // Exit does not quit the application directly: Close runs OnFormClosing, so the
            // presenter's ViewClosing handler still decides.
            ExitToolStripMenuItem.Click += (s, e) => Close();
            ToolStripButtonRefresh.Click += (s, e) => SerialPortRefreshEvent?.Invoke(this, e);
            ToolStripButtonConnect.Click += (s, e) => ConnectEvent?.Invoke(this, e);
            ToolStripButtonDisconnect.Click += (s, e) => DisconnectEvent?.Invoke(this, e);
            // The toolbar buttons raise the same events as the matching menu items, so one handler
            // serves both.
            ToolStripButtonSaveToDevice.Click += (s, e) => SaveToDeviceEvent?.Invoke(this, e);
            ToolStripButtonLoadFromDevice.Click += (s, e) => LoadFromDeviceEvent?.Invoke(this, e);

            // The toolbar and menu strip both dock to the top, and WinForms docks the last-added
            // control first, so adding the toolbar first leaves the menu above it.
            this.Controls.Add(ToolStripMain);
            this.Controls.Add(MenuStripMain);
            this.Controls.Add(StatusStripMain);
            this.MainMenuStrip = MenuStripMain;
            // ResumeLayout(false) skips the immediate pass so that PerformLayout runs a single
            // layout over the finished control tree.
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Click-driven events are raised by the constructor's handlers; ViewLoaded and ViewClosing
        /// are raised from the OnLoad and OnFormClosing overrides.
        /// </summary>
        public event EventHandler NewFileEvent;
        public event EventHandler OpenFileEvent;
        public event EventHandler SaveFileEvent;
        public event EventHandler SaveAsFileEvent;
        public event EventHandler ConnectEvent;
        public event EventHandler DisconnectEvent;
        public event EventHandler SaveToDeviceEvent;
        public event EventHandler LoadFromDeviceEvent;
        public event EventHandler ViewLoaded;
        public event EventHandler ViewModified;
        public event EventHandler ChangePasswordEvent;
        public event EventHandler RFDEvent;
        public event EventHandler ImportEvent;
        public event EventHandler ExportEvent;
        public event EventHandler ViewClosing;
        public event EventHandler SerialPortRefreshEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Plain values that change no control; the presenter joins ProductTitle and Version with a
        /// space into the title, so Serial Terminal and 1.02 give Serial Terminal 1.02.
        /// </summary>
        public string Guid { get; set; }
        public string ProductTitle { get; set; }
        public string ToolTitle { get; set; }
        public string CopywriteYear { get; set; }
        public string Version { get; set; }
        public string PublisherShort { get; set; }
        public string PublisherLong { get; set; }
        /// <summary>
        /// Starting name for the instance file pickers; choosing a file does not update it.
        /// </summary>
        public string FileName { get; set; }

        public string Status
        {
            get => ToolStripStatusLabelStatus.Text;
            set => ToolStripStatusLabelStatus.Text = value;
        }

        public Image Logo { set => ToolStripLabelLogo.Image = value; }

        /// <summary>
        /// Only the toolbar button is affected, and the next ShowConnected or ShowDisconnected
        /// overwrites the value.
        /// </summary>
        public bool ButtonLoadFromDeviceVisible { set => ToolStripButtonLoadFromDevice.Visible = value; }

        /// <summary>
        /// Not cached: every read queries the system, so a port plugged in later shows up on the
        /// next read.
        /// </summary>
        public string[] SerialPortNames => SerialPort.GetPortNames();

        /// <summary>
        /// True when the system reports no serial port at all; it queries the system again instead
        /// of using the list shown.
        /// </summary>
        public bool NoDevice => SerialPortNames.Length == 0;

        public string[] SerialPortItems
        {
            get
            {
                // Copies into a new array, so changing the result leaves the list alone; the
                // string array works because the setter only ever adds strings.
                var items = new string[ToolStripComboBoxSerialPort.Items.Count];
                ToolStripComboBoxSerialPort.Items.CopyTo(items, 0);
                return items;
            }
            set
            {
                // Replaces the whole list; the presenter reselects the last connected port after
                // calling this.
                ToolStripComboBoxSerialPort.Items.Clear();
                ToolStripComboBoxSerialPort.Items.AddRange(value);
            }
        }

        public string SelectedSerialPort
        {
            // The combo text rather than the selected item, so an empty or unlisted name passes
            // through unchecked.
            get => ToolStripComboBoxSerialPort.Text;
            set => ToolStripComboBoxSerialPort.Text = value;
        }

        public string LastConnectedSerialPort
        {
            // Reads and writes the in-memory user settings; the value reaches disk only when
            // SaveSettings runs.
            get => RS232TermApp.Properties.Settings.Default.LastConnectedSerialPort;
            set => RS232TermApp.Properties.Settings.Default.LastConnectedSerialPort = value;
        }

        #endregion Properties

        #region Methods

        public void SetViewTitle(string text) => this.Text = text;

        /// <summary>
        /// False until a ViewClosing handler confirms; once true, later closings skip the
        /// ViewClosing round.
        /// </summary>
        private bool _closeConfirmed;

        /// <summary>
        /// Called by the presenter while it handles ViewClosing; the window closes only once this
        /// was called with true.
        /// </summary>
        public void ConfirmViewClosing(bool close) => _closeConfirmed = close;

        protected override void OnLoad(EventArgs e)
        {
            // The base call raises Load first, so Load subscribers run before the presenter's
            // ViewLoaded handler.
            base.OnLoad(e);
            ViewLoaded?.Invoke(this, e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A ViewClosing handler must call ConfirmViewClosing(true) within the event, because
            // the flag is read right after it to set e.Cancel.
            if (!_closeConfirmed)
            {
                ViewClosing?.Invoke(this, e);
                e.Cancel = !_closeConfirmed;
            }
            // The base call comes after, so FormClosing subscribers see the Cancel value already
            // decided here.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Connected: Connect and the port choice give way to Disconnect, the "Connected" label
        /// and the device section.
        /// </summary>
        public virtual void ShowConnected() => ShowConnectedState(true);

        public virtual void ShowDisconnected() => ShowConnectedState(false);

        /// <summary>
        /// Hides Connect and locks the port box and Refresh while connected so the port cannot
        /// change under an open connection; the listed items, separators included, show only while
        /// connected.
        /// </summary>
        private void ShowConnectedState(bool connected)
        {
            ToolStripButtonConnect.Visible = !connected;
            ToolStripComboBoxSerialPort.Enabled = !connected;
            ToolStripButtonRefresh.Enabled = !connected;
            Array.ForEach(new ToolStripItem[]
            {
                ToolStripButtonDisconnect, ToolStripLabelConnected, ToolStripSeparatorAfterImportExport,
                SaveToDeviceToolStripMenuItem, LoadFromDeviceToolStripMenuItem, ToolStripSeparatorAdmin,
                ToolStripMenuItemChangePassword, ToolStripMenuItemRFD, ToolStripSeparatorDevice,
                ToolStripButtonSaveToDevice, ToolStripButtonLoadFromDevice,
            }, i => i.Visible = connected);
        }

        public void ShowInfoDialog(string text, string caption)
            => MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);

        public void ShowWarningDialog(string text, string caption)
            => MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

        public void ShowErrorDialog(string text, string caption)
            => MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);

        public bool ShowYesNoDialog(string text, string caption)
            => MessageBox.Show(this, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == System.Windows.Forms.DialogResult.Yes;

        public com.lanmeno.telvonia.Views.Interfaces.DialogResult ShowYesNoCancelDialog(string text, string caption)
        {
            // Anything but Yes or No, such as Cancel or closing the box, maps to Cancel.
            switch (MessageBox.Show(this, text, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case System.Windows.Forms.DialogResult.Yes: return com.lanmeno.telvonia.Views.Interfaces.DialogResult.Yes;
                case System.Windows.Forms.DialogResult.No: return com.lanmeno.telvonia.Views.Interfaces.DialogResult.No;
                default: return com.lanmeno.telvonia.Views.Interfaces.DialogResult.Cancel;
            }
        }

        public bool SelectFileForSave(string filter, out string filename)
            => SelectFileForSave(FileName, filter, out filename);

        public bool SelectFileForOpen(string filter, out string filename)
            => SelectFileForOpen(FileName, filter, out filename);

        /// <summary>
        /// Static so that a file can be picked without a form instance; the dialog is disposed once
        /// the choice is read.
        /// </summary>
        public static bool SelectFileForSave(string initialFileName, string filter, out string filename)
        {
            using (var dialog = new SaveFileDialog())
                return SelectFile(dialog, initialFileName, filter, out filename);
        }

        public static bool SelectFileForOpen(string initialFileName, string filter, out string filename)
        {
            using (var dialog = new OpenFileDialog())
                return SelectFile(dialog, initialFileName, filter, out filename);
        }

        /// <summary>
        /// Returns false with a null filename when the user cancels; the caller must store the
        /// chosen name itself, since FileName is not changed here.
        /// </summary>
        private static bool SelectFile(FileDialog dialog, string initialFileName, string filter, out string filename)
        {
            dialog.Filter = filter;
            dialog.FileName = initialFileName;
            bool selected = dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            filename = selected ? dialog.FileName : null;
            return selected;
        }

        /// <summary>
        /// Persists the user settings, including LastConnectedSerialPort.
        /// </summary>
        public void SaveSettings() => RS232TermApp.Properties.Settings.Default.Save();

        // The device config calls belong to the device tools; no item of the terminal leads here.
        public (string version, int errorCode) GetFw(string portName) => throw new NotSupportedException();

        public void SaveConfigToDevice(string portName, uint address, byte[] bytes) => throw new NotSupportedException();

        public byte[] GetConfigFromDevice(string portName, uint address) => throw new NotSupportedException();

        #endregion Methods
    }
}
