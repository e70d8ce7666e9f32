// Namespaces that files of this project import without using a type from them.
namespace GeNetwork { }
namespace Module.Log { }
namespace sfsdb { }
namespace ClientShareProgram.DataCenter { }
namespace ClientShareProgram.DateCenter { }
namespace GameObjectInfo { }
namespace Protocol { }
namespace AssemblyCSharp { }
namespace ClientEnums { }
namespace ClientNetMsg.Data { }
