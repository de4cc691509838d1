// Stands in for the phone's Microsoft.Phone.Shell: the app's lifetime service and its events.
using System;

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        /// <summary>
        /// Activated and Deactivated are never raised in this stub, whereas the phone raises them
        /// when the app leaves and returns.
        /// </summary>
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        internal void OnLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void OnClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }
}
