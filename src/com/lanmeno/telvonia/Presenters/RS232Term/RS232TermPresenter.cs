using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using com.lanmeno.telvonia.Views.Interfaces.RS232Term;

namespace com.lanmeno.telvonia.Presenters.RS232Term
{
    /// <summary>
    /// Drives the serial terminal window: its title and port list, connecting and disconnecting,
    /// import and export of the connection settings, and closing.
    /// </summary>
    public class RS232TermPresenter
    {
        private const string SettingsFilter = "Settings (*.cfg)|*.cfg|All files (*.*)|*.*";

        /// <summary>
        /// The connection settings that Export writes and Import reads, one "Name=Value" line each.
        /// </summary>
        private static readonly string[] ConnectionSettings =
        {
            "PortName", "BaudRate", "DataBits", "Parity", "StopBits", "DtrEnable", "Handshake", "ReadTimeout", "WriteTimeout",
        };

        private readonly IRS232TermConfigView _view;

        public RS232TermPresenter(IRS232TermConfigView view)
        {
            _view = view;
            _view.ViewLoaded += OnViewLoaded;
            _view.SerialPortRefreshEvent += (s, e) => RefreshSerialPorts();
            _view.ConnectEvent += OnConnect;
            _view.DisconnectEvent += OnDisconnect;
            _view.ExportEvent += OnExport;
            _view.ImportEvent += OnImport;
            _view.ViewClosing += OnViewClosing;
        }

        private void OnViewLoaded(object sender, EventArgs e)
        {
            _view.SetViewTitle(_view.ProductTitle + " " + _view.Version);
            RefreshSerialPorts();
            _view.ShowDisconnected();
        }

        /// <summary>
        /// Fills the port list with the machine's ports and selects the last connected one again
        /// when it is there.
        /// </summary>
        private void RefreshSerialPorts()
        {
            _view.SerialPortItems = _view.SerialPortNames;
            if (_view.SerialPortItems.Contains(_view.LastConnectedSerialPort))
                _view.SelectedSerialPort = _view.LastConnectedSerialPort;
        }

        /// <summary>
        /// Opens the selected port and starts the terminal; on an error the port is closed again
        /// and the window stays disconnected.
        /// </summary>
        private void OnConnect(object sender, EventArgs e)
        {
            string port = _view.SelectedSerialPort;
            try
            {
                _view.DoMyWork(port, out _);
            }
            catch (Exception ex)
            {
                _view.UndoMyWork();
                _view.ShowErrorDialog($"Cannot connect to \"{port}\": {ex.Message}", _view.ProductTitle);
                return;
            }
            _view.PortName = port;
            _view.LastConnectedSerialPort = port;
            _view.Status = "Connected to " + port;
            _view.ShowConnected();
        }

        private void OnDisconnect(object sender, EventArgs e)
        {
            _view.UndoMyWork();
            _view.Status = "Disconnected";
            _view.ShowDisconnected();
        }

        private void OnExport(object sender, EventArgs e)
        {
            if (!_view.SelectImportExportFileForSave(SettingsFilter, out string fileName))
                return;
            File.WriteAllLines(fileName, ConnectionSettings.Select(
                name => name + "=" + typeof(IRS232TermConfigView).GetProperty(name).GetValue(_view)));
            _view.ImportExportFileName = fileName;
        }

        /// <summary>
        /// Reads every line before it sets anything, so a bad line or value changes none of the
        /// settings.
        /// </summary>
        private void OnImport(object sender, EventArgs e)
        {
            if (!_view.SelectImportExportFileForOpen(SettingsFilter, out string fileName))
                return;
            var values = new Dictionary<PropertyInfo, object>();
            try
            {
                foreach (string line in File.ReadAllLines(fileName))
                {
                    string[] nameValue = line.Split(new[] { '=' }, 2);
                    if (nameValue.Length != 2 || !ConnectionSettings.Contains(nameValue[0]))
                        throw new FormatException($"Unknown setting \"{line}\".");
                    PropertyInfo property = typeof(IRS232TermConfigView).GetProperty(nameValue[0]);
                    object value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(nameValue[1]);
                    if (property.PropertyType.IsEnum && !Enum.IsDefined(property.PropertyType, value))
                        throw new FormatException($"Bad value \"{line}\".");
                    values[property] = value;
                }
            }
            catch (Exception ex)
            {
                _view.ShowErrorDialog($"Cannot import \"{fileName}\": {ex.Message}", _view.ProductTitle);
                return;
            }
            foreach (var setting in values)
                setting.Key.SetValue(_view, setting.Value);
            if (!string.IsNullOrEmpty(_view.PortName))
                _view.SelectedSerialPort = _view.PortName;
            _view.ImportExportFileName = fileName;
        }

        private void OnViewClosing(object sender, EventArgs e)
        {
            _view.UndoMyWork();
            _view.SaveSettings();
            _view.ConfirmViewClosing(true);
        }
    }
}
