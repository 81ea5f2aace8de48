/*
 * Runs the real entry point to check the window as it first appears and that Exit saves the
 * settings, and checks that Refresh lists a newly appeared port and selects it when it was the
 * last connected one.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using com.lanmeno.telvonia.Views.Interfaces;
using Xunit;

namespace RS232TermApp.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainOpensTheDisconnectedTerminalAndExitSavesTheSettings()
        {
            string title = null;
            string[] fileItems = null, ports = null;
            bool inputEnabled = true;
            void OnIdle(object sender, EventArgs e)
            {
                // Unsubscribing first makes the check run once, on the first idle moment of the
                // message loop; Main blocks in Application.Run until Exit closes the window.
                Application.Idle -= OnIdle;
                var form = Application.OpenForms.OfType<FormRS232Term>().Single();
                title = form.Text;
                fileItems = ((ToolStripMenuItem)Ui.Item(form, "FileToolStripMenuItem")).DropDownItems
                    .OfType<ToolStripMenuItem>().Where(i => i.Available).Select(i => i.Text).ToArray();
                ports = ((IConfigAppView)form).SerialPortItems;
                inputEnabled = Ui.Input(form).Enabled;
                ((IConfigAppView)form).LastConnectedSerialPort = "/dev/ttySaved";
                Ui.Click(form, "ExitToolStripMenuItem");
            }
            Application.Idle += OnIdle;

            Program.Main();

            Assert.Equal("Serial Terminal 1.02", title);
            // Only available items count, so the device and admin items hidden by ShowDisconnected
            // are left out along with the other missing ones.
            Assert.Equal(new[] { "&Import...", "&Export...", "E&xit" }, fileItems);
            Assert.Equal(SerialPort.GetPortNames(), ports);
            Assert.Contains(Ui.DevicePort, ports);
            Assert.False(inputEnabled);
            // A fresh Settings instance reads the saved values, which proves the close wrote the
            // port name.
            Assert.Equal("/dev/ttySaved", new Properties.Settings().LastConnectedSerialPort);
        }

        [Fact]
        public void RefreshListsANewPortAndSelectsTheLastConnectedOne()
        {
            const string newPort = "/dev/ttyUSB77";
            Ui.WithTerminal(form =>
            {
                var view = (IConfigAppView)form;
                view.LastConnectedSerialPort = newPort;
                File.WriteAllText(newPort, "");
                try
                {
                    // The list is not live: the new port appears only after Refresh rereads the
                    // system.
                    Assert.DoesNotContain(newPort, view.SerialPortItems);
                    Ui.Click(form, "ToolStripButtonRefresh");
                    Assert.Contains(newPort, view.SerialPortItems);
                    Assert.Equal(newPort, view.SelectedSerialPort);
                }
                finally
                {
                    File.Delete(newPort);
                }
            });
        }
    }
}
