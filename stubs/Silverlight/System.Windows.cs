// Stand-in for Silverlight's System.Windows core (System.Windows.dll): the dependency-property
// store, the element base classes, Application and the routed-event types that src calls.
// Nothing is drawn and no XAML is parsed.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    /// <summary>Identifies a property kept in a DependencyObject's value store.</summary>
    public sealed class DependencyProperty
    {
        internal DependencyProperty(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; private set; }
    }

    /// <summary>An object whose dependency properties keep what is set.</summary>
    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        private readonly System.Windows.Threading.Dispatcher dispatcher = new System.Windows.Threading.Dispatcher();

        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get { return dispatcher; }
        }

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    /// <summary>Base element. Input events are declared; no input device raises them here.</summary>
    public class UIElement : DependencyObject
    {
        public Transform RenderTransform { get; set; }

        public Visibility Visibility { get; set; }

        public event RoutedEventHandler LostFocus;

        public event MouseButtonEventHandler MouseRightButtonDown;

        public event MouseEventHandler MouseEnter;

        public event MouseEventHandler MouseLeave;
    }

    public enum Visibility
    {
        Visible,
        Collapsed,
    }

    public enum FlowDirection
    {
        LeftToRight,
        RightToLeft,
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
            : this()
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; private set; }

        public double Top { get; private set; }

        public double Right { get; private set; }

        public double Bottom { get; private set; }
    }

    public class FrameworkElement : UIElement
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public Thickness Margin { get; set; }

        public object Tag { get; set; }

        public object DataContext { get; set; }

        public Cursor Cursor { get; set; }

        public FlowDirection FlowDirection { get; set; }

        /// <summary>No XAML is parsed, so no named element exists and nothing is found.</summary>
        public object FindName(string name)
        {
            return null;
        }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public sealed class StartupEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The application object. The browser plug-in creates it and raises Startup; here the host
    /// program does, through RaiseStartup.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;

        /// <summary>Loads a view's XAML into the component: no XAML is parsed, so nothing.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
        }

        internal void RaiseStartup()
        {
            if (Startup != null)
            {
                Startup(this, new StartupEventArgs());
            }
        }
    }

    /// <summary>No control template is applied here, so no visual state exists to go to.</summary>
    public static class VisualStateManager
    {
        public static bool GoToState(System.Windows.Controls.Control control, string stateName, bool useTransitions)
        {
            return false;
        }
    }

    public enum MessageBoxButton
    {
        OKCancel,
    }

    public enum MessageBoxResult
    {
        None,
        OK,
    }

    /// <summary>Nothing is shown and nobody answers, so every box ends with no choice made.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return MessageBoxResult.None;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return MessageBoxResult.None;
        }
    }
}
