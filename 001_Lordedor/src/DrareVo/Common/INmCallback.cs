/*
 * Internal contract for types that expose a read-only NmCallback through the Callback property.
 */
namespace DrareVo.Common
{
	interface INmCallback
	{
		NmCallback Callback { get; }
	}
}
