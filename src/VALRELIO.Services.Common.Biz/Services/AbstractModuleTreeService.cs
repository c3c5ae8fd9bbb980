/*
 * Base class for the module tree service. Each IModuleTreeService member is implemented explicitly
 * and passes its arguments unchanged to a protected abstract method, so interface callers reach
 * the subclass's override while that override stays off the class's public surface. The generic
 * tree plumbing comes from TreeService<ModuleTree>, which receives the entity name.
 */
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

        /// <summary>
        /// Interface callers arrive here; a subclass supplies the upsert by overriding the
        /// protected method below.
        /// </summary>
        [Generated]
        void IModuleTreeService.InsertMouduleTree(ModuleTree[] nodes)
        {
            InsertMouduleTree(nodes);
        }

        [Generated]
        protected abstract void InsertMouduleTree(ModuleTree[] nodes);

        /// <summary>
        /// Existence by FullCode is decided entirely by the subclass.
        /// </summary>
        [Generated]
        bool IModuleTreeService.IsExistByFullCode(string fullCode)
        {
            return IsExistByFullCode(fullCode);
        }

        [Generated]
        protected abstract bool IsExistByFullCode(string fullCode);

        /// <summary>
        /// The same forwarding pattern is used for every query; tag passes through untouched and
        /// the subclass interprets it.
        /// </summary>
        [Generated]
        ModuleTree[] IModuleTreeService.QueryModuleTreeByFilter(
            string fullCode, int queryLevel, Filter filter, string tag)
        {
            return QueryModuleTreeByFilter(fullCode, queryLevel, filter, tag);
        }

        [Generated]
        protected abstract ModuleTree[] QueryModuleTreeByFilter(
            string fullCode, int queryLevel, Filter filter, string tag);

        [Generated]
        ModuleTree[] IModuleTreeService.QueryModuleTreeFromRoot(
            int queryLevel, Filter filter, string tag)
        {
            return QueryModuleTreeFromRoot(queryLevel, filter, tag);
        }

        [Generated]
        protected abstract ModuleTree[] QueryModuleTreeFromRoot(int queryLevel,
            Filter filter, string tag);

        /// <summary>
        /// QueryModulTree is spelled this way in the interface, here and in the override, so
        /// renaming it means changing all three.
        /// </summary>
        [Generated]
        ModuleTree[] IModuleTreeService.QueryModulTree(
            string fullCode, string tag)
        {
            return QueryModulTree(fullCode, tag);
        }

        [Generated]
        protected abstract ModuleTree[] QueryModulTree(string fullCode, string tag);

        /// <summary>
        /// pid is a parent node's ID; ModuleTreeService matches it against the PID field.
        /// </summary>
        [Generated]
        ModuleTree[] IModuleTreeService.QueryModuleByPid(long pid, string tag)
        {
            return QueryModuleByPid(pid, tag);
        }

        [Generated]
        protected abstract ModuleTree[] QueryModuleByPid(long pid, string tag);

        #endregion Service Methods
    }
}
