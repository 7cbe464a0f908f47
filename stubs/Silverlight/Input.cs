// Stand-in for Silverlight's System.Windows.Input: the key and mouse event types that src's
// handlers take. There is no input device here, so nothing raises them.
using System;

namespace System.Windows.Input
{
    public enum Key
    {
        Enter,
        Escape,
        Space,
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public sealed class Cursor
    {
    }

    public static class Cursors
    {
        private static readonly Cursor hand = new Cursor();

        public static Cursor Hand
        {
            get { return hand; }
        }
    }

    public class MouseEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public bool Handled { get; set; }
    }
}
