using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;

namespace UIUtility.Controls
{
    /// <summary>
    /// A text box that opens the Windows touch keyboard when it is touched.
    /// </summary>
    public class TouchEnabledTextBox : TextBox
    {
        private static readonly string TouchKeyboardPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"microsoft shared\ink\TabTip.exe");

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
            try
            {
                Process.Start(TouchKeyboardPath);
            }
            catch (Win32Exception)
            {
                // No touch keyboard on this machine: the text box still takes typed input.
            }
        }
    }
}
