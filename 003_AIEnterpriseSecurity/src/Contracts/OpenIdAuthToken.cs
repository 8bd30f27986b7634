/*
 * Token set with an id token alongside the access and refresh tokens.
 */
namespace AI.Enterprise.Security.Contracts
{
    public class OpenIdAuthToken: IAuthToken
    {
        public string IdToken {get; set;}

        public string AccessToken {get; set;}

        public string RefreshToken {get; set; }
    }
}
