using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Xunit;

namespace NoahDownLoader.Tests
{
    public class RemotingTests
    {
        public class Adder : MarshalByRefObject
        {
            public int Add(int a, int b)
            {
                return (a + b);
            }
        }

        [Fact]
        public void StartListeningServesTheObjectOverTcp()
        {
            Adder adder = new Adder();
            TwoWaysServerTerminal.StartListening(8766, "AdderChannel", adder, "Adder");
            try
            {
                Adder remote = (Adder)Activator.GetObject(typeof(Adder), "tcp://localhost:8766/Adder");

                Assert.True(RemotingServices.IsTransparentProxy(remote));
                Assert.Equal(5, remote.Add(2, 3));
            }
            finally
            {
                ChannelServices.UnregisterChannel(ChannelServices.GetChannel("AdderChannel"));
                RemotingServices.Disconnect(adder);
            }
        }

        [Fact]
        public void ServiceIsReachableBetweenOpenAndClose()
        {
            string url = "tcp://localhost:" + NoahDownLoadService.PORT + "/" + NoahDownLoadService.OBJECT_URI;
            NoahDownLoadService service = new NoahDownLoadService();

            for (int run = 0; run < 2; run++)
            {
                service.Open();
                NoahDownLoadService remote = (NoahDownLoadService)Activator.GetObject(typeof(NoahDownLoadService), url);
                Assert.Equal("Noah DownLoader Service", remote.ServiceName);

                service.Close();
                Assert.ThrowsAny<Exception>(() => remote.ServiceName);
            }
        }
    }
}
