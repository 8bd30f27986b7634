using System;
using System.Net;

namespace AI.Enterprise.Contracts.ApiException
{
    /// <summary>
    /// An error with the HTTP status the API answers it with.
    /// </summary>
    public class EnterpriseApiException : Exception
    {
        public EnterpriseApiException(string message, HttpStatusCode statusCode) : base(message)
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; }
    }
}
