// Stands in for Silverlight's elements on the phone (System.Windows, .Controls, .Shapes, .Media,
// .Input): the members that the app and its views use. They hold their values and raise their
// events; nothing is laid out or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Only the four-side constructor exists and the sides are read-only here, while Silverlight's
    /// Thickness also takes one uniform length and lets each side be set.
    /// </summary>
    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public class UIElement
    {
        public event EventHandler<GestureEventArgs> Tap;

        /// <summary>
        /// False lets taps pass through to what lies beneath.
        /// </summary>
        public bool IsHitTestVisible { get; set; } = true;

        internal bool TakesTap
        {
            get { return Tap != null && IsHitTestVisible; }
        }

        /// <summary>
        /// The tap reaches only this element's handlers, whereas Silverlight's Tap is a routed
        /// event that also bubbles up to the parents.
        /// </summary>
        internal void RaiseTap()
        {
            Tap?.Invoke(this, new GestureEventArgs());
        }

        /// <summary>
        /// The elements inside this one, in the order they were added.
        /// </summary>
        internal virtual IEnumerable<UIElement> Visuals
        {
            get { return Enumerable.Empty<UIElement>(); }
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }
        /// <summary>
        /// Width and Height start at 0 here, whereas in Silverlight they start as NaN, which leaves
        /// the size to layout.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public Thickness Margin { get; set; }

        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Loaded is raised only through this call, which the frame makes for the page it shows,
        /// not for every element as it enters the tree as in Silverlight.
        /// </summary>
        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// The search walks only the elements under Visuals, depth first, and never matches this
        /// element itself, whereas Silverlight looks the name up in the view's XAML namescope.
        /// </summary>
        public object FindName(string name)
        {
            foreach (UIElement element in Visuals)
            {
                FrameworkElement child = element as FrameworkElement;
                object found = child == null ? null : child.Name == name ? child : child.FindName(name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        /// <summary>
        /// The control that has the focus, if any.
        /// </summary>
        internal static Control Focused;

        bool enabled = true;

        /// <summary>
        /// A control that is disabled loses the focus.
        /// </summary>
        public bool IsEnabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (!enabled && Focused == this)
                    Focused = null;
            }
        }

        public bool Focus()
        {
            if (enabled)
                Focused = this;
            return enabled;
        }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> Visuals
        {
            get { return Content is UIElement ? new[] { (UIElement)Content } : Enumerable.Empty<UIElement>(); }
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public Brush Foreground { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
    }

    public class ListBox : Control
    {
        public IEnumerable ItemsSource { get; set; }

        /// <summary>
        /// The property of each item that the list shows.
        /// </summary>
        public string DisplayMemberPath { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> Visuals
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }

    /// <summary>
    /// A row of a Grid; its height only lays out, so it holds none.
    /// </summary>
    public class RowDefinition
    {
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
        public Brush Fill { get; set; }
    }
}

namespace System.Windows.Media
{
    public struct Color
    {
        internal Color(byte r, byte g, byte b)
        {
            A = 255;
            R = r;
            G = g;
            B = b;
        }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
    }

    /// <summary>
    /// Only six colours exist here, while Silverlight's Colors also has others such as Gray, Orange
    /// and Transparent.
    /// </summary>
    public static class Colors
    {
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }
        public static Color Green { get { return new Color(0, 128, 0); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0); } }
    }

    public abstract class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }
}
