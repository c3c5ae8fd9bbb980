// Stand-in for the VALRELIO platform: its loader attributes, services and web UI bases.
using System.Reflection;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.Metadata.Common;

namespace VALRELIO.Runtime.Core.Loaders
{
    /// <summary>
    /// The kind of a business object.
    /// </summary>
    public enum MetadataRuntimeType
    {
        Entity,
        Server,
        Biz,
        Tier2
    }

    /// <summary>
    /// Marks a class or interface with its business name and kind.
    /// </summary>
    public class BusinessAttribute : Attribute
    {
        public BusinessAttribute(string name, MetadataRuntimeType runtimeType)
        {
            Name = name;
            RuntimeType = runtimeType;
        }

        public string Name { get; }

        public MetadataRuntimeType RuntimeType { get; }
    }

    /// <summary>
    /// Marks generated code.
    /// </summary>
    public class GeneratedAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks the version of generated code.
    /// </summary>
    public class VersionAttribute : Attribute
    {
        public VersionAttribute(string version)
        {
        }
    }
}

namespace VALRELIO.Runtime.Metadata.Common
{
    public enum TransactionType
    {
        Enable,
        Disable
    }
}

namespace VALRELIO.Runtime.Biz.Service
{
    /// <summary>
    /// Marks the transaction mode of a service method.
    /// </summary>
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionType type)
        {
        }
    }

    /// <summary>
    /// A business service that ServiceFactory hands out.
    /// </summary>
    public interface IBusinessService
    {
    }

    /// <summary>
    /// Base of business services.
    /// </summary>
    public abstract class VALRELIOService
    {
        protected abstract string GetMetadataName();
    }

    /// <summary>
    /// Hands out business services by their interfaces.
    /// </summary>
    public static class ServiceFactory
    {
        /// <summary>
        /// A new instance of the Biz class named as T's Tier2 name that implements T.
        /// </summary>
        public static T GetService<T>()
        {
            var name = typeof(T).GetCustomAttribute<BusinessAttribute>().Name;
            var type = typeof(T).Assembly.GetTypes().First(t => typeof(T).IsAssignableFrom(t)
                && t.GetCustomAttribute<BusinessAttribute>() is { RuntimeType: MetadataRuntimeType.Biz } business
                && business.Name == name);
            return (T)Activator.CreateInstance(type, true);
        }
    }
}

namespace VALRELIO.Runtime.WebUI.Direct
{
    /// <summary>
    /// Marks a controller method that the web UI calls.
    /// </summary>
    public class UIActionAttribute : Attribute
    {
    }
}

namespace VALRELIO.Runtime.WebUI.Controllers
{
    /// <summary>
    /// Base of page controllers.
    /// </summary>
    public class PageUIController
    {
    }
}
