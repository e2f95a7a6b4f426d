/*
 * Exception that wraps an inner exception under a message of its own.
 */
using System;

namespace License.Library.Exceptions
{
    public class ApiHttpException : Exception
    {
        public ApiHttpException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
