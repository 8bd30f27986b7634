using System;

namespace AI.Enterprise.Contracts.Model.Initiator
{
    public enum InitiatorType
    {
        User,
        AccessToken
    }

    /// <summary>
    /// Who started an action: a user or an access token.
    /// </summary>
    public class InitiatorModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public InitiatorType Type { get; set; }

        public Guid RelatedEntityId { get; set; }
    }
}
