// Stand-in for the Silverlight SDK's System.Windows.Navigation (System.Windows.Controls.Navigation.dll).
using System;

namespace System.Windows.Navigation
{
    /// <summary>No frame hosts the pages here, so a page cannot navigate away.</summary>
    public sealed class NavigationService
    {
        public bool Navigate(Uri source)
        {
            return false;
        }
    }

    public sealed class NavigationEventArgs : EventArgs
    {
        public Uri Uri { get; internal set; }
    }

    /// <summary>No mapping is added from code, so every address maps to itself.</summary>
    public sealed class UriMapper
    {
        public Uri MapUri(Uri uri)
        {
            return uri;
        }
    }
}
