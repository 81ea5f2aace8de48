/*
 * Checks that export writes each connection setting as a Name=Value line, that an edited file
 * imported back changes the next connection, and that a file with one bad line changes no setting.
 * Both tests use one file in the temp folder.
 */
using System.IO;
using System.IO.Ports;
using System.Reflection;
using com.lanmeno.telvonia.Views.Interfaces.RS232Term;
using Xunit;

namespace RS232TermApp.Tests
{
    public class ImportExportTests
    {
        private static readonly string FileName = Path.Combine(Path.GetTempPath(), "rs232term-test.cfg");

        [Fact]
        public void ExportedSettingsImportedWithAChangeAreUsedByTheNextConnect()
        {
            // Removes any earlier file so the lines compared below come from this export only.
            File.Delete(FileName);
            Ui.WithTerminal(form =>
            {
                var view = (IRS232TermConfigView)form;
                view.ImportExportFileName = FileName;
                view.SelectedSerialPort = Ui.DevicePort;
                Ui.Click(form, "ToolStripButtonConnect");
                Ui.AnswerDialogs(form, () => Ui.Click(form, "ExportToolStripMenuItem"));
                // Lines follow the presenter's ConnectionSettings order, with enums and bools
                // written by their names, such as Parity=None and DtrEnable=False.
                Assert.Equal(new[]
                {
                    "PortName=" + Ui.DevicePort, "BaudRate=115200", "DataBits=8", "Parity=None", "StopBits=One",
                    "DtrEnable=False", "Handshake=None", "ReadTimeout=2000", "WriteTimeout=2000",
                }, File.ReadAllLines(FileName));
                Ui.Click(form, "ToolStripButtonDisconnect");

                File.WriteAllText(FileName, File.ReadAllText(FileName).Replace("BaudRate=115200", "BaudRate=9600"));
                view.SelectedSerialPort = "";
                Ui.AnswerDialogs(form, () => Ui.Click(form, "ImportToolStripMenuItem"));
                Ui.Click(form, "ToolStripButtonConnect");

                // The private port field shows the connection actually opened with the imported
                // 9600 baud rather than the 115200 default.
                var port = (SerialPort)typeof(FormRS232Term).GetField("_serialPort", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.True(port.IsOpen);
                Assert.Equal(Ui.DevicePort, port.PortName);
                Assert.Equal(9600, port.BaudRate);
                Assert.Equal(FileName, view.ImportExportFileName);
            });
        }

        [Fact]
        public void ImportOfAFileWithABadLineOrValueShowsAnErrorAndChangesNothing()
        {
            Ui.WithTerminal(form =>
            {
                var view = (IRS232TermConfigView)form;
                view.ImportExportFileName = FileName;
                // One failure of each kind: an unknown name, a value the converter cannot parse,
                // and a number that parses but is not a defined Parity. The valid DataBits=7 line
                // before it must not be applied either.
                foreach (var bad in new[] { "Speed=9600", "BaudRate=fast", "Parity=9" })
                {
                    File.WriteAllLines(FileName, new[] { "DataBits=7", bad });
                    var dialogs = Ui.AnswerDialogs(form, () => Ui.Click(form, "ImportToolStripMenuItem"));
                    Assert.Equal(2, dialogs.Count);
                    Assert.Equal(8, view.DataBits);
                    Assert.Equal(115200, view.BaudRate);
                    Assert.Equal(Parity.None, view.Parity);
                }
            });
        }
    }
}
