// Stands in for the phone's System.Windows.MessageBox: the device's user answers it.
using System;

namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        OK,
        Cancel
    }

    public static class MessageBox
    {
        /// <summary>
        /// Set by the device: shows the box to its user and returns the answer.
        /// </summary>
        internal static Func<string, string, MessageBoxButton, MessageBoxResult> User;

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return User(messageBoxText, caption, button);
        }
    }
}
