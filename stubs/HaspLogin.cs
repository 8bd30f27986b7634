// Stand-in for the dongle vendor's login library, which no registry serves. A login is a licence
// check, so this stand-in always refuses it.
using System;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        TerminalServiceDetected = 1,
        VMDetected = 2,
        LoginRefused = 3
    }

    [Flags]
    public enum FeatureOptions
    {
        Default = 0,
        NotRemote = 1,
        Process = 2,
        IgnoreTS = 4,
        Classic = 8
    }

    public class HaspFeature
    {
        public static HaspFeature Default => new HaspFeature();

        public static HaspFeature ProgNumDefault => new HaspFeature();

        /// <summary>
        /// The options narrow where a login looks for a key; a refused login does not look.
        /// </summary>
        public void SetOptions(FeatureOptions add, FeatureOptions remove)
        {
        }
    }

    public class Hasp
    {
        public Hasp(HaspFeature feature)
        {
        }

        public HaspStatus Login(string vendorCode)
        {
            return HaspStatus.LoginRefused;
        }

        public HaspStatus Login(string vendorCode, string scope)
        {
            return HaspStatus.LoginRefused;
        }
    }
}
