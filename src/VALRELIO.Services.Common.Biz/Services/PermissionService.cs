/*
 * Answers permission questions from PermissionCache. Page actions are keyed by business component,
 * page, state and action name, and auth items by component and item name. Each check resolves its
 * key to a cached auth item and goes through Demand, which asserts the item inside an
 * AuthCodeScope and, for a non-null value, may also check data permission. GetPageAuthActionList
 * keeps only the page's declared actions whose key is in the cache.
 */
using System.Collections.Generic;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.UI;
using VALRELIO.Auth.Permission;
using VALRELIO.Auth.Permission.Caching;
using VALRELIO.Auth.Permission.Impl;
using VALRELIO.Runtime.DataObject;
using System;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Engine;

namespace VALRELIO.Services.Common.Services
{
    [Business(METADATA_NAME, MetadataRuntimeType.Biz)]
    public class PermissionService : AbstractPermissionService
    {
        protected override bool ActionDemand(string bizCompName, string pageName,
                                         string state, string actionName,
                                         object id)
        {
            // PageState is set here, unlike in GetPageAuthActionList, so the lookup is tied to the
            // given state.
            AuthKey authKey = new UIObjectAuthKey
            {
                BizComponentName = bizCompName,
                PageName = pageName,
                PageState = state,
                PageAction = actionName
            };
            return Demand(authKey, id);
        }

        protected override bool AuthItemDemandByEntity(string bizCompName, 
                                        string authItemName,
                                        VALRELIOEntity entity)
        {
            // Same key as AuthItemDemandById; only the value handed to Demand differs.
            AuthKey authKey = new BizCompAuthKey
            {
                BizComponentName = bizCompName,
                AuthItemName = authItemName,
            };
            return Demand(authKey, entity);
        }

        protected override bool AuthItemDemandById(string bizCompName, 
                                        string authItemName,
                                        object id)
        {
            AuthKey authKey = new BizCompAuthKey
            {
                BizComponentName = bizCompName,
                AuthItemName = authItemName,
            };
            return Demand(authKey, id);
        }

        protected override string[] GetPageAuthActionList(string bizCompName,
            string pageName)
        {
            var pageInfo = MetadataEngineFactory.Engine.TryGetObject<IPageInfo>(pageName);
            // An unknown page, or one with no actions, gives an empty array rather than null. The
            // page is found by pageName alone; bizCompName only goes into the key.
            if(pageInfo == null || pageInfo.Actions.Count == 0)
            {
                return new string[0];
            }
            // One key object is reused, with only PageAction changed for each action; PageState
            // stays unset.
            var authKey = new UIObjectAuthKey
                {
                    BizComponentName = bizCompName,
                    PageName = pageName
                };
            var list = new List<string>();
            foreach (var item in pageInfo.Actions)
            {
                authKey.PageAction = item.Name;
                if(PermissionCache.Contains(authKey))
                {
                    list.Add(item.Name);
                }
            }
            return list.ToArray();
        }

        private static bool Demand(AuthKey authKey, object value)
        {
            // No cached auth item means the check is denied.
            var authItem = PermissionCache.GetAuthItem(authKey);
            if (authItem == null)
            {
                return false;
            }
            if (value is VALRELIOEntity)
            {
                new PropertysCheckInfo(value as VALRELIOEntity);
            }
            // The using block disposes the scope on every return path inside it.
            using (var scope = new AuthCodeScope(authItem, false, null))
            {
                if (!PermissionUtils.PermissionAssert(authItem))
                {
                    return false;
                }
                // With a null value, the assertion alone decides. With a value, an item labelled
                // DataOperation is granted without loading data; any other label runs
                // LoadPermissionData and then CheckDataOperationPermission on the value.
                if (value != null)
                {
                    if (authItem.Label == AuthItemLabel.DataOperation)
                    {
                        return true;
                    }
                    scope.LoadPermissionData();
                    return PermissionUtils.CheckDataOperationPermission(value, false);
                }
            }
            return true;
        }
    }
}
