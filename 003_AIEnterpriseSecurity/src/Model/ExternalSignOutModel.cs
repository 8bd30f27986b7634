/*
 * Sign-out request holding the auth token and a return URL.
 */
namespace AI.Enterprise.Security.Model
{
    public class ExternalSignOutModel
    {
        public string AuthToken { get; set; }

        public string ReturnUrl { get; set; }
    }
}
