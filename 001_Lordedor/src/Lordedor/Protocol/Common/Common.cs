// The Common protocol namespace. BaccaratSeatRoot.cs and BaccaratShoeRoot.cs import it, but
// the client uses none of its types, so only the namespace is declared here.
namespace Lordedor.Protocol.Common
{
}
