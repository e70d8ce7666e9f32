// Stand-in for outside libraries that the code only imports and never calls: DOTween
// (DG.Tweening), Doozy UI (Doozy.Engine.UI) and the Spine runtime (Spine.Unity).
namespace DG.Tweening { }

namespace Doozy.Engine.UI { }

namespace Spine.Unity { }
