/*
 * Entry point that runs the HASP4Validation checks in a fixed order and reports one outcome in a
 * message box. An old or unreadable run-time version and a missing or stopped hasplms service both
 * produce the same dongle-not-found error. Otherwise a HASP4 key produces an error, a supported
 * connected key produces an information box naming its type, and no key produces a warning.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace HASP4DetectionUtility
{
    internal class Program
    {
        private static string projectTitle = "HASP4 Detection Utility";
        [STAThread]
static async Task Main(string[] args)
        {
            // Subscribed before the first call into HASP4Validation, so that assemblies it
            // references can be loaded from embedded resources if they fail to load the normal
            // way.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEmbeddedAssembly;
            HASP4Validation validator = new HASP4Validation();

            bool isOldRunTime = await validator.CheckSentinelRunTimeIsOldVersion();

            if (isOldRunTime)
            {
                MessageBox.Show($"A dongle has not been found. Make sure that a dongle is connected and try again", projectTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Response serviceResponse = await validator.CheckSentinelServiceIsRunning();
            if (!serviceResponse.IsSuccess)
            {
                MessageBox.Show($"A dongle has not been found. Make sure that a dongle is connected and try again", projectTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

           else
            {
                // HASP4 is checked before connection, so a HASP4 key gets the error even if the
                // supported-key query would also list keys.
                bool isKeyHasp4 = await validator.CheckConnectedKeyIsHASP4();
           
                if (isKeyHasp4)
                {
                    MessageBox.Show($"A Dongle of type HASP4 has been detected. Contact your Lormefen vendor.", projectTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    bool isDongleConnected = await validator.IsDongleConnected();
                    if (isDongleConnected)
                    {
                        string dongleType = await validator.GetDongleType();
                        MessageBox.Show($"A Dongle of type {dongleType} has been detected. \u00A0This type is approved for use.", projectTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show($"A Dongle is not found. Connect a dongle and run the utility again.", projectTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }
        /// <summary>
        /// Maps the requested name to a file name, for example "Foo, Culture=neutral" becomes
        /// "Foo.dll", and loads the first manifest resource whose name ends with it. Returning null
        /// lets the load fail as it would without this handler.
        /// </summary>
        private static System.Reflection.Assembly ResolveEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            var assemblyName = new System.Reflection.AssemblyName(args.Name).Name + ".dll";
            var resource = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceNames()
                .FirstOrDefault(r => r.EndsWith(assemblyName));
            if (resource == null) return null;
            using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            {
                if (stream == null) return null;
                var data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
                return System.Reflection.Assembly.Load(data);
            }
        }
    }
}
