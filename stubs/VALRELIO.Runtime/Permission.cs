// Stand-in for the VALRELIO platform: page metadata, auth items, the signed-in user's grants
// and data permissions, all read from the platform data file (platform.json, or the file that
// VALRELIO_PLATFORM names).
using System.Text.Json;
using System.Text.Json.Serialization;
using VALRELIO.Auth.Permission;
using VALRELIO.Runtime;
using VALRELIO.Runtime.DataObject.Entity;
using VALRELIO.Runtime.Metadata.Model.BizComponent;
using VALRELIO.Runtime.Metadata.Model.UI;

namespace VALRELIO.Runtime
{
    /// <summary>
    /// The pages, the auth items and the signed-in user's grants and data permissions.
    /// </summary>
    internal class PlatformData
    {
        public static readonly PlatformData Current = Load();

        public Dictionary<string, List<string>> Pages { get; set; } = new();

        public Dictionary<string, AuthItemLabel> AuthItems { get; set; } = new();

        public HashSet<string> Grants { get; set; } = new();

        public Dictionary<string, HashSet<long>> Data { get; set; } = new();

        private static PlatformData Load()
        {
            var path = Environment.GetEnvironmentVariable("VALRELIO_PLATFORM")
                ?? Path.Combine(AppContext.BaseDirectory, "platform.json");
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            options.Converters.Add(new JsonStringEnumConverter());
            return JsonSerializer.Deserialize<PlatformData>(File.ReadAllText(path), options);
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Model.UI
{
    /// <summary>
    /// A page's metadata.
    /// </summary>
    public interface IPageInfo
    {
        List<PageActionInfo> Actions { get; }
    }

    public class PageActionInfo
    {
        public string Name { get; set; }
    }

    internal class PageInfo : IPageInfo
    {
        public List<PageActionInfo> Actions { get; } = new();
    }
}

namespace VALRELIO.Runtime.Metadata.Engine
{
    public class MetadataEngine
    {
        /// <summary>
        /// The metadata object of that name when it is a T, else null.
        /// </summary>
        public T TryGetObject<T>(string name)
            where T : class
        {
            if (!PlatformData.Current.Pages.TryGetValue(name, out var actions))
            {
                return null;
            }
            var page = new PageInfo();
            page.Actions.AddRange(actions.Select(action => new PageActionInfo { Name = action }));
            return page as T;
        }
    }

    public static class MetadataEngineFactory
    {
        public static MetadataEngine Engine { get; } = new MetadataEngine();
    }
}

namespace VALRELIO.Runtime.Metadata.Model.BizComponent
{
    public enum AuthItemLabel
    {
        Function,
        DataOperation
    }

    /// <summary>
    /// An auth item, known by its key ("biz/page/action", "biz/page/state/action" or "biz/item").
    /// </summary>
    public class AuthItem
    {
        internal string Key;

        public AuthItemLabel Label { get; internal set; }
    }
}

namespace VALRELIO.Auth.Permission
{
    public abstract class AuthKey
    {
        /// <summary>
        /// The keys of the auth items that serve this key, the most specific first.
        /// </summary>
        internal abstract string[] ItemKeys();
    }

    public class UIObjectAuthKey : AuthKey
    {
        public string BizComponentName { get; set; }

        public string PageName { get; set; }

        public string PageState { get; set; }

        public string PageAction { get; set; }

        internal override string[] ItemKeys()
        {
            var page = BizComponentName + "/" + PageName + "/";
            return string.IsNullOrEmpty(PageState)
                ? new[] { page + PageAction }
                : new[] { page + PageState + "/" + PageAction, page + PageAction };
        }
    }

    public class BizCompAuthKey : AuthKey
    {
        public string BizComponentName { get; set; }

        public string AuthItemName { get; set; }

        internal override string[] ItemKeys()
        {
            return new[] { BizComponentName + "/" + AuthItemName };
        }
    }
}

namespace VALRELIO.Auth.Permission.Caching
{
    public static class PermissionCache
    {
        /// <summary>
        /// The auth item defined for the key, or null.
        /// </summary>
        public static AuthItem GetAuthItem(AuthKey key)
        {
            var itemKey = key.ItemKeys().FirstOrDefault(PlatformData.Current.AuthItems.ContainsKey);
            return itemKey == null
                ? null
                : new AuthItem { Key = itemKey, Label = PlatformData.Current.AuthItems[itemKey] };
        }

        public static bool Contains(AuthKey key)
        {
            return GetAuthItem(key) != null;
        }
    }
}

namespace VALRELIO.Auth.Permission.Impl
{
    /// <summary>
    /// The scope of an auth item's check; the current scope while it lives.
    /// </summary>
    public class AuthCodeScope : IDisposable
    {
        internal static readonly AsyncLocal<AuthCodeScope> Current = new();

        private readonly AuthCodeScope _outer;

        private readonly AuthItem _item;

        public AuthCodeScope(AuthItem item, bool inherit, object context)
        {
            _item = item;
            _outer = Current.Value;
            Current.Value = this;
        }

        /// <summary>
        /// The IDs that the item's data permission allows; null when it allows all.
        /// </summary>
        internal HashSet<long> DataIds { get; private set; }

        /// <summary>
        /// Loads the signed-in user's data permission for the scope's item.
        /// </summary>
        public void LoadPermissionData()
        {
            DataIds = PlatformData.Current.Data.GetValueOrDefault(_item.Key);
        }

        public void Dispose()
        {
            Current.Value = _outer;
        }
    }

    public static class PermissionUtils
    {
        /// <summary>
        /// Whether the signed-in user is granted the item.
        /// </summary>
        public static bool PermissionAssert(AuthItem item)
        {
            return PlatformData.Current.Grants.Contains(item.Key);
        }

        /// <summary>
        /// Whether value, an ID or an entity by its ID, is allowed by the current scope's data permission.
        /// </summary>
        public static bool CheckDataOperationPermission(object value, bool throwOnDenied)
        {
            var ids = AuthCodeScope.Current.Value?.DataIds;
            var id = value is VALRELIOEntity entity ? entity.ID : Convert.ToInt64(value);
            return ids == null || ids.Contains(id);
        }
    }

    /// <summary>
    /// Holds the entity whose values a check reads.
    /// </summary>
    public class PropertysCheckInfo
    {
        private readonly VALRELIOEntity _entity;

        public PropertysCheckInfo(VALRELIOEntity entity)
        {
            _entity = entity;
        }
    }
}
