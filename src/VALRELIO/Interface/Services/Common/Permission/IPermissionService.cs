using System;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Services.Common.Services
{
    /// <summary>
    /// 权限相关的服务接口定义
    ///</summary>
    [GeneratedAttribute()]
    [VALRELIO.Runtime.Core.Loaders.VersionAttribute("1.0.0.0")]
    [VALRELIO.Runtime.Core.Loaders.BusinessAttribute("VALRELIO.Services.Common.Permission", VALRELIO.Runtime.Core.Loaders.MetadataRuntimeType.Tier2)]
    public interface IPermissionService : VALRELIO.Runtime.Biz.Service.IBusinessService
    {
		
        /// <summary>
        /// 页面权限操作的权限校验
        /// </summary>
        /// <param name="bizCompName">业务组件的名称</param>
        /// <param name="pageName">页面名称</param>
        /// <param name="state">校验的状态（新增/编辑/浏览）</param>
        /// <param name="actionName">当前操作的Action</param>
        /// <param name="id">ID值</param>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Disable)]
        Boolean ActionDemand(String bizCompName, String pageName, String state, String actionName, Object id);
		
        /// <summary>
        /// 取指定页面的可操作列表
        /// </summary>
        /// <param name="bizCompName">业务组件名称</param>
        /// <param name="pageName">页面名称</param>
        /// <returns>可操作列表</returns>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Enable)]
        String[] GetPageAuthActionList(String bizCompName, String pageName);

        /// <summary>
        /// 数据权限校验
        /// </summary>
        /// <param name="bizCompName">实体业务组件名称</param>
        /// <param name="authItemName">授权项目名称</param>
        /// <param name="id">实体ID</param>
        /// <returns>true：通过校验；false：未通过</returns>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Disable)]
        Boolean AuthItemDemandById(String bizCompName, String authItemName, Object id);
		
        /// <summary>
        /// 数据权限校验
        /// </summary>
        /// <param name="bizCompName">实体业务组件名称</param>
        /// <param name="authItemName">授权项目名称</param>
        /// <param name="entity">实体对象</param>
        /// <returns>true：通过校验；false：未通过</returns>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Disable)]
        Boolean AuthItemDemandByEntity(String bizCompName, String authItemName, VALRELIOEntity entity);
    }
}
