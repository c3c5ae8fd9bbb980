// The host's part, which the VALRELIO platform plays: reads Direct requests from standard input,
// one a line, calls the module's controller or service, and writes each result as one JSON line.
using System.Reflection;
using System.Text.Json;
using VALRELIO.Runtime.Biz.Query;
using VALRELIO.Runtime.Biz.Service;
using VALRELIO.Runtime.Core.Loaders;
using VALRELIO.Runtime.WebUI.Direct;
using VALRELIO.Services.Common.Controllers;

var types = typeof(PermissionController).Assembly.GetTypes();
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        var request = JsonDocument.Parse(line).RootElement;
        var action = request.GetProperty("action").GetString();
        var methodName = request.GetProperty("method").GetString();
        var controller = types.FirstOrDefault(type => IsBusiness(type, action, MetadataRuntimeType.Server));
        var method = controller?.GetMethod(methodName);
        object target;
        if (method?.GetCustomAttribute<UIActionAttribute>() != null)
        {
            target = Activator.CreateInstance(controller);
        }
        else
        {
            var service = types.FirstOrDefault(type => type.IsInterface && IsBusiness(type, action, MetadataRuntimeType.Tier2))
                ?? throw new InvalidOperationException("No controller or service named " + action);
            method = service.GetMethod(methodName)
                ?? throw new MissingMethodException(service.Name, methodName);
            target = typeof(ServiceFactory).GetMethod(nameof(ServiceFactory.GetService))
                .MakeGenericMethod(service).Invoke(null, null);
        }
        var data = request.GetProperty("data").EnumerateArray().ToArray();
        var arguments = method.GetParameters()
            .Select((parameter, index) => Argument(data[index], parameter.ParameterType)).ToArray();
        Console.WriteLine(JsonSerializer.Serialize(method.Invoke(target, arguments)));
    }
    catch (Exception exception)
    {
        Console.WriteLine(JsonSerializer.Serialize(new { error = (exception.InnerException ?? exception).Message }));
    }
}

static bool IsBusiness(Type type, string name, MetadataRuntimeType runtimeType)
{
    var business = type.GetCustomAttribute<BusinessAttribute>();
    return business != null && business.Name == name && business.RuntimeType == runtimeType;
}

// An object argument is its plain number or string; a filter is null; the rest, entities among them,
// are read as the parameter's type.
static object Argument(JsonElement value, Type type)
{
    if (type == typeof(Filter) || value.ValueKind == JsonValueKind.Null)
    {
        return null;
    }
    if (type == typeof(object))
    {
        return value.ValueKind == JsonValueKind.Number ? value.GetInt64() : value.GetString();
    }
    return value.Deserialize(type);
}
