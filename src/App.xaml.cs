/*
 * Starts the application by loading settings through a ConfiguratorModel. If loading fails, it
 * shows an error and shuts down with exit code -1; otherwise it opens the main window with that
 * same model. It also registers a handler that appends the messages and stack traces of unhandled
 * exceptions to ex.log. A static helper appends free-form messages to report.log.
 */
using System;
using System.IO;
using System.Windows;

namespace LandaLix
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected ConfiguratorModel configurator;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The handler is registered before configuration loading, so an unhandled exception
            // raised while loading settings or building the window is still logged.
            AppDomain.CurrentDomain.UnhandledException += LogUnhandledException;

            configurator = new ConfiguratorModel();

            if (!configurator.LoadConfiguration())
            {
                MessageBox.Show("Configuration file is corrupted!", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                this.Shutdown(-1);
            }
            else
            {
                MainWindow wnd = new MainWindow(configurator);
                wnd.Show();
            }
        }

        static void LogUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // The relative path resolves against the current working directory. Append mode keeps
            // earlier crash entries.
            StreamWriter sw = new StreamWriter("ex.log", true);
            Exception e = (Exception)args.ExceptionObject;

            sw.WriteLine(string.Format("{0}", e.Message));
            sw.WriteLine(string.Format("{0}", e.StackTrace));
            // Only two levels of inner exceptions are written; anything nested deeper is not
            // logged.
            if (e.InnerException != null)
            {
                sw.WriteLine(string.Format("{0}", e.InnerException.Message));
                sw.WriteLine(string.Format("{0}", e.InnerException.StackTrace));
                if (e.InnerException.InnerException != null)
                {
                    sw.WriteLine(string.Format("{0}", e.InnerException.InnerException.Message));
                    sw.WriteLine(string.Format("{0}", e.InnerException.InnerException.StackTrace));
                }
            }
            sw.Close();
        }

        public static void WriteReport(string msg)
        {
            // Each call opens, appends one line and closes the file, so consecutive reports
            // accumulate.
            StreamWriter sw = new StreamWriter("report.log", true);

            sw.WriteLine(string.Format("{0}", msg));
            sw.Close();
        }
    }
}
