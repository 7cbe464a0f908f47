using System.Windows;

namespace App
{
    /// <summary>
    /// The application: on start-up the shell page becomes the root visual.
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
