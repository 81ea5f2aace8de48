using System;
using System.Windows.Forms;

namespace Toolkit.WinForms.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread: through Invoke when called from another
        /// thread, else directly.
        /// </summary>
        public static void UIThread(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
