/*
 * Plain pair of access and refresh token strings.
 */
namespace AI.Enterprise.Security.Contracts
{
    public class InternalAuthToken: IAuthToken
    {
        public string AccessToken {get; set;}

        public string RefreshToken {get; set; }
    }
}
