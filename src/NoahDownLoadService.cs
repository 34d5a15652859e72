using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.ServiceProcess;

namespace NoahDownLoader
{
    /// <summary>
    /// The Windows service. While it runs, it serves itself to remoting clients at
    /// tcp://localhost:PORT/OBJECT_URI.
    /// </summary>
    public class NoahDownLoadService : ServiceBase
    {
        internal const int PORT = 8765;
        internal const string CHANNEL_NAME = "NoahDownLoaderChannel";
        internal const string OBJECT_URI = "NoahDownLoadService";

        public NoahDownLoadService()
        {
            // Must equal the ServiceName set by the installer.
            this.ServiceName = "Noah DownLoader Service";
        }

        protected override void OnStart(string[] args)
        {
            this.Open();
        }

        protected override void OnStop()
        {
            this.Close();
        }

        /// <summary>
        /// Starts listening, with the service itself as the remote object.
        /// </summary>
        public void Open()
        {
            if (l.log.IsDebugEnabled) { l.log.DebugFormat("Open: port {0}", PORT); };
            TwoWaysServerTerminal.StartListening(PORT, CHANNEL_NAME, this, OBJECT_URI);
        }

        /// <summary>
        /// Unregisters the channel and disconnects the service, so that Open can run again.
        /// </summary>
        public void Close()
        {
            if (l.log.IsDebugEnabled) { l.log.DebugFormat("{0}", "Close"); };
            ChannelServices.UnregisterChannel(ChannelServices.GetChannel(CHANNEL_NAME));
            RemotingServices.Disconnect(this);
        }

        /// <summary>
        /// No lease: the service stays reachable for as long as it runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return (null);
        }
    }
}
