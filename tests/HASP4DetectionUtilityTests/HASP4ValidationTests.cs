/*
 * Exercises HASP4Validation against the AdminApi and ServiceController types that read two
 * environment variables. SENTINEL_LM_REPLY names a temp file whose XML is returned for every Admin
 * API query; deleting that file makes the license manager unreachable. SENTINEL_SERVICE_STATUS
 * picks the service state, and leaving it unset makes Status throw. The constructor points the
 * reply variable at a fresh temp file and clears the service state. Dispose clears the reply
 * variable and deletes the file.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using HASP4DetectionUtility;
using Xunit;

namespace HASP4DetectionUtilityTests
{
    /// <summary>
    /// One class, so the environment variables that point the stand-ins at a reply file and a
    /// service state are not shared with a parallel test.
    /// </summary>
    public class HASP4ValidationTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, so until Reply writes to it the manager is
        /// reachable but answers with empty text; xUnit builds a new instance, and so a new file,
        /// for each test.
        /// </summary>
        private readonly string _replyFile = Path.GetTempFileName();
        private readonly HASP4Validation _validation = new HASP4Validation();

        public HASP4ValidationTests()
        {
            Environment.SetEnvironmentVariable("SENTINEL_LM_REPLY", _replyFile);
            // Null removes the variable, so a test that does not set it sees the service as not
            // installed; it also undoes a value left by ServiceStates, which Dispose does not
            // reset.
            Environment.SetEnvironmentVariable("SENTINEL_SERVICE_STATUS", null);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SENTINEL_LM_REPLY", null);
            File.Delete(_replyFile);
        }

        private void Reply(string version, params string[] haspTypes)
        {
            // A null version leaves out the version element entirely, while " " writes an element
            // holding a single space.
            string versionElement = version == null ? "" : $"<version>{version}</version>";
            // Each type name becomes its own hasp element, in argument order, all with the same
            // haspid; for example Reply("9.16", "HASP4", "Sentinel HL Max") writes two.
            string hasps = string.Concat(Array.ConvertAll(haspTypes, t => $"<hasp><haspid>42</haspid><typename>{t}</typename></hasp>"));
            File.WriteAllText(_replyFile, "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><admin_response><admin_status><code>0</code></admin_status>" +
                $"<driver_info><name>Run-time Package</name>{versionElement}</driver_info>{hasps}</admin_response>");
        }

        /// <summary>
        /// The cases expect "9.15" and "10.1" to be current while "9.2" is old, so the comparison
        /// is not plain string order; a missing or blank version counts as old.
        /// </summary>
        [Theory]
        [InlineData("9.2", true)]
        [InlineData("9.15", false)]
        [InlineData("10.1", false)]
        [InlineData(null, true)]
        [InlineData(" ", true)]
        [InlineData("9", false)]
        public async Task RuntimeVersionRule(string version, bool old)
        {
            Reply(version);

            Assert.Equal(old, await _validation.CheckSentinelRunTimeIsOldVersion());
        }

        [Fact]
        public async Task NoLicenseManagerCountsAsOldRuntime()
        {
            // With the file gone, AdminApi's ReplyFile is null, so connect and adminGet both
            // report LicenseManagerUnreachable.
            File.Delete(_replyFile);

            Assert.True(await _validation.CheckSentinelRunTimeIsOldVersion());
            Assert.False(HASP4Validation.GetLicenseManagerInstalledVersion("", "").IsSuccess);
            Assert.False(await _validation.IsDongleConnected());
        }

        [Fact]
        public void InstalledVersionReadsTheRuntimePackage()
        {
            Reply("9.16");

            var response = HASP4Validation.GetLicenseManagerInstalledVersion("", "");

            Assert.True(response.IsSuccess);
            Assert.Equal("9.16", response.Data);
            Assert.Equal(SafeNet.Sentinel.AdminStatus.StatusOk, response.AdminStatus);
        }

        /// <summary>
        /// Expected names: the three "Sentinel HL" variants and "HASP HL Max" are supported, while
        /// "hasp hl", "HASP4", empty and null are not.
        /// </summary>
        [Theory]
        [InlineData("Sentinel HL Pro", true)]
        [InlineData("Sentinel HL Max", true)]
        [InlineData("Sentinel HL Drive", true)]
        [InlineData("HASP HL Max", true)]
        [InlineData("hasp hl", false)]
        [InlineData("HASP4", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void SupportedDongleNames(string typeName, bool supported)
        {
            Assert.Equal(supported, HASP4Validation.IsSupportedDongle(typeName));
        }

        [Fact]
        public async Task SupportedDongleIsFoundAndTyped()
        {
            // The supported key comes after an unsupported one, so finding it shows that every
            // hasp entry is looked at, not only the first.
            Reply("9.16", "HASP4", "Sentinel HL Max");

            Assert.True(await _validation.IsDongleConnected());
            Assert.Equal("Sentinel HL Max", await _validation.GetDongleType());
        }

        [Fact]
        public async Task UnsupportedOrMalformedRepliesFindNoDongle()
        {
            Reply("9.16", "HASP4");
            Assert.False(await _validation.IsDongleConnected());
            Assert.Equal("", await _validation.GetDongleType());

            // Truncated XML must give false, an empty type and a failed version read, not an
            // exception.
            File.WriteAllText(_replyFile, "<admin_response><hasp>");
            Assert.False(await _validation.IsDongleConnected());
            Assert.Equal("", await _validation.GetDongleType());
            Assert.False(HASP4Validation.GetLicenseManagerInstalledVersion("", "").IsSuccess);
        }

        /// <summary>
        /// "Broken" makes Enum.Parse throw ArgumentException, while null makes Status throw
        /// InvalidOperationException; the messages are matched by prefix because the error text
        /// follows them.
        /// </summary>
        [Theory]
        [InlineData("Running", true, "Service is running.")]
        [InlineData("Stopped", false, "Service is not running.")]
        [InlineData(null, false, "Service not found.")]
        [InlineData("Broken", false, "Error checking service: ")]
        public async Task ServiceStates(string status, bool running, string message)
        {
            Environment.SetEnvironmentVariable("SENTINEL_SERVICE_STATUS", status);

            var response = await _validation.CheckSentinelServiceIsRunning();

            Assert.Equal(running, response.IsSuccess);
            Assert.StartsWith(message, response.Message);
        }

        [Fact]
        public async Task RefusedLoginIsNotHASP4()
        {
            // Even with a reachable manager and a supported key in the reply, the HASP4 check is
            // expected to return false.
            Reply("9.16", "Sentinel HL Pro");

            Assert.False(await _validation.CheckConnectedKeyIsHASP4());
        }
    }
}
