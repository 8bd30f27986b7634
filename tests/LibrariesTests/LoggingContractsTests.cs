/*
 * Round-trips a LogSettings holding one ElasticSearch target and one Splunk target through
 * MessagePack. ConvertToJson exposes the packed form, so the test can check that both targets,
 * their ExtraFields and the level survive, each tagged with its union case number. It then checks
 * that deserializing restores the concrete target types in the same order.
 */
using System.Linq;
using MELDEMEX.Logging.Contracts;
using MessagePack;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LibrariesTests
{
    public class LoggingContractsTests
    {
        [Fact]
        public void LogSettingsWithBothTargetsPacks()
        {
            var elastic = new ElasticSearchSettings { Host = "elastic.local", Port = 9200, IsEnabled = true };
            elastic.ExtraFields["app"] = "scanner";
            var splunk = new SplunkSettings { Host = "splunk.local", Port = 8088, IsStructured = true };
            splunk.ExtraFields["env"] = "test";
            // The level is compared as an int because it is packed as its number.
            var settings = new LogSettings { Level = LogLevel.Warn };
            settings.Targets.Add(elastic);
            settings.Targets.Add(splunk);

            byte[] packed = MessagePackSerializer.Serialize(settings);
            // The map keys are the property names, such as Level, Targets and Host.
            var json = JObject.Parse(MessagePackSerializer.ConvertToJson(packed));

            Assert.Equal((int)LogLevel.Warn, (int)json["Level"]);
            var targets = (JArray)json["Targets"];
            Assert.Equal(2, targets.Count);
            // Each entry is a union pair: the case number, then the concrete settings map.
            Assert.Equal(0, (int)targets[0][0]);
            Assert.Equal("elastic.local", (string)targets[0][1]["Host"]);
            Assert.Equal("scanner", (string)targets[0][1]["ExtraFields"]["app"]);
            Assert.True((bool)targets[0][1]["IsEnabled"]);
            Assert.Equal(1, (int)targets[1][0]);
            Assert.Equal(8088, (int)targets[1][1]["Port"]);
            Assert.True((bool)targets[1][1]["IsStructured"]);
            Assert.Equal("test", (string)targets[1][1]["ExtraFields"]["env"]);

            // The case numbers 0 and 1 bring back ElasticSearchSettings and SplunkSettings, in the
            // order they were added.
            var back = MessagePackSerializer.Deserialize<LogSettings>(packed).Targets.ToArray();
            Assert.Equal("scanner", Assert.IsType<ElasticSearchSettings>(back[0]).ExtraFields["app"]);
            Assert.Equal("test", Assert.IsType<SplunkSettings>(back[1]).ExtraFields["env"]);
        }
    }
}
