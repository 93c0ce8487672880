/// <summary>
/// Namespace of the project's NGUI extensions. The extension components themselves are declared in
/// the global namespace, as their callers name them; files that import this namespace need nothing
/// more from it.
/// </summary>
namespace NGUIExtension
{
}
