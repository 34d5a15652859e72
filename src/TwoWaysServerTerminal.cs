using log4net;
using log4net.Util;
using System;
using System.Collections;
using System.Configuration.Install;
using System.Management;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;

namespace NoahDownLoader
{
    #region //TwoWays Communication

    /// <summary>
    /// Static helpers for setting up a TCP remoting listener for two-way communication with the
    /// service.
    /// </summary>
    public class TwoWaysServerTerminal
    {
        #region TwoWaysSetup
        /// <summary>
        /// See your service's OnStart method for sample usage of this method
        /// </summary>
        /// <param name="port">The port on which you'd like to listen</param>
        /// <param name="tcpChannelName">The tcp channel name (single instance of a service must be unique)</param>
        /// <param name="remoteObject">The remote object to register with remoting services</param>
        /// <param name="remoteObjectUri">The uri for the remote object/typeName.  E.g., http://localhost:3000/ListenerProcess/RegisterHost.soap</param>
        public static void StartListening(int port, string tcpChannelName, MarshalByRefObject remoteObject, string remoteObjectUri)
        {
            ChannelServices.RegisterChannel(CreateTcpChannel(port, tcpChannelName), false);
            RemotingServices.Marshal(remoteObject, remoteObjectUri);
        }

        /// <summary>
        /// Makes a two-way TCP channel; the server side deserializes all types (TypeFilterLevel.Full).
        /// </summary>
        private static TcpChannel CreateTcpChannel(int port, string tcpChannelName)
         {
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;

            Hashtable properties = new Hashtable();
            properties["name"] = tcpChannelName;
            properties["port"] = port;

            return (new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), serverProvider));
        }
        #endregion
    }

    #endregion
}
