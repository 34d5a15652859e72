/*
 * Reads the command-line flags and chooses a run mode. -i and -u run this executable's own
 * installers to install or uninstall the service, and "install" only shows a message box. -f opens
 * the service in the foreground behind a window until that window closes. With no arguments at
 * all, it runs as a Windows service.
 */
using System;
using System.Collections.Specialized;
using System.Configuration.Install;
using log4net;
using System.ServiceProcess;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace NoahDownLoader
{
    static class Program
    {
        /// <summary>
        /// Simple Arguments container
        /// </summary>
        public class Arguments
        {
            /// <summary>
            /// StringDictionary stores its keys in lower case, so "-I" matches "-i". An argument
            /// given twice is kept once, and Count counts distinct arguments.
            /// </summary>
            private StringDictionary Parameters;
    
            /// <summary>
            /// Keeps each argument as it is given, under itself as the key.
            /// </summary>
            public Arguments(string[] Args)
            {
                this.Parameters = new StringDictionary();
                foreach (string Arg in Args)
                {
                    this.Parameters[Arg] = Arg;
                }
            }

            /// <summary>
            /// Returns null for an argument that was not given, which is what Main tests against.
            /// </summary>
            public string this[string Param]
            {
                get { return (this.Parameters[Param]); }
            }

            public int Count { get { return this.Parameters.Count; } }
        }
        /// <summary>
        /// Configuration manager class
        /// </summary>
        public static class SelfInstaller
        {
    
            // Path to service executable
            private static readonly string _exePath = Assembly.GetExecutingAssembly().Location;

            /// <summary>
            /// Runs the installers of this executable; false when they fail.
            /// </summary>
            public static bool InstallMe()
            {
                try
                {
                    // With only the executable's path, InstallHelper runs the installer classes of
                    // this assembly, such as NoahDownLoadServiceInstaller.
                    ManagedInstallerClass.InstallHelper(new string[] { _exePath });
                }
                catch (Exception ex)
                {
                    l.log.ErrorFormat("{0}", ex);
                    return (false);
                }
                return (true);
            }

            public static bool UninstallMe()
            {
                try
                {
                    // The "/u" switch makes InstallHelper run the same installers in uninstall
                    // mode.
                    ManagedInstallerClass.InstallHelper(new string[] { "/u", _exePath });
                }
                catch (Exception ex)
                {
                    l.log.ErrorFormat("{0}", ex);
                    return (false);
                }
                return (true);
            }
        }
        /// <summary>
        /// Each flag is tested on its own, in the order shown. For example, "-i -f" installs and
        /// then runs in the foreground. Any argument, even an unknown one, keeps the service from
        /// starting.
        /// </summary>
        static void Main(string[] Args)
        {
            Arguments CommandLine = new Arguments(Args);

            if (CommandLine["install"] != null)
                {
                    MessageBox.Show("No install implemented ...", "NoahDownLoader");
            };
            
            if (CommandLine["-i"] != null)
            {
                if (l.log.IsDebugEnabled) { l.log.DebugFormat("{0}", "Install ..."); } ;
                SelfInstaller.InstallMe();
            }

            if (CommandLine["-u"] != null)
            {
                if (l.log.IsDebugEnabled) { l.log.DebugFormat("{0}", "Un-Install ..."); };
                SelfInstaller.UninstallMe();
            }

            if(CommandLine["-f"] != null)
            {
                // Instead of running as a service, we simulate the service's on start method...
                NoahDownLoadService myService = new NoahDownLoadService();
                // The service is opened before the message loop. Application.Run blocks until the
                // form closes, and only then is the service closed.
                myService.Open();

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.Run(new ServiceForm());

                myService.Close();
            }

            // Otherwise run as a Service
            if (CommandLine.Count == 0)
                ServiceBase.Run(new NoahDownLoadService());
        }
    }
}
