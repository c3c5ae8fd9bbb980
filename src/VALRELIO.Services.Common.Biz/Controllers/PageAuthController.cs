/*
 * Serves one page UI action that lists which of a page's declared actions the permission cache
 * grants. It fetches IPermissionService from ServiceFactory on each call.
 */
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Runtime.WebUI.Controllers;
using VALRELIO.Services.Common.Services;
using VALRELIO.Runtime.Biz.Service;

namespace VALRELIO.Services.Common.Biz.Controllers
{
    [Business("VALRELIO.Services.Common.PageAuth", MetadataRuntimeType.Server)]
    public class PageAuthController : PageUIController
    {
        [UIAction]
        public string[] GetPageAuthList(string bizCompName, string pageName)
        {
            if (!string.IsNullOrEmpty(bizCompName) && !string.IsNullOrEmpty(pageName))
            {
                IPermissionService permissionService =
                    ServiceFactory.GetService<IPermissionService>();
                return permissionService.GetPageAuthActionList(bizCompName,
                    pageName);
            }
            // Returns null, not an empty array, when either name is null or empty; the service is
            // not consulted then.
            return null;
        }
    }
}
