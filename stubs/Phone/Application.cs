// Stands in for Silverlight's System.Windows.Application on the phone: the app object, its root
// visual and lifetime objects, LoadComponent for the views, and the unhandled-exception event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Interop;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public Application()
        {
            Current = this;
        }

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public SilverlightHost Host { get; } = new SilverlightHost();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(Exception exception)
        {
            UnhandledException?.Invoke(this, new ApplicationUnhandledExceptionEventArgs(exception));
        }

        /// <summary>
        /// Reads the view that the URI names ("/assembly;component/path") into the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}
