/*
 * Forwards UI permission checks unchanged to IPermissionService and takes a fresh instance for
 * each call, so results and failures come straight from the service. Unlike PageAuthController, it
 * does no empty-name check before asking for the action list.
 */
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Services.Common.Services;

namespace VALRELIO.Services.Common.Controllers
{
    [Business("VALRELIO.Services.Common.Permission", MetadataRuntimeType.Server)]
    public class PermissionController
    {
        /// <summary>
        /// True only when the service grants this page action in the given state; id is passed
        /// along as the value for its data-permission step.
        /// </summary>
        [UIAction]
        public bool ActionDemand(string bizCompName, string pageName,
                                         string state, string actionName,
                                         object id)
        {
            var permissionService =
                ServiceFactory.GetService<IPermissionService>();
            return permissionService.ActionDemand(bizCompName, pageName,
                                                  state, actionName, id);
        }

        [UIAction]
        public bool AuthItemDemandById(string bizCompName, string authItemName,
                                       object id)
        {
            var permissionService =
                        ServiceFactory.GetService<IPermissionService>();
            return permissionService.AuthItemDemandById(bizCompName,
                                                        authItemName, id);
        }

        /// <summary>
        /// Same auth item check as AuthItemDemandById, but the entity itself is the value handed to
        /// the data-permission step.
        /// </summary>
        [UIAction]
        public bool AuthItemDemandByEntity(string bizCompName,
                                       string authItemName,
                                       VALRELIOEntity entity)
        {
            var permissionService =
                        ServiceFactory.GetService<IPermissionService>();
            return permissionService.AuthItemDemandByEntity(bizCompName,
                                                            authItemName,
                                                            entity);
        }

        /// <summary>
        /// Builds a PermissionService with new rather than asking ServiceFactory, so any other
        /// registered IPermissionService is bypassed here. The interface-typed variable is what
        /// reaches its protected override.
        /// </summary>
        [UIAction]
        public string[] GetPageAuthActionList(string bizCompName,
                                              string pageName)
        {
            IPermissionService permissionService =
                new PermissionService();
            return permissionService.GetPageAuthActionList(bizCompName,
                                                           pageName);
        }
    }
}
