// Stand-in for the browser plug-in that hosts a Silverlight application: it creates App, raises
// its Startup, prints the root visual it got or the exception that stopped it, and exits 0 or 1.
using System;
using System.Linq;

namespace Host
{
    public static class Program
    {
        public static int Main()
        {
            try
            {
                CSApp.App app = new CSApp.App();
                app.RaiseStartup();
                Console.WriteLine("Root visual: " + (app.RootVisual == null ? "(none)" : app.RootVisual.GetType().FullName));
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Start-up stopped:");
                for (Exception inner = e; inner != null; inner = inner.InnerException)
                {
                    Console.WriteLine(inner.GetType().FullName + ": " + inner.Message);
                    string[] frames = (inner.StackTrace ?? "").Split('\n');
                    foreach (string frame in frames.Take(6))
                    {
                        Console.WriteLine("  " + frame.Trim());
                    }
                }
                return 1;
            }
        }
    }
}
