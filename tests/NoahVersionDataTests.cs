/*
 * Checks the NoahVersionData data contract: each property setter raises PropertyChanged with that
 * property's name, in setting order, and a DataContractSerializer round trip through a memory
 * stream writes the expected root element and namespace and reads every value back unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using NoahDownLoader.ServiceReference2;
using Xunit;

namespace NoahDownLoader.Tests
{
    public class NoahVersionDataTests
    {
        [Fact]
        public void SettersRaisePropertyChangedAndValuesSurviveSerialization()
        {
            NoahVersionData data = new NoahVersionData();
            List<string> changed = new List<string>();
            data.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            data.BuildNumber = "1.2.3";
            data.Components = new string[] { "core", "ui" };
            data.FileName = "noah.zip";
            data.ProductName = "Noah";
            data.RemoteUrl = "http://localhost/noah.zip";

            // Exactly five names in this order, so a setter that raises twice or not at all fails
            // the test.
            Assert.Equal(new string[] { "BuildNumber", "Components", "FileName", "ProductName", "RemoteUrl" }, changed);

            DataContractSerializer serializer = new DataContractSerializer(typeof(NoahVersionData));
            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, data);
            Assert.Contains("<NoahVersionData xmlns=\"http://privevex.org\"", System.Text.Encoding.UTF8.GetString(stream.ToArray()));

            // Rewinds the stream after writing; ReadObject would otherwise start at the end and
            // find nothing to read.
            stream.Position = 0;
            NoahVersionData copy = (NoahVersionData)serializer.ReadObject(stream);
            Assert.Equal("1.2.3", copy.BuildNumber);
            Assert.Equal(new string[] { "core", "ui" }, copy.Components);
            Assert.Equal("noah.zip", copy.FileName);
            Assert.Equal("Noah", copy.ProductName);
            Assert.Equal("http://localhost/noah.zip", copy.RemoteUrl);
        }
    }
}
