// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
using System;

namespace Thrift
{
    /// <summary>Base of the errors the runtime raises.</summary>
    public class TException : Exception
    {
        public TException()
        {
        }

        public TException(string message) : base(message)
        {
        }

        public TException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
