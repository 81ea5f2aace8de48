using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.lanmeno.telvonia.Presenters.RS232Term;
using RS232TermApp;
using Xunit;

// The tests share one display, one device and the user settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RS232TermApp.Tests
{
    /// <summary>
    /// Drives the terminal window as a user does: its menu items, buttons and input box.
    /// </summary>
    internal static class Ui
    {
        /// <summary>The port of the device stand-in that stubs/device.sh runs.</summary>
        public static string DevicePort => Environment.GetEnvironmentVariable("DEVICE_PORT") ?? "/dev/ttyUSB0";

        /// <summary>
        /// Opens the window with its presenter as Program.Main joins them, runs the test on it
        /// and closes it again.
        /// </summary>
        public static void WithTerminal(Action<FormRS232Term> test)
        {
            var form = new FormRS232Term();
            new RS232TermPresenter(form);
            form.Show();
            try
            {
                test(form);
            }
            finally
            {
                form.Close();
            }
        }

        public static ToolStripItem Item(Form form, string name)
            => form.Controls.OfType<ToolStrip>().SelectMany(s => All(s.Items)).First(i => i.Name == name);

        private static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
            => items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(
                i is ToolStripDropDownItem menu ? All(menu.DropDownItems) : Enumerable.Empty<ToolStripItem>()));

        public static void Click(Form form, string name) => Item(form, name).PerformClick();

        public static TextBox Input(Form form) => (TextBox)form.Controls.Find("txtInput", true)[0];

        public static string Output(Form form) => form.Controls.Find("txtOutput", true)[0].Text;

        /// <summary>Types the text into the input box and releases the key, as KeyUp sees it.</summary>
        public static void Type(Form form, string text, Keys key)
        {
            var input = Input(form);
            input.Text = text;
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(input, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Runs the action and answers each dialog that it opens: a file dialog is accepted with
        /// the file name it was given, a message box is closed. Returns the dialogs' captions.
        /// </summary>
        public static List<string> AnswerDialogs(Form form, Action action)
        {
            var captions = new List<string>();
            var seen = new HashSet<Form>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    // A dialog is answered on the tick after it was first seen shown, once its
                    // modal loop runs.
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible && !seen.Add(f)).ToList())
                    {
                        captions.Add(dialog.Text);
                        if (dialog.AcceptButton != null)
                            dialog.AcceptButton.PerformClick();
                        else
                            dialog.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }
    }
}
