// Stand-in for the VALRELIO platform: filters, criteria and entity queries over the in-memory store.
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.DataObject;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.EntityService.Conditions;
using VALRELIO.Runtime.EntityService.Query;

namespace VALRELIO.Runtime.Biz.Query
{
    public enum MatchMode
    {
        Contains
    }

    /// <summary>
    /// A condition on an entity's named values; an unset value is null.
    /// </summary>
    public class Filter
    {
        private readonly Func<VALRELIOEntity, bool> _match;

        private Filter(Func<VALRELIOEntity, bool> match)
        {
            _match = match;
        }

        public static Filter Equal(string name, object value)
        {
            return new Filter(entity => Equals(entity.Values.GetValueOrDefault(name), value));
        }

        /// <summary>
        /// The named value contains the text, ignoring case.
        /// </summary>
        public static Filter Like(string name, string text, MatchMode mode)
        {
            return new Filter(entity => entity.Values.GetValueOrDefault(name) is string value
                && value.Contains(text, StringComparison.OrdinalIgnoreCase));
        }

        public static Filter operator &(Filter left, Filter right)
        {
            return left == null ? right : right == null ? left
                : new Filter(entity => left._match(entity) && right._match(entity));
        }

        public static Filter operator |(Filter left, Filter right)
        {
            return left == null ? right : right == null ? left
                : new Filter(entity => left._match(entity) || right._match(entity));
        }

        /// <summary>
        /// Whether the entity meets the filter; a null filter lets every entity through.
        /// </summary>
        internal static bool Matches(Filter filter, VALRELIOEntity entity)
        {
            return filter == null || filter._match(entity);
        }
    }

    /// <summary>
    /// The criteria of an entity list query.
    /// </summary>
    public class Criteria
    {
        public Filter Filter { get; private set; }

        public Criteria SetFilter(Filter filter)
        {
            Filter = filter;
            return this;
        }
    }
}

namespace VALRELIO.Runtime.EntityService.Conditions
{
    /// <summary>
    /// A condition of an entity query.
    /// </summary>
    public class Condition
    {
        internal Filter Filter { get; private init; }

        public static Condition Equal(string name, object value)
        {
            return new Condition { Filter = Filter.Equal(name, value) };
        }
    }
}

namespace VALRELIO.Runtime.EntityService.Query
{
    /// <summary>
    /// A query over one entity type.
    /// </summary>
    public interface IEntityQuery
    {
        void AddCondition(Condition condition);
    }

    internal class EntityQuery : IEntityQuery
    {
        internal string TypeName;

        internal Filter Filter;

        public void AddCondition(Condition condition)
        {
            Filter &= condition.Filter;
        }
    }

    public static class QueryFactory
    {
        public static IEntityQuery Create(string typeName, string queryName)
        {
            return new EntityQuery { TypeName = typeName };
        }
    }
}

namespace VALRELIO.Runtime.EntityService
{
    public static class EntityServiceUtils
    {
        /// <summary>
        /// The first row of the query's type in that data source that meets every condition, or null.
        /// </summary>
        public static T SelectEntity<T>(string dataSourceName, IEntityQuery query)
            where T : VALRELIOEntity
        {
            var entityQuery = (EntityQuery)query;
            return (T)EntityStore.Rows(dataSourceName, entityQuery.TypeName)
                .FirstOrDefault(row => Filter.Matches(entityQuery.Filter, row));
        }
    }
}
