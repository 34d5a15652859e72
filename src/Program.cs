using System.Collections.Specialized;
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
            private StringDictionary Parameters;
    
            /// <summary>
            /// Nothing from Args is stored, so the indexer always returns null and Count is always
            /// 0.
            /// </summary>
            public Arguments(string[] Args)
            {

            }

            public string this[string Param]
            {
                get { return (null); }
            }

            public int Count { get { return 0; } }
        }
        /// <summary>
        /// Configuration manager class
        /// </summary>
        public static class SelfInstaller
        {
    
            // Path to service executable
            private static readonly string _exePath = Assembly.GetExecutingAssembly().Location;

            /// <summary>
            /// Reports success without doing any work.
            /// </summary>
            public static bool InstallMe()
            {
                return (true);
            }

            public static bool UninstallMe()
            {
                return (true);
            }
        }
        /// <summary>
        /// Each switch is checked on its own, so several can act in one run. The service is started
        /// only when no arguments are present.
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

            // Runs the service logic in this process. Application.Run blocks until the form
            // closes, and only then is the service closed.
            if(CommandLine["-f"] != null)
            {
                // Instead of running as a service, we simulate the service's on start method...
                NoahDownLoadService myService = new NoahDownLoadService();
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
