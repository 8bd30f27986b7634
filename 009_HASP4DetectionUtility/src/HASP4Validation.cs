using SafeNet.Sentinel;
using System;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace HASP4DetectionUtility
{
    /// <summary>
    /// Result of the service check: IsSuccess is true only when the service reports Running, and
    /// Message explains the outcome.
    /// </summary>
    public class Response
    {
        private bool _isSuccess;
        private string _message;

        public bool IsSuccess
        {
            get => _isSuccess;
            set => _isSuccess = value;
        }

        public string Message
        {
            get => _message;
            set => _message = value;
        }
    }

    internal class HASP4Validation
    {
        /// <summary>
        /// Windows service name read by CheckSentinelServiceIsRunning; the other checks reach the
        /// License Manager through AdminApi instead.
        /// </summary>
        private static string serviceName = "hasplms";

        /// <summary>
        /// Vendor code string passed to all three Hasp logins in this class.
        /// </summary>
        private const string vendorCodeType = "VENDOR_CODE_PLACEHOLDER";

        /// <summary>
        /// Check Service Task
        /// </summary>
        /// <returns></returns>
        public Task<Response> CheckSentinelServiceIsRunning()
        {
            Response response = new Response();
            // Constructing the controller does not fail for an unknown name; reading Status does,
            // with InvalidOperationException, which the first catch maps to "Service not found."
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    // Only Running counts; states such as StartPending, Paused or Stopped all give
                    // IsSuccess false.
                    bool isRunning = sc.Status == ServiceControllerStatus.Running;
                    response.IsSuccess = isRunning;
                    response.Message = isRunning ? "Service is running." : "Service is not running.";
                }
            }
            catch (InvalidOperationException)
            {
                response.IsSuccess = false;
                response.Message = "Service not found.";
            }
            catch (Exception ex)
            {
                response.IsSuccess = false;
                response.Message = "Error checking service: " + ex.Message;
            }

            // No asynchronous work happens here; the result is wrapped in a completed task so
            // callers can await it.
            return Task.FromResult(response);
        }

        /// <summary>
        /// Get License Manager Details
        /// </summary>
        /// <param name="scope"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static AdminApiResponse GetLicenseManagerDetails(string scope, string format)
        {

            // Connects, then runs one adminGet with the caller's scope and format XML. The first
            // status other than StatusOk is returned in AdminStatus, with a message naming the
            // step that failed, and Data stays null. Exceptions are not caught here;
            // GetLicenseManagerInstalledVersion wraps its call in try/catch.
            AdminApiResponse apiResponse = new AdminApiResponse();
            string xmlResponse = string.Empty;

            string serverHostname = "127.0.0.1";
            AdminApi adminApi = new AdminApi(serverHostname, 1947, "ADMIN_PASSWORD_PLACEHOLDER");

            AdminStatus result = adminApi.connect();
            if (result != AdminStatus.StatusOk)
            {
                apiResponse.IsSuccess = false;
                apiResponse.AdminStatus = result;
                apiResponse.Message = $"Failed to connect to License Manager: {result}";
                return apiResponse;
            }


            // xmlResponse is filled by reference; on success it becomes Data, which
            // GetLicenseManagerInstalledVersion parses as XML.
            result = adminApi.adminGet(scope, format, ref xmlResponse);

            if (result != AdminStatus.StatusOk)
            {
                apiResponse.IsSuccess = false;
                apiResponse.AdminStatus = result;
                apiResponse.Message = $"Failed to retrieve license info: {result}";
                return apiResponse;
            }

            apiResponse.IsSuccess = true;
            apiResponse.AdminStatus = result;
            apiResponse.Data = xmlResponse;
            apiResponse.Message = $"License information retrieved successfully.";

            return apiResponse;

        }

        public static AdminApiResponse GetLicenseManagerInstalledVersion(string scope, string format)
        {
            AdminApiResponse response = new AdminApiResponse();
            try
            {
                AdminApiResponse licenseManagerDetails = GetLicenseManagerDetails(scope, format);
                // A successful call with blank data is still a failure; AdminStatus is left unset
                // on this path.
                if (licenseManagerDetails.IsSuccess == false || string.IsNullOrWhiteSpace(licenseManagerDetails.Data))
                {
                    response.IsSuccess = false;
                    response.Message = "License Manager returned no valid data.";
                    return response;
                }

                XDocument doc = XDocument.Parse(licenseManagerDetails.Data);
                // The status is read from root/admin_status/code in the reply XML, not from the
                // AdminApi result; a missing element yields "N/A", which then fails TryParse.
                string codeStr = doc.Root?.Element("admin_status")?.Element("code")?.Value ?? "N/A";
                bool parsed = int.TryParse(codeStr, out int codeInt);
                // Text that is not an integer, or a number AdminStatus does not define, falls back
                // to GeneralException; for example "N/A" gives GeneralException.
                AdminStatus adminStatus = parsed && Enum.IsDefined(typeof(AdminStatus), codeInt)
                ? (AdminStatus)codeInt
                : AdminStatus.GeneralException;


                // Find the <driver_info> entry of the run-time package
                string installedVersion = doc.Descendants("driver_info")
                                .FirstOrDefault(d => (string)d.Element("name") == "Run-time Package")?
                                .Element("version")?.Value ?? string.Empty;

                // Data carries only the version string here, such as "9.2", not the XML; on
                // failure the parsed status is still reported.
                if (!string.IsNullOrWhiteSpace(installedVersion))
                {
                    response.IsSuccess = true;
                    response.AdminStatus = adminStatus;
                    response.Data = installedVersion;
                    response.Message = "License Manager version retrieved successfully.";
                }
                else
                {
                    response.IsSuccess = false;
                    response.AdminStatus = adminStatus;
                    response.Message = "Run-time Package version not found.";
                }
            }
            catch (Exception ex)
            {
                // XML parse errors and exceptions from the AdminApi calls end up here; AdminStatus
                // is not set on this path.
                response.IsSuccess = false;
                response.Message = "Failed to get License Manager Installed Version: " + ex.Message;
            }

            return response;
        }

        /// <summary>
        /// Contains no await, so it completes synchronously; true means the Run-time Package
        /// version is below 9.15.
        /// </summary>
        public async Task<bool> CheckSentinelRunTimeIsOldVersion()
        {
            // An empty haspscope together with a format that asks for every license_manager
            // element; the reply is expected to contain the driver_info entries.
            string scope = $@"<?xml version=""1.0"" encoding=""UTF-8"" ?>
                            <haspscope/>";

            string format = $@"<?xml version=""1.0"" encoding=""UTF-8"" ?>
                            <admin>
                              <license_manager>
                                <element name=""*"" />
                              </license_manager>
                            </admin>";

            AdminApiResponse adminApiResponse = GetLicenseManagerInstalledVersion(scope, format);
            // When the lookup fails, Data is null and the fallback "0.0" compares below 9.15, so a
            // version that cannot be read also counts as old.
            string installedRunTimeVersion = adminApiResponse.Data ?? "0.0";
            try
            {
                // System.Version compares major and then minor as numbers: "9.2" has minor 2 < 15
                // and is old, while "10.1" is not. A one-part string such as "8", or non-numeric
                // text, throws, and the empty catch turns that into false.
                if (new Version(installedRunTimeVersion) < new Version("9.15"))
                {
                    return true;
                }
            }
            catch (Exception)
            {

            }

            return false;
        }
        /// <summary>
        /// Returns the typename of the first hasp entry that IsSupportedDongle accepts. It returns
        /// an empty string when the query fails, the XML cannot be parsed, or no entry qualifies.
        /// </summary>
        public async Task<string> GetDongleType()
        {
            string dongleType = "";
            try
            {

                AdminApiResponse response = GetServerDongleDetails("127.0.0.1");
                if (response.IsSuccess == false)
                {
                    return dongleType;
                }

                // Parsed only after IsSuccess, because Data holds exception text when the query
                // threw.
                var doc = XDocument.Parse(response.Data);
                var supportedDongle = doc.Descendants("hasp")
                                 .FirstOrDefault(h => IsSupportedDongle(h.Element("typename")?.Value));

                if (supportedDongle != null)
                    dongleType = supportedDongle.Element("typename")?.Value ?? string.Empty;
            }
            catch (Exception)
            {

            }
            return dongleType;
        }
        /// <summary>
        /// True when CheckAttachedDongle found at least one supported key with a non-empty haspid;
        /// a supported key with no haspid does not count.
        /// </summary>
        public async Task<bool> IsDongleConnected()
        {
            string info = await CheckAttachedDongle();
            if (!string.IsNullOrEmpty(info))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the License Manager on serverName for every hasp element. IsSuccess follows only
        /// the adminGet status, and Data holds whatever text came back. If anything throws, Data
        /// holds ex.ToString() instead, so callers parse it only when IsSuccess is true.
        /// </summary>
        public static AdminApiResponse GetServerDongleDetails(string serverName)
        {

            AdminApiResponse apiResponse = new AdminApiResponse();
            try
            {
                string xmlResponse = "";
                string scope = $@"<?xml version=""1.0"" encoding=""UTF-8"" ?>
                            <haspscope/>";
                string format = $@"<?xml version=""1.0"" encoding=""UTF-8"" ?>
                            <admin>
                              <hasp>
                                <element name=""*"" />
                              </hasp>
                            </admin>";
                AdminApi adminApi = new AdminApi(serverName, 1947, "ADMIN_PASSWORD_PLACEHOLDER");
                AdminStatus result = adminApi.connect();

                result = adminApi.adminGet(scope, format, ref xmlResponse);
                if (result == AdminStatus.StatusOk)
                {

                    apiResponse.IsSuccess = true;
                }
                else
                {
                    apiResponse.IsSuccess = false;
                }
                apiResponse.AdminStatus = result;
                apiResponse.Data = xmlResponse;
                return apiResponse;
            }
            catch (Exception ex)
            {
                apiResponse.IsSuccess = false;
                apiResponse.Data = ex.ToString();
                return apiResponse;
            }
        }

        // Supported dongle types
        public static bool IsSupportedDongle(string typeName)
        {
            // Null or empty names, for example a hasp entry without a typename element, are
            // rejected.
            if (string.IsNullOrEmpty(typeName)) return false;

            // Three exact names are accepted. Any other name passes only if it contains "HASP HL"
            // (ordinal, case-sensitive): "HASP HL Pro" gives true, "hasp hl" gives false.
            switch (typeName)
            {
                case "Sentinel HL Pro":
                case "Sentinel HL Max":
                case "Sentinel HL Drive":
                    return true;
                default:
                    return typeName.Contains("HASP HL");
            }
        }


        /// <summary>
        /// Method to return the IDs of the attached supported dongles
        /// </summary>
        /// <returns></returns>
        private async Task<string> CheckAttachedDongle()
        {
            // Returns the haspid values of supported keys joined by commas, for example "123,456"
            // for two keys, or an empty string when there are none or on any error.
            try
            {
                AdminApiResponse response = GetServerDongleDetails("127.0.0.1");
                if (response.IsSuccess == false)

                {
                    return string.Empty;
                }
                var doc = XDocument.Parse(response.Data);

                // Extract all relevant haspid values
                var haspIds = doc.Descendants("hasp")
                    .Where(h =>
                    {
                        var typeName = h.Element("typename")?.Value;
                        return IsSupportedDongle(typeName);
                    })
                    .Select(h => h.Element("haspid")?.Value)
                    .Where(id => !string.IsNullOrEmpty(id))
                    .ToList();

                if (haspIds.Any())
                {
                    string commaSeparated = string.Join(",", haspIds);
                    return commaSeparated;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                // Parse or query errors read the same as "no key", which makes IsDongleConnected
                // return false.
                return string.Empty;
            }
        }

        /// <summary>
        /// Reports HASP4 only when the HASP HL check is false and the classic program-number login
        /// then returns StatusOk; an exception leaves the result false.
        /// </summary>
        public async Task<bool> CheckConnectedKeyIsHASP4()
        {
            bool isHASP4Key = false;
            try
            {
                bool isHASPHLKey = await CheckConnectedKeyIsHASPHL();

                // A key that passes the HL check skips the classic login entirely.
                if (!isHASPHLKey)
                {
                    Aladdin.HASP.HaspStatus hasp4Status = HaspLoginUsingHASP4();
                    if (hasp4Status == Aladdin.HASP.HaspStatus.StatusOk)
                    {
                        isHASP4Key = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return isHASP4Key;
        }

        /// <summary>
        /// Returns true only when both the plain login and the HASP-HL scoped login succeed.
        /// Terminal-service or VM detection at either step also counts as true. Any other non-OK
        /// status, or an exception, gives false.
        /// </summary>
        private async Task<bool> CheckConnectedKeyIsHASPHL()
        {
            try
            {
                Aladdin.HASP.HaspStatus srmStatus = HaspLoginUsingSRM();
                // Returning true here stops CheckConnectedKeyIsHASP4 from trying the classic login
                // when a terminal session or virtual machine is detected.
                if (srmStatus == Aladdin.HASP.HaspStatus.TerminalServiceDetected ||
                    srmStatus == Aladdin.HASP.HaspStatus.VMDetected)
                {
                    return true;
                }
                else if (srmStatus != Aladdin.HASP.HaspStatus.StatusOk)
                {
                    return false;
                }

                // Reached only after the plain login returned StatusOk; for example, SRM giving
                // StatusOk followed by any scope status other than StatusOk, TS or VM gives false.
                Aladdin.HASP.HaspStatus scopeStatus = HaspLoginUsingScope();
                if (scopeStatus == Aladdin.HASP.HaspStatus.TerminalServiceDetected ||
                    scopeStatus == Aladdin.HASP.HaspStatus.VMDetected)
                {
                    return true;
                }
                else if (scopeStatus != Aladdin.HASP.HaspStatus.StatusOk)
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Logs in to the default feature with the vendor code only and no scope, so the runtime
        /// chooses where to search.
        /// </summary>
        private Aladdin.HASP.HaspStatus HaspLoginUsingSRM()
        {
            Aladdin.HASP.HaspFeature hf = Aladdin.HASP.HaspFeature.Default;

            // Login to this feature to a vendor whose details are embedded in the given Vendor Code.
            Aladdin.HASP.Hasp h = new Aladdin.HASP.Hasp(hf);
            Aladdin.HASP.HaspStatus status = h.Login(vendorCodeType);
            return status;
        }
        /// <summary>
        /// Same default feature, but the scope limits the search to keys of type HASP-HL served by
        /// the License Manager on localhost.
        /// </summary>
        private Aladdin.HASP.HaspStatus HaspLoginUsingScope()
        {
            Aladdin.HASP.HaspFeature hf = Aladdin.HASP.HaspFeature.Default;

            // Construct HASP Login scope
            string scope =
            @"<?xml version=""1.0"" encoding=""UTF-8"" ?>" +
            @"<haspscope>" +
            @"    <hasp type=""HASP-HL"" >" +
            @"        <license_manager hostname=""localhost"" />" +
            @"    </hasp>" +
            @"</haspscope>";

            // Login to this feature to a vendor whose details are embedded in the given Vendor Code.
            Aladdin.HASP.Hasp h = new Aladdin.HASP.Hasp(hf);
            Aladdin.HASP.HaspStatus status = h.Login(vendorCodeType, scope);

            return status;
        }
        /// <summary>
        /// Uses the program-number default feature and applies the NotRemote, Process, IgnoreTS and
        /// Classic options before logging in.
        /// </summary>
        private Aladdin.HASP.HaspStatus HaspLoginUsingHASP4()
        {
            // Get the default HaspFeature object
            Aladdin.HASP.HaspFeature hf = Aladdin.HASP.HaspFeature.ProgNumDefault;
            hf.SetOptions(Aladdin.HASP.FeatureOptions.NotRemote, Aladdin.HASP.FeatureOptions.Default);
            hf.SetOptions(Aladdin.HASP.FeatureOptions.Process, Aladdin.HASP.FeatureOptions.Default);
            hf.SetOptions(Aladdin.HASP.FeatureOptions.IgnoreTS, Aladdin.HASP.FeatureOptions.Default);
            hf.SetOptions(Aladdin.HASP.FeatureOptions.Classic, Aladdin.HASP.FeatureOptions.Default);
            // Login to this feature to a vendor whose details are embedded in the given Vendor Code.
            Aladdin.HASP.Hasp h = new Aladdin.HASP.Hasp(hf);
            Aladdin.HASP.HaspStatus status = h.Login(vendorCodeType);
            return status;
        }

    }
}
