/*
 * Builds an initiator record from either an access token or a user. Both methods set Id and
 * RelatedEntityId to the same source id, and both return null for a null input.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Model;

namespace AI.Enterprise.Security.Extensions
{
    public static class InitiatorModelExtensions
    {
        /// <summary>
        /// Access token initiators carry no email.
        /// </summary>
        public static InitiatorModel ToInitiatorModel(this AccessTokenModel accessToken)
        {
            if (accessToken is not null)
            {
                return new InitiatorModel
                {
                    Id = accessToken.Id,
                    Name = accessToken.Name,
                    Type = InitiatorType.AccessToken,
                    RelatedEntityId = accessToken.Id
                };
            }
            return null;
        }

        /// <summary>
        /// Unlike the access token form, this one also copies Email.
        /// </summary>
        public static InitiatorModel ToInitiatorModel(this User user)
        {
            if (user != null)
            {
                return new InitiatorModel
                {
                    Id = user.Id,
                    Name = user.Name,
                    RelatedEntityId = user.Id,
                    Email = user.Email,
                    Type = InitiatorType.User
                };
            }

            return null;
        }
    }
}
