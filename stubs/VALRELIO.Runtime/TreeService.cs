// Stand-in for the VALRELIO platform: the generic tree service over the in-memory store.
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Common;
using VALRELIO.Runtime.DataObject.Entity;

namespace VALRELIO.Runtime.Biz.Service.Tree
{
    /// <summary>
    /// The calls of a tree service.
    /// </summary>
    public interface ITreeService<T> : IBusinessService
    {
        long InsertEntity(T entity);

        int UpdateEntity(T entity);

        int SaveChanges(T entity);

        IList<T> GetEntityList(Criteria criteria);

        int GetEntityListCount(Criteria criteria);

        IList<T> QueryNodeByFilter(string fullCode, int queryLevel, Filter filter);

        IList<T> QueryFromRoot(int queryLevel, Filter filter);

        IList<T> QueryNodeByPid(long pid);

        IList<T> QueryNode(string fullCode);
    }

    /// <summary>
    /// A service over the rows of one tree entity, kept in the store.
    /// </summary>
    public class TreeService<T> : VALRELIOService, ITreeService<T>
        where T : BaseTree
    {
        private readonly string _entityName;

        protected TreeService(string entityName)
        {
            _entityName = entityName;
        }

        public string DataSourceName
        {
            get { return "Default"; }
        }

        private List<VALRELIOEntity> Rows
        {
            get { return EntityStore.Rows(DataSourceName, _entityName); }
        }

        protected override string GetMetadataName()
        {
            return _entityName;
        }

        #region Entity Methods

        protected virtual long InsertEntity(T entity)
        {
            entity.ID = Rows.Count + 1;
            Rows.Add(entity);
            return entity.ID;
        }

        protected virtual int UpdateEntity(T entity)
        {
            var index = Rows.FindIndex(row => row.ID == entity.ID);
            if (index < 0)
            {
                return 0;
            }
            Rows[index] = entity;
            return 1;
        }

        protected virtual int SaveChanges(T entity)
        {
            if (entity.ID == 0)
            {
                InsertEntity(entity);
                return 1;
            }
            return UpdateEntity(entity);
        }

        protected virtual IList<T> GetEntityList(Criteria criteria)
        {
            return Select(node => true, criteria.Filter);
        }

        protected virtual int GetEntityListCount(Criteria criteria)
        {
            return Select(node => true, criteria.Filter).Count;
        }

        #endregion

        #region Tree Methods

        protected virtual IList<T> QueryNodeByFilter(string fullCode, int queryLevel, Filter filter)
        {
            return SelectUnder(fullCode, queryLevel, filter);
        }

        protected virtual IList<T> QueryFromRoot(int queryLevel, Filter filter)
        {
            return Select(node => queryLevel < 0 || node.Level <= queryLevel, filter);
        }

        protected virtual IList<T> QueryNodeByPid(long pid)
        {
            return Select(node => node.PID == pid, null);
        }

        protected virtual IList<T> QueryNode(string fullCode)
        {
            return SelectUnder(fullCode, -1, null);
        }

        /// <summary>
        /// The node and the nodes under it, at most queryLevel levels below it (-1: all);
        /// an empty fullCode stands for the whole tree.
        /// </summary>
        private IList<T> SelectUnder(string fullCode, int queryLevel, Filter filter)
        {
            var depth = string.IsNullOrEmpty(fullCode) ? 0 : fullCode.Split('.').Length;
            return Select(node => (depth == 0 || node.FullCode == fullCode
                                   || node.FullCode.StartsWith(fullCode + ".", StringComparison.Ordinal))
                                  && (queryLevel < 0 || node.FullCode.Split('.').Length - depth <= queryLevel),
                          filter);
        }

        private IList<T> Select(Func<T, bool> where, Filter filter)
        {
            return Rows.Cast<T>().Where(node => where(node) && Filter.Matches(filter, node))
                .OrderBy(node => node.FullCode, StringComparer.Ordinal).ToList();
        }

        #endregion

        #region ITreeService

        long ITreeService<T>.InsertEntity(T entity)
        {
            return InsertEntity(entity);
        }

        int ITreeService<T>.UpdateEntity(T entity)
        {
            return UpdateEntity(entity);
        }

        int ITreeService<T>.SaveChanges(T entity)
        {
            return SaveChanges(entity);
        }

        IList<T> ITreeService<T>.GetEntityList(Criteria criteria)
        {
            return GetEntityList(criteria);
        }

        int ITreeService<T>.GetEntityListCount(Criteria criteria)
        {
            return GetEntityListCount(criteria);
        }

        IList<T> ITreeService<T>.QueryNodeByFilter(string fullCode, int queryLevel, Filter filter)
        {
            return QueryNodeByFilter(fullCode, queryLevel, filter);
        }

        IList<T> ITreeService<T>.QueryFromRoot(int queryLevel, Filter filter)
        {
            return QueryFromRoot(queryLevel, filter);
        }

        IList<T> ITreeService<T>.QueryNodeByPid(long pid)
        {
            return QueryNodeByPid(pid);
        }

        IList<T> ITreeService<T>.QueryNode(string fullCode)
        {
            return QueryNode(fullCode);
        }

        #endregion
    }
}
