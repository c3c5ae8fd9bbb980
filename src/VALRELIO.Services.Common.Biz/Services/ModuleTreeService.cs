/*
 * Stores and queries the module tree. InsertMouduleTree upserts nodes by FullCode and links each
 * new node to its nearest existing dotted ancestor; every insert, update and save first wraps Tag
 * in commas. Most queries combine the caller's filter with Status = 0 and a tag filter from
 * Tag2Filter, which matches ",tag," substrings and also admits nodes tagged ",all,". The generic
 * TreeService query hooks are redirected into these tag-aware methods with ALL, so they apply no
 * tag restriction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Common;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Biz.Service.Tree;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.EntityService;
using VALRELIO.Runtime.EntityService.Conditions;
using VALRELIO.Runtime.EntityService.Query;
using VALRELIO.Services.Common.Entities;

namespace VALRELIO.Services.Common.Services
{
    /// <summary>
    /// 模块树异构应用--功能模块树
    /// </summary>
    [Business(METADATA_NAME, MetadataRuntimeType.Biz)]
    public class ModuleTreeService : AbstractModuleTreeService
    {
        #region Constructors

        /// <summary>
        /// 模块树异构应用--功能模块树
        /// </summary>
        protected ModuleTreeService()
            : base(ModuleTree.METADATA_NAME)
        {
        }

        /// <summary>
        /// 模块树异构应用--功能模块树--用于外联基本引用
        /// </summary>
        protected ModuleTreeService(string entityName)
            : base(entityName)
        {
        }

        #endregion

        /// <summary>
        /// Copies only the descriptive fields and leaves ID, Level, PID and Status to the caller,
        /// so an update keeps the node's existing place in the tree.
        /// </summary>
        private void SetValue(ModuleTree destNode, ModuleTree sourceNode)
        {
            destNode.Code = sourceNode.Code;
            destNode.FullCode = sourceNode.FullCode;
            destNode.IsBizComponent = sourceNode.IsBizComponent;
            destNode.IsSystem = sourceNode.IsSystem;
            destNode.Name = sourceNode.Name;
            destNode.Tag = sourceNode.Tag;
        }

        /// <summary>
        /// Looks up one node by exact FullCode through the "default" query of the given type; null
        /// means there is no such node.
        /// </summary>
        private ModuleTree GetNodeByFullCode(string typeName, string fullCode)
        {
            var query = QueryFactory.Create(typeName, "default");
            query.AddCondition(Condition.Equal("FullCode", fullCode));
            return EntityServiceUtils.SelectEntity<ModuleTree>(DataSourceName, query);
        }

        /// <summary>
        /// Finds the nearest existing ancestor by dropping the last dotted segment until a lookup
        /// succeeds. For "a.b.c" it tries "a.b", then "a", and returns 0 if neither exists, so a
        /// missing level makes the node attach higher up. A code with no dot is looked up as
        /// itself.
        /// </summary>
        private long GetNodeParentID(string typeName, string fullCode)
        {
            var index = fullCode.LastIndexOf(".");
            if(index != -1)
            {
                fullCode = fullCode.Substring(0, index);
                var destNode = GetNodeByFullCode(typeName, fullCode);
                if (destNode != null)
                {
                    return destNode.ID;
                }
                return GetNodeParentID(typeName, fullCode);
            }
            var rootNode = GetNodeByFullCode(typeName, fullCode);
            if (rootNode != null)
            {
                return rootNode.ID;
            }
            return 0;
        }

        /// <summary>
        /// Upsert keyed on FullCode; a null or empty array does nothing. Each node is written
        /// before the next one is looked up, so a parent placed after its child in the array is not
        /// yet there when the child's PID is computed.
        /// </summary>
        protected override void InsertMouduleTree(ModuleTree[] nodes)
        {
            if(nodes != null && nodes.Length > 0)
            {
                for(int i = 0; i < nodes.Length; i++)
                {
                    var newNode = nodes[i];
                    var destNode = GetNodeByFullCode(newNode.TypeName, newNode.FullCode);
                    if(destNode != null)
                    {
                        SetValue(destNode, newNode);
                        // Setting Status to 0 makes a re-supplied node visible again to the Status
                        // = 0 queries.
                        destNode.Status = 0;
                        UpdateEntity(destNode);
                    }
                    else
                    {
                        destNode = new ModuleTree();
                        SetValue(destNode, newNode);
                        // ID is forced to 0 for the insert, and Level is taken from the input
                        // because SetValue skips it.
                        destNode.ID = 0;
                        destNode.Level = newNode.Level;
                        destNode.Status = 0;
                        // PID comes from the dotted FullCode, never from the input node.
                        destNode.PID = GetNodeParentID(newNode.GetTypeName(), destNode.FullCode);
                        InsertEntity(destNode);
                    }
                }
            }
        }

        /// <summary>
        /// All three write paths normalize Tag first, so stored tags are comma-wrapped and
        /// Tag2Filter's ",x," matches also hit the first and last entries.
        /// </summary>
        protected override int UpdateEntity(ModuleTree entity)
        {
            NormalizeTag(entity);
            return base.UpdateEntity(entity);
        }

        protected override long InsertEntity(ModuleTree entity)
        {
            NormalizeTag(entity);
            return base.InsertEntity(entity);
        }

        protected override int SaveChanges(ModuleTree entity)
        {
            NormalizeTag(entity);
            return base.SaveChanges(entity);
        }

        /// <summary>
        /// For example, null or "" becomes ",all,", "report" becomes ",report,", and
        /// "report,portal" becomes ",report,portal,". Case and inner spaces are kept as given.
        /// </summary>
        private static void NormalizeTag(ModuleTree node)
        {
            if(node != null)
            {
                var tag = node.Tag;
                if(string.IsNullOrEmpty(tag))
                {
                    tag = ",all,";
                }
                if(!tag.StartsWith(","))
                {
                    tag = "," + tag;
                }
                if(!tag.EndsWith(","))
                {
                    tag += ",";
                }
                node.Tag = tag;
            }
        }

        protected override ModuleTree[] QueryModuleTreeByFilter(string fullCode,
            int queryLevel, Filter filter, string tag)
        {
            var tagFilter = Tag2Filter(tag);
            // Calls the base query directly because the QueryNodeByFilter override below routes
            // back here and would otherwise recurse without end.
            var safeFilter = tagFilter & filter & Filter.Equal(ModuleTree.P_Status, 0);
            return base.QueryNodeByFilter(fullCode, queryLevel, safeFilter).ToArray();
        }

        protected override ModuleTree[] QueryModuleTreeFromRoot(
            int queryLevel, Filter filter, string tag)
        {
            var tagFilter = Tag2Filter(tag);
            var safeFilter = tagFilter & filter & Filter.Equal(ModuleTree.P_Status, 0);
            return base.QueryFromRoot(queryLevel, safeFilter).ToArray();
        }

        protected override ModuleTree[] QueryModulTree(string fullCode, string tag)
        {
            var tagFilter = Tag2Filter(tag);
            var safeFilter = tagFilter & Filter.Equal(ModuleTree.P_Status, 0);
            return base.QueryNodeByFilter(fullCode, -1, safeFilter).ToArray();
        }

        protected override ModuleTree[] QueryModuleByPid(long pid, string tag)
        {
            var tagFilter = Tag2Filter(tag);
            // Adds only the tag and PID conditions, with an empty fullCode and -1 as the level.
            var safeFilter = tagFilter & Filter.Equal("PID", pid);
            return base.QueryNodeByFilter(string.Empty, -1, safeFilter).ToArray();
        }

        /// <summary>
        /// Returns null, meaning no tag restriction, for an empty tag, for "all", or for a comma
        /// list with "all" anywhere in it. Otherwise the tags are trimmed, lower-cased and OR-ed as
        /// contains matches. For example, "Report, portal" gives Tag like ",report," or ",portal,"
        /// or ",all,".
        /// </summary>
        private static Filter Tag2Filter(string tag)
        {
            Filter filter = null;
            if(!string.IsNullOrEmpty(tag))
            {
                tag = tag.Trim().ToLower();
                if(tag.Contains(","))
                {
                    var tags = tag.Split(',');
                    foreach (var item in tags)
                    {
                        var destTag = string.Empty;
                        if(!string.IsNullOrEmpty(item))
                        {
                            destTag = item.Trim();
                            if(ModuleTree.ALL.Equals(destTag))
                            {
                                // "all" discards what earlier items built and stops the loop, so
                                // every tag is admitted.
                                filter = null;
                                break;
                            }
                            filter |= Filter.Like(ModuleTree.P_Tag, "," + destTag + ",", MatchMode.Contains);
                        }
                    }
                }
                else if(ModuleTree.ALL.Equals(tag))
                {
                    filter = null;
                }
                else
                {
                    filter = Filter.Like(ModuleTree.P_Tag, "," + tag + ",", MatchMode.Contains);
                }
            }
            if(filter != null)
            {
                // Nodes tagged "all" match any specific tag request.
                filter |= Filter.Like(ModuleTree.P_Tag, ",all,", MatchMode.Contains);
            }
            return filter;
        }

        protected override IList<ModuleTree> GetEntityList(Criteria criteria)
        {
            // Tag2Filter(ALL) is null, so list reads add only Status = 0 to the caller's criteria.
            var statusFilter = criteria.Filter & Filter.Equal(ModuleTree.P_Status, 0);
            var tagFilter = Tag2Filter(ModuleTree.ALL);
            return base.GetEntityList(criteria.SetFilter(statusFilter &
                                                         tagFilter));
        }

        protected override int GetEntityListCount(Criteria criteria)
        {
            // Uses the same conditions as GetEntityList so the count matches the listed rows.
            var statusFilter = criteria.Filter & Filter.Equal(ModuleTree.P_Status, 0);
            var tagFilter = Tag2Filter(ModuleTree.ALL);
            return base.GetEntityListCount(criteria.SetFilter(statusFilter &
                                                              tagFilter));
        }

        /// <summary>
        /// Redirects the TreeService entry points to the tag-aware methods with ALL, which adds no
        /// tag condition; those methods still apply their status rules.
        /// </summary>
        protected override IList<ModuleTree> QueryNodeByFilter(string fullCode,
            int queryLevel, Filter filter)
        {
            return QueryModuleTreeByFilter(fullCode, queryLevel, filter, ModuleTree.ALL);
        }

        protected override IList<ModuleTree> QueryFromRoot(int queryLevel, Filter filter)
        {
            return QueryModuleTreeFromRoot(queryLevel, filter, ModuleTree.ALL);
        }

        protected override IList<ModuleTree> QueryNodeByPid(long pid)
        {
            return QueryModuleByPid(pid, ModuleTree.ALL);
        }

        protected override IList<ModuleTree> QueryNode(string fullCode)
        {
            return QueryModulTree(fullCode, ModuleTree.ALL);
        }

        /// <summary>
        /// Checks against METADATA_NAME, not against the entity name given to the constructor.
        /// </summary>
        protected override bool IsExistByFullCode(string fullCode)
        {
            return GetNodeByFullCode(METADATA_NAME, fullCode) != null;
        }
    }
}
