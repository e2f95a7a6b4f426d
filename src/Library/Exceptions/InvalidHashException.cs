/*
 * Exception with no data of its own; only its type identifies it.
 */
using System;

namespace License.Library.Exceptions
{
    public class InvalidHashException : Exception
    {
    }
}
