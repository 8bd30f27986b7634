/*
 * Model holding a single Token string and no other data.
 */
namespace AI.Enterprise.Security.Model
{
    public class AccessTokenCreatedModel
    {
        public string Token { get; set; }
    }
}
