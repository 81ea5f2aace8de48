/*
 * Adds the serial connection settings, whose property names must match the names the presenter
 * looks up by reflection for export and import, and the connect work: the presenter calls DoMyWork
 * to connect and UndoMyWork on disconnect, on closing and after a failed connect.
 */
using System.IO.Ports;

namespace com.lanmeno.telvonia.Views.Interfaces.RS232Term
{
    /// <summary>
    /// The serial terminal window: its connection settings and the work done on connect and
    /// disconnect.
    /// </summary>
    public interface IRS232TermConfigView : IConfigAppView
    {
        int BaudRate { get; set; }
        int DataBits { get; set; }
        Parity Parity { get; set; }
        StopBits StopBits { get; set; }
        bool DtrEnable { get; set; }
        Handshake Handshake { get; set; }
        int ReadTimeout { get; set; }
        int WriteTimeout { get; set; }
        string PortName { get; set; }

        string ImportExportFileName { get; set; }
        bool SelectImportExportFileForSave(string filter, out string filename);
        bool SelectImportExportFileForOpen(string filter, out string filename);

        bool DoMyWork(string portName, out string strError);
        void UndoMyWork();
    }
}
