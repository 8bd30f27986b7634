using System;
using MessagePack;

namespace Messages.DataContracts.Queue
{
    /// <summary>
    /// Base of the queue messages; the id takes MessagePack key 0, so the messages number their own
    /// keys from 1.
    /// </summary>
    public abstract class BroadcastMessage
    {
        protected BroadcastMessage(Guid id)
        {
            Id = id;
        }

        [Key(0)]
        public Guid Id { get; }
    }
}
