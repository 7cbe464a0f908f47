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
    public class DispatcherTimer
    {
    }
}

namespace System.Windows.Browser
{
    internal static class NamespaceAnchor
    {
    }
}

namespace System.Windows.Documents
{
    internal static class NamespaceAnchor
    {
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
