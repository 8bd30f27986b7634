/*
 * Holds one License Manager query result: success flag, status, message and returned data.
 */
using SafeNet.Sentinel;

namespace HASP4DetectionUtility
{
    public class AdminApiResponse
    {
        public bool IsSuccess { get; set; }
        public AdminStatus AdminStatus { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }
    }
}
