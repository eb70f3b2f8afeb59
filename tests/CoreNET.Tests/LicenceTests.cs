/*
 * Tests that Licence never validates a licence file and that its requests fail. CheckLicence gets
 * licence files that are missing, malformed or carry a random key. The key check rejects odd
 * input. Demo and full requests go to the refusing LicenceServer from Stubs, to an unset server,
 * and to a port nobody listens on. The server address comes from the CORENET_LICENCE_URL
 * environment variable, which the tests set and Dispose clears. Licence's mode flags are static,
 * so the asserts read them on the class.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CoreNET;
using Xunit;

namespace CoreNET.Tests
{
    /// <summary>
    /// The licence check stays in force: no licence file validates, and the licence server
    /// stand-in refuses every request.
    /// </summary>
    public class LicenceTests : LoopbackTest
    {
        private const LicInfo.Applications App = LicInfo.Applications.EVVOZO_COMMANDER;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder. Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "licence-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Licence m_Licence = new Licence();

        public LicenceTests()
        {
            Directory.CreateDirectory(m_Dir);
        }

        /// <summary>
        /// The base class is disposed first. Then the URL variable is cleared, so no setting passes
        /// to the next test, and the licence object and folder are released.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Environment.SetEnvironmentVariable("CORENET_LICENCE_URL", null);
            m_Licence.Dispose();
            Directory.Delete(m_Dir, true);
        }

        /// <summary>Starts the refusing licence server stand-in and points CORENET_LICENCE_URL at it.</summary>
        private void UseStandIn(string pathSuffix)
        {
            // Port 0 lets the system choose. The URL takes the port actually bound from
            // LocalEndpoint, and the suffix ("" or "/") tries both URL forms.
            TcpListener server = Stubs.LicenceServer.Start(0);
            AtEnd(server.Stop);
            Environment.SetEnvironmentVariable("CORENET_LICENCE_URL", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + pathSuffix);
        }

        /// <summary>
        /// Seed 7 gives the same bytes on each run. 256 bytes become 344 Base64 characters, and 300
        /// bytes become 400.
        /// </summary>
        private static string ForgedKey(int length)
        {
            byte[] key = new byte[length];
            new Random(7).NextBytes(key);
            return Convert.ToBase64String(key);
        }

        /// <summary>
        /// Writes key=value lines with this machine's MachineID, so in the rows whose only fault is
        /// the key, the machine check does not decide the result.
        /// </summary>
        private string LicenceText(string status, string key)
        {
            return "AppId=EVVOZO_COMMANDER\nInternVer=300\nVersion=3.0.0\nStatus=" + status + "\nExpires=\nMachineID=" + m_Licence.MachineID +
                   "\nFirstName=A\nLastName=B\nEMail=a@b.c\nPhoneNr=\nCompany=\nUserDevId=\nTAN=T1\nKey=" + key + "\n";
        }

        [Theory]
        [InlineData("missing")]
        [InlineData("empty")]
        [InlineData("no equals sign")]
        [InlineData("unknown name")]
        [InlineData("bad status")]
        [InlineData("no key")]
        [InlineData("key not base64")]
        [InlineData("forged pro")]
        [InlineData("forged key too long")]
        public void CheckLicence_LeavesLicenceInvalidAndUnlocked(string kind)
        {
            string path = Path.Combine(m_Dir, "test.lic");
            // "no key" removes the Key line entirely, "unknown name" renames Company to Colour,
            // and the default arm builds the "forged key too long" row with status Full and a
            // 300-byte key.
            string text = kind switch
            {
                "missing" => null,
                "empty" => "",
                "no equals sign" => "this is no licence\n",
                "unknown name" => LicenceText("Pro", ForgedKey(256)).Replace("Company=", "Colour="),
                "bad status" => LicenceText("Gold", ForgedKey(256)),
                "no key" => LicenceText("Pro", "").Replace("Key=\n", ""),
                "key not base64" => LicenceText("Pro", "!!not-base64!!"),
                "forged pro" => LicenceText("Pro", ForgedKey(256)),
                _ => LicenceText("Full", ForgedKey(300)),
            };
            // The "missing" row writes nothing, so the path does not exist.
            if (text != null)
                File.WriteAllText(path, text);
            int changes = 0;
            // Counting OnLicenceChanged shows that a failed check raises no change event.
            m_Licence.OnLicenceChanged += info => changes++;

            LicInfo result = m_Licence.CheckLicence(App, 300, path);

            Assert.Equal(LicInfo.LicStatus.Invalid, result.Status);
            Assert.Equal(LicInfo.LicStatus.Invalid, m_Licence.CurrentLicence.Status);
            Assert.False(Licence.IsValidLic);
            Assert.False(Licence.IsLocked);
            Assert.False(Licence.IsSignedUp);
            Assert.False(Licence.IsDemoMode);
            Assert.False(Licence.IsProMode);
            Assert.False(Licence.IsFullMode);
            Assert.False(m_Licence.IsDemoExpired);
            Assert.Equal(0, changes);
        }

        [Theory]
        [InlineData("", "AQID")]
        [InlineData("data", "")]
        [InlineData("data", "AQ-ID\t")]
        public unsafe void KeyCheck_RejectsEveryKey(string data, string key)
        {
            Assert.False(Module1.tc(null, data, key, "3.0.0"));
        }

        [Fact]
        public void RequestDemoLicence_AgainstStandIn_ReturnsItsRefusal()
        {
            // The refusal arrives as HttpError with status 403, code 1 and the server's own text.
            // It is also copied into CurrentLicence, and no licence file is written.
            UseStandIn("");
            string path = Path.Combine(m_Dir, "demo.lic");

            LicInfo info = m_Licence.RequestDemoLicence(App, 300, path);

            Assert.NotNull(info.HttpError);
            Assert.True(info.HttpError.HasError);
            Assert.Equal(403u, info.HttpError.StatusCode);
            Assert.Equal(1u, info.HttpError.ErrorCode);
            Assert.Equal("This licence server grants no licences.", info.HttpError.ErrorText);
            Assert.Equal(403u, m_Licence.CurrentLicence.HttpError.StatusCode);
            Assert.False(Licence.IsValidLic);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void RequestFullLicence_AgainstStandIn_ReportsTanNotFound()
        {
            UseStandIn("/");
            string path = Path.Combine(m_Dir, "full.lic");
            // A non-ASCII first name still reaches the server. The server answers the full request
            // with 404 and EC_ItemNotFound, and no file appears.
            LicInfo request = new LicInfo { FirstName = "Ä", LastName = "B", EMail = "a@b.c", TAN = "T1", AppId = App, InternVer = 300, Version = "3.0.0" };

            m_Licence.RequestFullLicence(request, path);

            HttpErrorInfo error = m_Licence.CurrentLicence.HttpError;
            Assert.Equal(404u, error.StatusCode);
            Assert.Equal(HttpErrorInfo.EC_ItemNotFound, error.ErrorCode);
            Assert.False(Licence.IsProMode);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void Request_WithoutServerSetting_FailsWithThatText()
        {
            // With no URL set, no HTTP call takes place: status stays 0, and the error code and
            // text name the missing setting.
            Environment.SetEnvironmentVariable("CORENET_LICENCE_URL", null);

            LicInfo info = m_Licence.RequestDemoLicence(App, 300, Path.Combine(m_Dir, "x.lic"));

            Assert.Equal(0u, info.HttpError.StatusCode);
            Assert.Equal(valrarix.ErrorTexts.LIC_SERVER_NOT_SET, info.HttpError.ErrorCode);
            Assert.Contains("CORENET_LICENCE_URL", info.HttpError.ErrorText);
        }

        [Fact]
        public void Request_ServerNotReachable_FailsWithStatusZero()
        {
            // Nothing listens on this port, so no HTTP status comes back; the result is status 0
            // with code FAILED.
            Environment.SetEnvironmentVariable("CORENET_LICENCE_URL", "http://127.0.0.1:" + TestSupport.FreePort());

            LicInfo info = m_Licence.RequestDemoLicence(App, 300, Path.Combine(m_Dir, "x.lic"));

            Assert.Equal(0u, info.HttpError.StatusCode);
            Assert.Equal(valrarix.ErrorTexts.FAILED, info.HttpError.ErrorCode);
        }

        [Fact]
        public void CheckLicence_ClearsTheLastRequestError()
        {
            Environment.SetEnvironmentVariable("CORENET_LICENCE_URL", null);
            // This request fails and leaves an HttpError on CurrentLicence. The following
            // CheckLicence resets it to null.
            m_Licence.RequestDemoLicence(App, 300, Path.Combine(m_Dir, "x.lic"));

            m_Licence.CheckLicence(App, 300, Path.Combine(m_Dir, "x.lic"));

            Assert.Null(m_Licence.CurrentLicence.HttpError);
        }
    }

    /// <summary>
    /// Where the WLAN API is not there, ScanNetworks reports false and leaves Networks empty.
    /// </summary>
    public class WLanManagerTests
    {
        [Fact]
        public void ScanNetworks_WithoutTheWindowsWlanApi_ReportsFailure()
        {
            using (WLanManager wlan = new WLanManager())
            {
                Assert.False(wlan.ScanNetworks());
                Assert.Empty(wlan.Networks);
            }
        }
    }
}
