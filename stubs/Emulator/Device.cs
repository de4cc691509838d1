// Stands in for the phone itself: launches the app, runs its dispatcher, shows the page as text
// and takes the user's commands. The console start and the tests both launch the app through it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Linq;
using hybridTest;
using Microsoft.Phone.Shell;

namespace Emulator
{
    public class Device
    {
        public const string Commands = "commands: tap N, type N text, back, wait SECONDS, show, quit";
        readonly BlockingCollection<string> input = new BlockingCollection<string>();
        readonly TextWriter screen;
        object shownPage;
        bool untilIdle;
        bool closed;

        public Device(TextWriter screen)
        {
            this.screen = screen;
        }

        public App App { get; private set; }

        /// <summary>
        /// Starts the app as the phone does: creates App, raises Launching and opens the manifest's
        /// start page.
        /// </summary>
        public void Launch()
        {
            Dispatcher.Reset();
            MessageBox.User = Ask;
            App = new App();
            PhoneApplicationService.Current.OnLaunching();
            XElement manifest = XElement.Load(typeof(App).Assembly.GetManifestResourceStream("WMAppManifest.xml"));
            XElement task = manifest.Descendants().First(e => e.Name.LocalName == "DefaultTask");
            App.RootFrame.Navigate(new Uri("/" + (string)task.Attribute("NavigationPage"), UriKind.Relative));
            Step();
        }

        public void Send(string line)
        {
            input.Add(line);
        }

        public void EndInput()
        {
            input.CompleteAdding();
        }

        /// <summary>
        /// Runs the timers and the commands as they come, until the input ends or the app closes.
        /// </summary>
        public void Run()
        {
            while (!closed)
            {
                string line;
                if (input.TryTake(out line, untilIdle ? 0 : 16))
                    Execute(line);
                else if (untilIdle || input.IsCompleted)
                    return;
                else
                    Step();
            }
        }

        /// <summary>
        /// Runs these commands, and answers to message boxes, one after another, as a user types them.
        /// </summary>
        public void Do(params string[] lines)
        {
            foreach (string line in lines)
                Send(line);
            untilIdle = true;
            try
            {
                Run();
            }
            finally
            {
                untilIdle = false;
            }
        }

        void Execute(string line)
        {
            string[] words = line.TrimStart().Split(new[] { ' ' }, 3);
            List<UIElement> listed = Listed();
            int number;
            double seconds;
            UIElement element = words.Length > 1 && int.TryParse(words[1], out number) && number >= 1 && number <= listed.Count ? listed[number - 1] : null;
            if (words[0] == "tap" && element != null)
                Dispatcher.Invoke(() => Tap(element));
            else if (words[0] == "type" && element is TextBox)
            {
                // Typing here writes the whole text at once into an enabled box without focusing
                // it, whereas on the phone the box takes the focus and its text changes key by
                // key.
                if (((TextBox)element).IsEnabled)
                    ((TextBox)element).Text = words.Length > 2 ? words[2] : "";
            }
            else if (words[0] == "back")
                Dispatcher.Invoke(Back);
            else if (words[0] == "wait" && words.Length > 1 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                var until = DateTime.UtcNow.AddSeconds(seconds);
                while (DateTime.UtcNow < until && !closed)
                {
                    Step();
                    Thread.Sleep(16);
                }
            }
            else if (words[0] == "quit")
                closed = true;
            else if (words[0] != "show" && words[0] != "")
                screen.WriteLine(Commands);
            if (closed)
                return;
            Dispatcher.Pass();
            Show();
        }

        static void Tap(UIElement element)
        {
            if (!(element is Button))
                element.RaiseTap();
            else if (((Button)element).IsEnabled)
                ((Button)element).RaiseClick();
        }

        void Back()
        {
            // The page is not asked first: Back goes straight to the back stack, whereas on the
            // phone the page's OnBackKeyPress runs first and can cancel the navigation.
            if (App.RootFrame.GoBack())
                return;
            PhoneApplicationService.Current.OnClosing();
            closed = true;
            screen.WriteLine("(the app closed)");
        }

        /// <summary>
        /// One dispatcher pass; a page that it opens is shown.
        /// </summary>
        void Step()
        {
            Dispatcher.Pass();
            if (Page != shownPage)
                Show();
        }

        MessageBoxResult Ask(string text, string caption, MessageBoxButton button)
        {
            screen.WriteLine("[" + caption + "] " + text + (button == MessageBoxButton.OKCancel ? " (ok or cancel)" : " (ok)"));
            string answer;
            // The end of the input answers Cancel.
            while (input.TryTake(out answer, untilIdle ? 0 : Timeout.Infinite))
            {
                if (answer.Trim() == "ok")
                    return MessageBoxResult.OK;
                if (answer.Trim() == "cancel" && button == MessageBoxButton.OKCancel)
                    return MessageBoxResult.Cancel;
                screen.WriteLine("answer ok or cancel");
            }
            return MessageBoxResult.Cancel;
        }

        object Page
        {
            get { return Application.Current.RootVisual is ContentControl ? ((ContentControl)Application.Current.RootVisual).Content : null; }
        }

        void Show()
        {
            shownPage = Page;
            if (Page == null)
                return;
            screen.WriteLine("== " + Page.GetType().Name + " ==");
            List<UIElement> listed = Listed();
            for (int i = 0; i < listed.Count; i++)
                screen.WriteLine((i + 1) + ". " + Describe(listed[i]));
        }

        /// <summary>
        /// The elements of the page that RootVisual holds which show text, are named or take a tap,
        /// in the order the page holds them; the commands number them so.
        /// </summary>
        public List<UIElement> Listed()
        {
            var listed = new List<UIElement>();
            var pending = new Stack<UIElement>();
            if (Application.Current.RootVisual != null)
                pending.Push(Application.Current.RootVisual);
            while (pending.Count > 0)
            {
                UIElement element = pending.Pop();
                if (((FrameworkElement)element).Name != null || Text(element) != null || element.TakesTap || element is Button)
                    listed.Add(element);
                foreach (UIElement child in element.Visuals.Reverse())
                    pending.Push(child);
            }
            return listed;
        }

        static string Text(UIElement element)
        {
            if (element is TextBlock)
                return ((TextBlock)element).Text;
            if (element is TextBox)
                return ((TextBox)element).Text;
            return element is ContentControl ? ((ContentControl)element).Content as string : null;
        }

        /// <summary>
        /// One element as the device shows it: its kind, name, text, colour, list and state.
        /// </summary>
        public static string Describe(UIElement element)
        {
            string line = element.GetType().Name;
            string name = ((FrameworkElement)element).Name;
            if (name != null)
                line += " " + name;
            if (Text(element) != null)
                line += " \"" + Text(element) + "\"";
            Rectangle rectangle = element as Rectangle;
            if (rectangle != null && rectangle.Fill is SolidColorBrush)
            {
                Color color = ((SolidColorBrush)rectangle.Fill).Color;
                line += " " + typeof(Colors).GetProperties().First(p => p.GetValue(null).Equals(color)).Name;
            }
            if (element.TakesTap)
                line += " (tap)";
            Control control = element as Control;
            if (control != null && !control.IsEnabled)
                line += " (disabled)";
            if (control != null && control == Control.Focused)
                line += " (focused)";
            ListBox list = element as ListBox;
            if (list != null && list.ItemsSource != null)
                foreach (object item in list.ItemsSource)
                    line += "\n     " + item.GetType().GetProperty(list.DisplayMemberPath).GetValue(item);
            return line;
        }
    }
}
