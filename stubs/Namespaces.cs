// Stand-in: namespaces that the game names only in `using` lines (a namespace exists in an
// assembly only through a type in it).
namespace UnityEngine.SceneManagement { internal class Namespace { } }
namespace UnityEngine.Events { internal class Namespace { } }
namespace strange.extensions.pool.impl { internal class Namespace { } }
namespace strange.extensions.dispatcher.eventdispatcher.api { internal class Namespace { } }
namespace strange.extensions.command.impl { internal class Namespace { } }
namespace strange.extensions.signal.impl { internal class Namespace { } }
namespace strange.extensions.injector { internal class Namespace { } }
namespace strange.extensions.injector.api { internal class Namespace { } }
