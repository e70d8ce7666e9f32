// Namespaces that files of this project import without using a type from them.
namespace GeNetwork { }
namespace Module.Log { }
namespace sfsdb { }
namespace ClientShareProgram.DataCenter { }
namespace ClientShareProgram.DateCenter { }
namespace NewResourceSolution { }
namespace ClickZoneUI { }
namespace ClientDataCtrl { }
namespace ClientNetMsg.PBdataConvert { }
namespace ClientNetMsg.SqlCfgData { }
namespace Mono.Xml { }
namespace CN.studio.caldario.Network.SocketData { }
namespace GameSystem { }
namespace Msg.ClientMessage { }
namespace GameCommon { }
