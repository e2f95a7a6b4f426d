/*
 * Exception carrying a message and a separate status string, read back through Status.
 */
using System;

namespace License.Library.Exceptions
{
    public class ApiException : Exception
    {
        public string Status { get; }

        public ApiException(string message, string status) : base(message)
        {
            this.Status = status;
        }
    }
}
