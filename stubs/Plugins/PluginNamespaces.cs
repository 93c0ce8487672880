// Stands in for Unity plug-ins of which the game keeps only a `using` line and uses no type:
// Opencoding's console (Opencoding.Console, Opencoding.Forms, Opencoding.CommandHandlerSystem),
// SmartLocalization and SimpleDebugStream; also the engine's UnityEngine.Networking, whose web
// requests the game makes through WWW. The namespaces are declared so those lines resolve.
namespace Opencoding.Console { }
namespace Opencoding.Forms { }
namespace Opencoding.CommandHandlerSystem { }
namespace Opencoding.CommandHandlerSystem.Commands { }
namespace SmartLocalization { }
namespace SimpleDebugStream { }
namespace UnityEngine.Networking { }
