/*
 * Defines the module tree node entity, a BaseTree whose extra fields live in the base's keyed
 * storage under the P_ names and are reached through typed getters and setters. ModuleTreeService
 * writes these nodes and queries them, using Status and the comma-wrapped Tag to pick which nodes
 * are visible.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Common;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;
using VALRELIO.Runtime.Core.Loaders;

namespace VALRELIO.Services.Common.Entities
{
    [Serializable]
    [Business(METADATA_NAME, MetadataRuntimeType.Entity)]
    [Generated]
    [Version("1.0.0.0")]
    public class ModuleTree : BaseTree
    {
        #region 业务组件构造函数

        /// <summary>
        /// Lets another metadata type name be used for the same shape; the parameterless form uses
        /// METADATA_NAME.
        /// </summary>
        public ModuleTree(String typeName)
            : base(typeName)
        {
        }

        #endregion 业务组件构造函数

        #region 系统委托构造函数

        public ModuleTree()
            : base(METADATA_NAME)
        {
        }

        #endregion 系统委托构造函数

        #region class ModuleTree Serialization

        /// <summary>
        /// Serialization constructor for this [Serializable] type; the class declares no fields of
        /// its own, so the base restores everything.
        /// </summary>
        protected ModuleTree(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion class ModuleTree Serialization

        #region Metadata attribute

        /// <summary>
        /// Tag names matched against the Tag field. ModuleTreeService treats ALL as no tag
        /// restriction when querying, and stores ",all," when a node has no tag.
        /// </summary>
        public const string WORKFLOW = "workflow";
        public const string REPORT = "report";
        public const string PORTAL = "portal";
        public const string AUTH = "auth";
        public const string ORG = "org";
        public const string ALL = "all";

        /// <summary>
        /// Keys into the base storage; the service's filters also use P_Status and P_Tag as field
        /// names.
        /// </summary>
        public const string P_FullName = "FullName";
        public const string P_IsBizComponent = "IsBizComponent";
        public const string P_IsSystem = "IsSystem";
        public const string P_Status = "Status";
        public const string P_Tag = "Tag";

        /// <summary>
        /// 模块树异构应用--功能模块树
        /// </summary>
        public const string METADATA_NAME = "VALRELIO.Services.Common.ModuleTree";

        #endregion 

        #region 构造实体主键

        /// <summary>
        /// Builds a new LongKey on every read from the runtime type name and the current ID, so it
        /// follows ID changes and is never cached.
        /// </summary>
        public VALRELIO.Runtime.DataObject.Entity.LongKey EntityKey
        {
            get
            {
                var key = new VALRELIO.Runtime.DataObject.Entity.LongKey(GetTypeName());
                key.Value = ID;
                return key;
            }
        }

        #endregion 构造实体主键
        #region Biz Attribute property

        public string FullName
        {
            get { return this.GetString(P_FullName); }
            set { this.SetString(P_FullName, value); }
        }
        public bool IsBizComponent
        {
            get { return this.GetBoolean(P_IsBizComponent); }
            set { this.SetBoolean(P_IsBizComponent, value); }
        }
        public bool IsSystem
        {
            get { return this.GetBoolean(P_IsSystem); }
            set { this.SetBoolean(P_IsSystem, value); }
        }
        /// <summary>
        /// ModuleTreeService sets 0 on every upsert, and several of its queries require 0.
        /// </summary>
        public int Status
        {
            get { return this.GetInteger(P_Status); }
            set { this.SetInteger(P_Status, value); }
        }
        public string Tag
        {
            get { return this.GetString(P_Tag); }
            set { this.SetString(P_Tag, value); }
        }

        #endregion  Biz Attribute property
    }
}
