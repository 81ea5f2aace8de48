/*
 * Declares what a configuration tool's presenter may ask of its window and which user actions the
 * window reports as events. The members match FormConfigBase's public members by name and
 * signature, with Close matching Form.Close.
 */
using System;

namespace com.lanmeno.telvonia.Views.Interfaces
{
    /// <summary>
    /// The main window of a configuration tool, as its presenter sees it.
    /// </summary>
    public interface IConfigAppView
    {
        void SetViewTitle(string text);
        void Close();
        /// <summary>
        /// To be called from a ViewClosing handler; passing true lets the pending close go ahead.
        /// </summary>
        void ConfirmViewClosing(bool close);

        void ShowInfoDialog(string text, string caption);
        void ShowWarningDialog(string text, string caption);
        void ShowErrorDialog(string text, string caption);
        bool ShowYesNoDialog(string text, string caption);
        DialogResult ShowYesNoCancelDialog(string text, string caption);

        /// <summary>
        /// A false result means no file was chosen.
        /// </summary>
        bool SelectFileForSave(string filter, out string filename);
        bool SelectFileForOpen(string filter, out string filename);

        void SaveSettings();

        void ShowConnected();
        void ShowDisconnected();

        event EventHandler NewFileEvent;
        event EventHandler OpenFileEvent;
        event EventHandler SaveFileEvent;
        event EventHandler SaveAsFileEvent;
        event EventHandler ConnectEvent;
        event EventHandler DisconnectEvent;
        event EventHandler SaveToDeviceEvent;
        event EventHandler LoadFromDeviceEvent;
        event EventHandler ViewLoaded;
        event EventHandler ViewModified;
        event EventHandler ChangePasswordEvent;
        event EventHandler RFDEvent;
        event EventHandler ImportEvent;
        event EventHandler ExportEvent;
        event EventHandler ViewClosing;
        event EventHandler SerialPortRefreshEvent;

        string ProductTitle { get; set; }
        string ToolTitle { get; set; }
        string Status { get; set; }
        string CopywriteYear { get; set; }
        string Version { get; set; }
        string PublisherShort { get; }
        string PublisherLong { get; }

        /// <summary>
        /// SerialPortNames are the ports the system reports now, SerialPortItems the list the user
        /// sees; a refresh copies the former into the latter.
        /// </summary>
        string[] SerialPortNames { get; }
        string[] SerialPortItems { get; set; }
        string SelectedSerialPort { get; set; }
        /// <summary>
        /// Kept between runs once SaveSettings is called.
        /// </summary>
        string LastConnectedSerialPort { get; set; }
        string FileName { get; set; }
        bool NoDevice { get; }

        (string version, int errorCode) GetFw(string portName);
        void SaveConfigToDevice(string portName, uint address, byte[] bytes);
        byte[] GetConfigFromDevice(string portName, uint address);
    }
}
