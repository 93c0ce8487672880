// Stands in for namespaces of libraries that were not shipped with the game's scripts: its files
// name them in a `using` line, and nothing else declares them. They are declared (empty) so those
// lines resolve; the types those files use are declared elsewhere.
namespace DrareVo.Audio { }
namespace DrareVo.KLP { }
namespace DrareVo.LitJson { }
namespace DrareVo.PPLib { }
namespace DrareVo.Protocol { }
namespace ELTATEC { }
namespace Galvelio.LockToucher { }
namespace GroupLib21.Model { }
namespace Lordedor.Vsp.GRCClient { }
namespace ServerData { }
namespace WelvaDor.CommonModule { }
