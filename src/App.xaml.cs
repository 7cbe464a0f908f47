using System.Windows;
using App;

namespace CSApp
{
    /// <summary>
    /// The application: on start-up the shell page becomes the root visual. It stands outside
    /// namespace App, whose files open that namespace with a using directive that a type named
    /// App inside it would hide.
    /// </summary>
    public sealed class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }
    }
}
