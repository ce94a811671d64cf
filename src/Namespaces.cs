// Project namespaces that files import but that hold nothing the code uses.
namespace Allarel.BL.BL_Store { }
namespace Allarel.DAL.WebSiteApi { }
namespace Allarel.Helper { }
namespace Allarel.Models.Common { }
namespace Allarel.Models.DAL { }
namespace Allarel.Models.Database { }
namespace Allarel.Models.ModelStore { }
namespace Allarel.Utility { }
namespace Allarel.ViewModels { }
