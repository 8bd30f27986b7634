/*
 * Raised by the localization providers when resources for a requested culture cannot be loaded. It
 * offers the standard constructors, including the private one used for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace AI.Localization.Providers.Exceptions
{
    [Serializable]
    public sealed class LocalizationException : Exception
    {
        public LocalizationException() { }
        public LocalizationException(string message) : base(message) { }
        public LocalizationException(string message, Exception inner) : base(message, inner) { }
        private LocalizationException(
          SerializationInfo serializationInfo,
          StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
