/*
 * Creates the terminal window, lets a presenter subscribe to its events, and runs it until closed.
 */
using System;
using System.Windows.Forms;
using com.lanmeno.telvonia.Presenters.RS232Term;

namespace RS232TermApp
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var form = new FormRS232Term();
            new RS232TermPresenter(form);
            Application.Run(form);
        }
    }
}
