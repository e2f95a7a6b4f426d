/*
 * Exception holding an expected and a received hash string, set only by the constructor; the
 * message stays the base Exception default.
 */
using System;

namespace License.Library.Exceptions
{
    public class InvalidResponseHashException : Exception
    {
        public string ExpectedHash { get; }

        public string ReceivedHash { get; }

        public InvalidResponseHashException(string expectedHash, string receivedHash)
        {
            this.ExpectedHash = expectedHash;
            this.ReceivedHash = receivedHash;
        }
    }
}
