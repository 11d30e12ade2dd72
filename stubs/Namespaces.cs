// Stand-ins for the Apple platform's namespaces that Messaging imports but takes nothing from.
namespace OpenGLES { }
namespace CoreFoundation { }
namespace CoreVideo { }
namespace ObjCRuntime { }
