using System.Windows.Controls;

namespace App
{
    /// <summary>
    /// The sign-in window that the account link opens when nobody is signed in. Its form is not
    /// in the build: the window alone.
    /// </summary>
    public sealed class AccountDialog : ChildWindow
    {
    }
}
