// Stand-in for outside libraries that the code only imports (Nexmo's SMS SDK, and the
// BO and DotNetClient assemblies of other projects): nothing of them is called, so each
// is an empty namespace that lets the `using` lines resolve.
namespace Nexmo.Api { }
namespace Nexmo.Api.Request { }
namespace BO { }
namespace DotNetClient { }
