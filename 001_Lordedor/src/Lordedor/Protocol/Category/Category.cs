// The Category protocol namespace. SelectCategory.cs and Refill_AutoRefill.cs import it, but
// the client uses none of its types, so only the namespace is declared here.
namespace Lordedor.Protocol.Category
{
}
