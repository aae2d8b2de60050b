/*
 * Round-trips eRTLS models through their two serialised forms. An ErtlsProject goes through toJson
 * and fromJson, and ErtlsNode lines go through ErtlsCsv, whose Validate is also run on a temporary
 * file.
 */
using System.IO;
using Ertls;
using lanlaZa.Model.eRTLS;
using lanlaZa.Tools.Serialization.eRTLS;
using Xunit;

namespace Jalnotor.Tests.LanlaZa
{
    public class ErtlsTests
    {
        [Fact]
        public void ProjectRoundTripsThroughJson()
        {
            var project = new ErtlsProject { Id = "p1", Name = "Hall", Technology = ErtlsTech.Synovio };
            project.Nodes.Add(new ErtlsNode { Id = "N1", FloorName = "F0", PosX = 1.5 });
            project.CreateFloors();

            var read = new ErtlsProject();
            Assert.True(read.fromJson(project.toJson()));
            Assert.Equal("Hall", read.Name);
            Assert.Equal(ErtlsTech.Synovio, read.Technology);
            Assert.Equal(1.5, read.Nodes[0].PosX);
            // The F0 floor, named only by the node, is found after reading back the project on
            // which CreateFloors ran.
            Assert.NotNull(read.GetFloor("F0"));
            // ServicePort is never set here, so this compares the value the project holds by
            // default.
            Assert.Equal(project.SynovioMicroservice.ServicePort, read.SynovioMicroservice.ServicePort);
        }

        [Fact]
        public void CsvLinesRoundTripAndFilesAreValidated()
        {
            var node = new ErtlsNode { Id = "N1", LocalName = "tag1", NodeType = ErtlsNodeType.BleTag, Technology = ErtlsTech.Bluetooth, FloorName = "F0", NetworkId = 3, IsEnabled = false };
            string line = ErtlsCsv.WriteLine(node);
            Assert.True(ErtlsCsv.TryParseLine(line, out ErtlsNode read));
            Assert.Equal(("N1", ErtlsNodeType.BleTag, 3u, false), (read.Id, read.NodeType, read.NetworkId, read.IsEnabled));
            // A line with only three ';'-separated fields is rejected.
            Assert.False(ErtlsCsv.TryParseLine("N1;tag1;BleTag", out _));

            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(file, new[] { ErtlsCsv.Header, line });
                Assert.Equal(string.Empty, ErtlsCsv.Validate(file));
                File.WriteAllLines(file, new[] { ErtlsCsv.Header, line, line });
                Assert.StartsWith("Line 3: duplicate Bluetooth node", ErtlsCsv.Validate(file));
            }
            finally { File.Delete(file); }
        }
    }
}
