/*
 * Base class for the permission service. It reports the Permission metadata name to
 * VALRELIOService and implements IPermissionService explicitly, each member forwarding its
 * arguments unchanged to a protected abstract method that PermissionService overrides. Outside the
 * class hierarchy, the checks can only be reached through an IPermissionService reference.
 */
using System;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.DataObject.Entity;

namespace VALRELIO.Services.Common.Services
{
    [Generated]
    [Version("1.0.0.0")]
    public abstract class AbstractPermissionService : VALRELIOService, IPermissionService
    {
        protected const string METADATA_NAME =
            "VALRELIO.Services.Common.Permission";

        /// <summary>
        /// Returns the same name that PermissionService registers under in its Business attribute.
        /// </summary>
        protected override string GetMetadataName()
        {
            return METADATA_NAME;
        }

        #region Service Methods

        /// <summary>
        /// Each forwarder keeps the parameter order, so the subclass receives exactly what the
        /// caller passed.
        /// </summary>
        [Generated]
        bool IPermissionService.ActionDemand(string bizCompName, string pageName,
                                              string state, string actionName, object id)
        {
            return ActionDemand(bizCompName, pageName, state, actionName, id);
        }

        [Generated]
        protected abstract bool ActionDemand(string bizCompName, string pageName,
                                              string state, string actionName, object id);

        /// <summary>
        /// Returns whatever array the override builds; this layer adds no null or empty handling.
        /// </summary>
        [Generated]
        string[] IPermissionService.GetPageAuthActionList(string bizCompName, string pageName)
        {
            return GetPageAuthActionList(bizCompName, pageName);
        }

        [Generated]
        protected abstract string[] GetPageAuthActionList(string bizCompName, string pageName);

        [Generated]
        bool IPermissionService.AuthItemDemandById(string bizCompName, string authItemName,
                                              object id)
        {
            return AuthItemDemandById(bizCompName, authItemName, id);
        }

        [Generated]
        protected abstract bool AuthItemDemandById(string bizCompName, string authItemName,
                                              object id);

        [Generated]
        bool IPermissionService.AuthItemDemandByEntity(string bizCompName, string authItemName,
                                              VALRELIOEntity entity)
        {
            return AuthItemDemandByEntity(bizCompName, authItemName, entity);
        }

        [Generated]
        protected abstract bool AuthItemDemandByEntity(string bizCompName, string authItemName,
                                              VALRELIOEntity entity);

        #endregion Service Methods
    }
}
