// Namespaces that files of this project import without using a type from them.
namespace GeNetwork { }
namespace Module.Log { }
namespace sfsdb { }
namespace ClientShareProgram.DataCenter { }
namespace ClientShareProgram.DateCenter { }
namespace DevelopEngine.Common.Const { }
namespace LMConst { }
namespace LMMsg { }
namespace StaticData { }
namespace GamePlot { }
namespace SdkStore { }
namespace Translation { }
