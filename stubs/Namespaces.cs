// Namespaces the game's files import but take no type from (uFrame, uFrame's editor, uScript,
// Unity): one empty declaration each, so the imports compile.
namespace uFrame.Attributes { }
namespace uFrame.Serialization { }
namespace uFrame.Kernel.Serialization { }
namespace uFrame.MVVM.Collections { }
namespace uFrame.ECS { }
namespace uFrame.Injectors { }
namespace uFrame.Unity { }
namespace Invert.Common.UI { }
namespace Invert.Json { }
namespace Invert.uFrame.Editor { }
namespace Invert.Data { }
namespace Invert.MVVM { }
namespace Assets.Invert.uFrame.MVVM.Interfaces { }
namespace uScript { }
namespace UnityEngine.Assertions { }
namespace UnityEngine.Windows { }
namespace Invert.Common { }
namespace Assets.Invert.uFrame.MVVM { }
namespace Common { }
namespace Helpers.Helpers.TweenAction { }
