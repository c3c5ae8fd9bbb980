using System;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Services.Common.Entities;

namespace VALRELIO.Services.Common.Services
{
    /// <summary>
    /// 模块树异构应用--功能模块树
    /// </summary>
    [Generated]
    [Version("1.0.0.0")]
    public abstract class AbstractModuleTreeService : TreeService<ModuleTree>, IModuleTreeService
    {
        /// <summary>
        /// 模块树异构应用--功能模块树
        /// </summary>
        protected const string METADATA_NAME =
            "VALRELIO.Services.Common.ModuleTree";

        #region Constructors

        /// <summary>
        /// 模块树异构应用--功能模块树
        /// </summary>
        protected AbstractModuleTreeService(string entityName)
            : base(entityName)
        {
        }

        #endregion

        #region Service Methods

        [Generated]
        void IModuleTreeService.InsertMouduleTree(ModuleTree[] nodes)
        {
            InsertMouduleTree(nodes);
        }

        [Generated]
        protected abstract void InsertMouduleTree(ModuleTree[] nodes);

        [Generated]
        bool IModuleTreeService.IsExistByFullCode(string fullCode)
        {
            var result = IsExistByFullCode(fullCode);
            return result;
        }

        [Generated]
        protected abstract bool IsExistByFullCode(string fullCode);

        [Generated]
        ModuleTree[] IModuleTreeService.QueryModuleTreeByFilter(
            string fullCode, int queryLevel, Filter filter, string tag)
        {
            var result = QueryModuleTreeByFilter(fullCode, queryLevel, filter,
                                                 tag);
            return result;
        }

        [Generated]
        protected abstract ModuleTree[] QueryModuleTreeByFilter(
            string fullCode, int queryLevel, Filter filter, string tag);

        [Generated]
        ModuleTree[] IModuleTreeService.QueryModuleTreeFromRoot(
            int queryLevel, Filter filter, string tag)
        {
            var result = QueryModuleTreeFromRoot(queryLevel, filter, tag);
            return result;
        }

        [Generated]
        protected abstract ModuleTree[] QueryModuleTreeFromRoot(int queryLevel,
            Filter filter, string tag);

        [Generated]
        ModuleTree[] IModuleTreeService.QueryModulTree(
            string fullCode, string tag)
        {
            var result = QueryModulTree(fullCode, tag);
            return result;
        }

        [Generated]
        protected abstract ModuleTree[] QueryModulTree(string fullCode, string tag);

        [Generated]
        ModuleTree[] IModuleTreeService.QueryModuleByPid(long pid, string tag)
        {
            var result = QueryModuleByPid(pid, tag);
            return result;
        }

        [Generated]
        protected abstract ModuleTree[] QueryModuleByPid(long pid, string tag);

        #endregion Service Methods
    }
}
