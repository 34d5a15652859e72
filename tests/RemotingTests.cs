/*
 * Opens the service, reaches it through a remoting proxy at its tcp URL and reads its ServiceName,
 * then closes it and expects the same proxy to fail.
 */
using System;
using Xunit;

namespace NoahDownLoader.Tests
{
    public class RemotingTests
    {
        [Fact]
        public void ServiceIsReachableBetweenOpenAndClose()
        {
            string url = "tcp://localhost:" + NoahDownLoadService.PORT + "/" + NoahDownLoadService.OBJECT_URI;
            NoahDownLoadService service = new NoahDownLoadService();

            // Runs twice so that Close must free the channel and the object for a second Open to
            // succeed.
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
