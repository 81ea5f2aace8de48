/*
 * Checks the terminal window end to end against the device on Ui.DevicePort. Each test gets a
 * fresh window from Ui.WithTerminal and connects through Connect. It then types into the input box
 * with Ui.Type, which raises KeyUp, and asserts on the output box text and control states.
 */
using System.Linq;
using System.Windows.Forms;
using com.lanmeno.telvonia.Views.Interfaces;
using Xunit;

namespace RS232TermApp.Tests
{
    /// <summary>
    /// The terminal's jobs against the device stand-in on the port that stubs/device.sh exports.
    /// </summary>
    public class TerminalTests
    {
        /// <summary>
        /// Sets the port through the view interface before clicking, so the connect click uses that
        /// port.
        /// </summary>
        private static void Connect(Form form, string port)
        {
            ((IConfigAppView)form).SelectedSerialPort = port;
            Ui.Click(form, "ToolStripButtonConnect");
        }

        [Fact]
        public void ConnectShowsTheStartReplyWithoutStatusLines()
        {
            Ui.WithTerminal(form =>
            {
                Connect(form, Ui.DevicePort);
                Assert.Contains("Terminal ready", Ui.Output(form));
                // The connect output must not contain this status-line text, only the start reply.
                Assert.DoesNotContain("~00@", Ui.Output(form));
                Assert.True(Ui.Input(form).Enabled);
                Assert.True(Ui.Item(form, "ToolStripLabelConnected").Available);
                Assert.Equal(Ui.DevicePort, ((IConfigAppView)form).LastConnectedSerialPort);
            });
        }

        [Fact]
        public void ConnectToAnEmptyOrMissingPortShowsAnErrorAndStaysDisconnected()
        {
            Ui.WithTerminal(form =>
            {
                foreach (var port in new[] { "", "/dev/ttyUSB_missing" })
                {
                    // Connect runs inside AnswerDialogs so the timer closes the error box that the
                    // click opens. Otherwise the modal box would block the test.
                    var dialogs = Ui.AnswerDialogs(form, () => Connect(form, port));
                    // Exactly one dialog must appear for each bad port, first "" and then the
                    // missing device path.
                    Assert.Single(dialogs);
                    Assert.False(Ui.Input(form).Enabled);
                    Assert.True(Ui.Item(form, "ToolStripButtonConnect").Available);
                }
            });
        }

        [Fact]
        public void ReturnSendsTheLineAndShowsTheReply()
        {
            Ui.WithTerminal(form =>
            {
                Connect(form, Ui.DevicePort);
                Ui.Type(form, "hello", Keys.Return);
                // EndsWith ignores the earlier start reply and checks only the sent line and its
                // reply.
                Assert.EndsWith("hello\r\n> hello\r\r\n", Ui.Output(form));
                Assert.Equal("", Ui.Input(form).Text);

                var before = Ui.Output(form);
                // Return on an empty box must add nothing to the output, so the text is compared
                // with the snapshot taken before.
                Ui.Type(form, "", Keys.Return);
                Assert.Equal(before, Ui.Output(form));
            });
        }

        [Fact]
        public void APasswordPromptMasksTheInputAndTheEchoUntilTheNextReply()
        {
            Ui.WithTerminal(form =>
            {
                Connect(form, Ui.DevicePort);
                Ui.Type(form, "login", Keys.Return);
                Assert.True(Ui.Input(form).UseSystemPasswordChar);

                Ui.Type(form, "secret", Keys.Return);
                // The six-character "secret" must appear as six asterisks in the echo.
                Assert.Contains("******\r\n1 Password accepted", Ui.Output(form));
                Assert.DoesNotContain("secret", Ui.Output(form));
                Assert.False(Ui.Input(form).UseSystemPasswordChar);
            });
        }

        [Fact]
        public void EscapeSendsTheCancelFrameAndClearsTheInput()
        {
            Ui.WithTerminal(form =>
            {
                Connect(form, Ui.DevicePort);
                Ui.Type(form, "half typed", Keys.Escape);
                Assert.EndsWith("Cancelled\r\r\n", Ui.Output(form));
                Assert.Equal("", Ui.Input(form).Text);
            });
        }

        [Fact]
        public void DisconnectDisablesTheInputAndConnectWorksAgain()
        {
            Ui.WithTerminal(form =>
            {
                Connect(form, Ui.DevicePort);
                Ui.Click(form, "ToolStripButtonDisconnect");
                Assert.False(Ui.Input(form).Enabled);

                Connect(form, Ui.DevicePort);
                Assert.True(Ui.Input(form).Enabled);
                // Two "Terminal ready" lines show that reconnecting keeps the old output and adds
                // a new start reply.
                Assert.Equal(2, Ui.Output(form).Split('\n').Count(l => l.StartsWith("Terminal ready")));
            });
        }
    }
}
