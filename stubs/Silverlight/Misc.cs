// Stand-in for the rest of Silverlight that src names: System.Windows.Data's Binding, the
// dispatcher timer, and namespaces src opens with a using directive without calling any of
// their types (each holds one empty internal type so that the directive resolves).
using System;

namespace System.Windows.Data
{
    /// <summary>Nothing is bound here.</summary>
    public class Binding
    {
        public Binding(string path)
        {
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>There is no message loop here: an invoked action runs at once, on the caller's
    /// thread.</summary>
    public sealed class Dispatcher
    {
        public DispatcherOperation BeginInvoke(Action a)
        {
            a();
            return new DispatcherOperation();
        }
    }

    public sealed class DispatcherOperation
    {
    }

    /// <summary>There is no message loop here, so a started timer never ticks.</summary>
    public class DispatcherTimer
    {
        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
        }

        public void Stop()
        {
        }
    }
}

namespace System.Net.Browser
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Interop
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Browser
{
    /// <summary>The page that hosts the plug-in. There is no browser here: nothing is shown and
    /// no window opens.</summary>
    public static class HtmlPage
    {
        private static readonly HtmlWindow window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return window; }
        }
    }

    public sealed class HtmlWindow
    {
        public void Alert(string alertText)
        {
        }

        public HtmlWindow Navigate(Uri navigateToUri, string target, string targetFeatures)
        {
            return null;
        }
    }
}

namespace System.Windows.Documents
{
    using System.Collections.ObjectModel;
    using System.Windows.Media;

    public sealed class Run
    {
        public string Text { get; set; }

        public Brush Foreground { get; set; }
    }

    public sealed class InlineCollection : Collection<Run>
    {
    }

    public sealed class Paragraph
    {
        private readonly InlineCollection inlines = new InlineCollection();

        public InlineCollection Inlines
        {
            get { return inlines; }
        }
    }

    public sealed class BlockCollection : Collection<Paragraph>
    {
    }

    /// <summary>A position in a rich text box's content; nothing is laid out here.</summary>
    public sealed class TextPointer
    {
    }

    /// <summary>Nothing is laid out or shown, so selecting changes nothing.</summary>
    public sealed class TextSelection
    {
        public void Select(TextPointer anchorPosition, TextPointer movingPosition)
        {
        }
    }
}

namespace System.Windows.Ink
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Interactivity
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Media.Effects
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Resources
{
    internal static class NamespaceAnchor
    {
    }
}
