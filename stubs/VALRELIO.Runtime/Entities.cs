// Stand-in for the VALRELIO platform: its entities, their named values and the in-memory store.
using System.Runtime.Serialization;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.DataObject.Extensions;

namespace VALRELIO.Runtime.DataObject
{
    /// <summary>
    /// Rows kept in memory per data source and entity type for the life of the process.
    /// </summary>
    internal static class EntityStore
    {
        private static readonly Dictionary<string, List<VALRELIOEntity>> Tables = new();

        internal static List<VALRELIOEntity> Rows(string dataSourceName, string typeName)
        {
            var key = dataSourceName + "/" + typeName;
            if (!Tables.TryGetValue(key, out var rows))
            {
                Tables[key] = rows = new List<VALRELIOEntity>();
            }
            return rows;
        }
    }
}

namespace VALRELIO.Runtime.DataObject.Entity
{
    /// <summary>
    /// An entity of a type, with an ID and named values.
    /// </summary>
    [Serializable]
    public class VALRELIOEntity
    {
        internal readonly Dictionary<string, object> Values = new();

        public VALRELIOEntity(string typeName)
        {
            TypeName = typeName;
        }

        protected VALRELIOEntity(SerializationInfo info, StreamingContext context)
        {
            foreach (var entry in info)
            {
                Values[entry.Name] = entry.Value;
            }
            TypeName = info.GetString(nameof(TypeName));
        }

        public string TypeName { get; }

        public long ID
        {
            get { return this.GetValue<long>(nameof(ID)); }
            set { Values[nameof(ID)] = value; }
        }

        public string GetTypeName()
        {
            return TypeName;
        }
    }

    /// <summary>
    /// The key of an entity by its long ID.
    /// </summary>
    public class LongKey
    {
        public LongKey(string typeName)
        {
        }

        public long Value { get; set; }
    }
}

namespace VALRELIO.Runtime.DataObject.Extensions
{
    /// <summary>
    /// Reads and sets an entity's named values.
    /// </summary>
    public static class EntityValueExtensions
    {
        internal static T GetValue<T>(this VALRELIOEntity entity, string name)
        {
            return entity.Values.TryGetValue(name, out var value) ? (T)value : default;
        }

        public static string GetString(this VALRELIOEntity entity, string name)
        {
            return entity.GetValue<string>(name);
        }

        public static void SetString(this VALRELIOEntity entity, string name, string value)
        {
            entity.Values[name] = value;
        }

        public static bool GetBoolean(this VALRELIOEntity entity, string name)
        {
            return entity.GetValue<bool>(name);
        }

        public static void SetBoolean(this VALRELIOEntity entity, string name, bool value)
        {
            entity.Values[name] = value;
        }

        public static int GetInteger(this VALRELIOEntity entity, string name)
        {
            return entity.GetValue<int>(name);
        }

        public static void SetInteger(this VALRELIOEntity entity, string name, int value)
        {
            entity.Values[name] = value;
        }
    }
}

namespace VALRELIO.Runtime.DataObject.Common
{
    /// <summary>
    /// An entity placed in a tree by its dotted FullCode.
    /// </summary>
    [Serializable]
    public class BaseTree : VALRELIOEntity
    {
        public BaseTree(string typeName)
            : base(typeName)
        {
        }

        protected BaseTree(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public string Code
        {
            get { return this.GetString(nameof(Code)); }
            set { this.SetString(nameof(Code), value); }
        }

        public string Name
        {
            get { return this.GetString(nameof(Name)); }
            set { this.SetString(nameof(Name), value); }
        }

        public string FullCode
        {
            get { return this.GetString(nameof(FullCode)); }
            set { this.SetString(nameof(FullCode), value); }
        }

        public int Level
        {
            get { return this.GetInteger(nameof(Level)); }
            set { this.SetInteger(nameof(Level), value); }
        }

        public long PID
        {
            get { return this.GetValue<long>(nameof(PID)); }
            set { Values[nameof(PID)] = value; }
        }
    }
}
