// Stands in for the phone's page navigation (Microsoft.Phone.Controls and System.Windows.Navigation):
// the app's one frame, its pages, their navigation service and query string.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows.Navigation
{
    /// <summary>
    /// Silverlight's NavigationMode also has Forward and Refresh, which this enum lacks.
    /// </summary>
    public enum NavigationMode
    {
        New,
        Back
    }

    /// <summary>
    /// Only the mode is carried; the Uri and Content that Silverlight's NavigationEventArgs gives
    /// are absent.
    /// </summary>
    public class NavigationEventArgs : EventArgs
    {
        internal NavigationEventArgs(NavigationMode mode)
        {
            NavigationMode = mode;
        }

        public NavigationMode NavigationMode { get; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Only Navigate is offered, while Silverlight's NavigationService also has GoBack, CanGoBack
    /// and navigation events.
    /// </summary>
    public class NavigationService
    {
        readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }
    }

    public class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        Uri pending;

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Queues the navigation for the next dispatcher pass; a second one before then replaces it.
        /// </summary>
        public bool Navigate(Uri source)
        {
            if (pending == null)
                Dispatcher.BeginInvoke(NavigatePending);
            pending = source;
            return true;
        }

        void NavigatePending()
        {
            Uri source = pending;
            pending = null;
            string[] parts = source.OriginalString.Split('?');
            Assembly assembly = Application.Current.GetType().Assembly;
            XElement view = XamlLoader.Read(assembly, parts[0].TrimStart('/'));
            if (view == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return;
            }
            var query = new Dictionary<string, string>();
            foreach (string pair in (parts.Length > 1 ? parts[1] : "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] keyValue = pair.Split(new[] { '=' }, 2);
                query[Uri.UnescapeDataString(keyValue[0])] = keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : "";
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(XamlLoader.ClassOf(view), true));
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext(query);
            if (Content != null)
                backStack.Push((PhoneApplicationPage)Content);
            Show(page, NavigationMode.New);
        }

        /// <summary>
        /// Shows the previous page again; false when there is none.
        /// </summary>
        internal bool GoBack()
        {
            if (backStack.Count == 0)
                return false;
            Show(backStack.Pop(), NavigationMode.Back);
            return true;
        }

        void Show(PhoneApplicationPage page, NavigationMode mode)
        {
            var e = new NavigationEventArgs(mode);
            (Content as PhoneApplicationPage)?.OnNavigatedFrom(e);
            Content = page;
            page.OnNavigatedTo(e);
            Navigated?.Invoke(this, e);
            page.RaiseLoaded();
        }
    }
}
