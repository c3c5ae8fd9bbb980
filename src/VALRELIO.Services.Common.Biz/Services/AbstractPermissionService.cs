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

        protected override string GetMetadataName()
        {
            return METADATA_NAME;
        }

        #region Service Methods

        [Generated]
        bool IPermissionService.ActionDemand(string bizCompName, string pageName,
                                              string state, string actionName, object id)
        {
            var result = ActionDemand(bizCompName, pageName, state, actionName, id);
            return result;
        }

        [Generated]
        protected abstract bool ActionDemand(string bizCompName, string pageName,
                                              string state, string actionName, object id);

        [Generated]
        string[] IPermissionService.GetPageAuthActionList(string bizCompName, string pageName)
        {
            var result = GetPageAuthActionList(bizCompName, pageName);
            return result;
        }

        [Generated]
        protected abstract string[] GetPageAuthActionList(string bizCompName, string pageName);

        [Generated]
        bool IPermissionService.AuthItemDemandById(string bizCompName, string authItemName,
                                              object id)
        {
            var result = AuthItemDemandById(bizCompName, authItemName, id);
            return result;
        }

        [Generated]
        protected abstract bool AuthItemDemandById(string bizCompName, string authItemName,
                                              object id);

        [Generated]
        bool IPermissionService.AuthItemDemandByEntity(string bizCompName, string authItemName,
                                              VALRELIOEntity entity)
        {
            var result = AuthItemDemandByEntity(bizCompName, authItemName, entity);
            return result;
        }

        [Generated]
        protected abstract bool AuthItemDemandByEntity(string bizCompName, string authItemName,
                                              VALRELIOEntity entity);

        #endregion Service Methods
    }
}
