// Stands in for the old synchronous Apache Thrift C# runtime; written from its callers.
using System.Collections.Generic;

namespace Thrift.Collections
{
    /// <summary>The set type generated code uses for Thrift sets.</summary>
    public class THashSet<T> : HashSet<T>
    {
    }
}
