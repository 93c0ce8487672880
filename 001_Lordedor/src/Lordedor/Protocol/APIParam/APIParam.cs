// The APIParam protocol namespace. PopupTools.cs imports it, but the client uses none of its
// types, so only the namespace is declared here.
namespace Lordedor.Protocol.APIParam
{
}
