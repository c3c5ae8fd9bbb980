/*
 * Declares the service contract for ModuleTree entities, extending the generic tree service typed
 * to ModuleTree, and registers it through attributes as a Tier2 business component with a version.
 * The two calls that can write or check, inserting nodes and testing whether a full code exists,
 * run with transactions enabled. All four query methods disable transactions. Queries select nodes
 * either by a node's full code or by a parent id, and each takes a tag string. The filter-based
 * variants also take a depth level and a Filter.
 */
using System;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Services.Common.Entities;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Metadata.Common;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Services.Common.Services
{
    /// <summary>
    /// 模块树实体的服务接口定义
    ///</summary>
    [VALRELIO.Runtime.Core.Loaders.BusinessAttribute("VALRELIO.Services.Common.ModuleTree", VALRELIO.Runtime.Core.Loaders.MetadataRuntimeType.Tier2)]
    [VALRELIO.Runtime.Core.Loaders.VersionAttribute("1.0.0.0")]
    [GeneratedAttribute()]
    public interface IModuleTreeService : VALRELIO.Runtime.Biz.Service.Tree.ITreeService<ModuleTree>
    {
		
        /// <summary>
        /// 插入模块树节点
        /// </summary>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Enable)]
        void InsertMouduleTree(ModuleTree[] nodes);

        /// <summary>
        /// 检查某个Code是否存在
        /// </summary>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Enable)]
        Boolean IsExistByFullCode(String fullCode);

        /// <summary>
        /// 在指定范围中查询指定节点及其下层节点
        /// </summary>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Disable)]
        ModuleTree[] QueryModuleTreeByFilter(String fullCode, Int32 queryLevel, Filter filter, String tag);
		
        /// <summary>
        /// 取整树指定层
        /// </summary>
        [GeneratedAttribute()]
        [VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Disable)]
        ModuleTree[] QueryModuleTreeFromRoot(Int32 queryLevel, Filter filter, String tag);
		
		/// <summary>
		/// Like the other reads, this runs without a transaction. Unlike QueryModuleTreeByFilter,
		/// it takes only the full code and tag, with no depth level or Filter.
		/// </summary>
		[VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Disable)]
		[GeneratedAttribute()]
		/// <summary>
		/// 查询子树
		/// </summary>
		ModuleTree[] QueryModulTree(String fullCode, String tag);
			
		/// <summary>
		/// 按照父节点非计算坐标查询模块树
		/// </summary>
		/// <param name="pid">非计算坐标值</param>
		[VALRELIO.Runtime.Biz.Service.TransactionAttribute(VALRELIO.Runtime.Metadata.Common.TransactionType.Disable)]
		[GeneratedAttribute()]
		ModuleTree[] QueryModuleByPid(Int64 pid, String tag);
		
    }
}
