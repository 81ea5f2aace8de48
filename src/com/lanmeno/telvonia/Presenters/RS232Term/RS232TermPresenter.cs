using System;
using System.Linq;
using com.lanmeno.telvonia.Views.Interfaces.RS232Term;

namespace com.lanmeno.telvonia.Presenters.RS232Term
{
    /// <summary>
    /// Drives the serial terminal window: its title and port list, connecting and disconnecting,
    /// and closing.
    /// </summary>
    public class RS232TermPresenter
    {
        private readonly IRS232TermConfigView _view;

        public RS232TermPresenter(IRS232TermConfigView view)
        {
            _view = view;
            _view.ViewLoaded += OnViewLoaded;
            _view.SerialPortRefreshEvent += (s, e) => RefreshSerialPorts();
            _view.ConnectEvent += OnConnect;
            _view.DisconnectEvent += OnDisconnect;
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
                if (!_view.DoMyWork(port, out string error))
                    throw new InvalidOperationException(error);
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

        private void OnViewClosing(object sender, EventArgs e)
        {
            _view.UndoMyWork();
            _view.SaveSettings();
            _view.ConfirmViewClosing(true);
        }
    }
}
