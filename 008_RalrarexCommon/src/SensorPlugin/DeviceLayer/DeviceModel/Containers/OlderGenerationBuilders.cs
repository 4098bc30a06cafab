using System;
using System.Linq;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;

/// <summary>
/// The parameters and signals of the older generation (DeviceModel.Parameter.*, the teach, lock and
/// SSC parameters among them) give from their GetBuilder a builder of the older DeviceModel.Builder
/// namespace, which builds into the older containers. A device model attaches them as any other:
/// each such builder is carried over into the builder of the same name of this generation
/// (Parameters.Builders, Signals.Builders) with the settings it holds, so that the model's own
/// settings (WithVariableId, WithMinLimit, WithOverwritingStates, ...) apply to it. A builder
/// with no such namesake is handed on as it is.
/// </summary>
internal static class OlderGenerationBuilders
{
    public static object CarryOver(object builder)
    {
        var type = builder?.GetType();
        if (type == null || !type.IsGenericType || type.Namespace != typeof(Builder.IDeviceParameterBuilder).Namespace)
        {
            return builder;
        }

        var @namespace = builder is Builder.IDeviceSignalBuilder
            ? typeof(Signals.Builders.IDeviceSignalBuilder).Namespace
            : typeof(Parameters.Builders.IDeviceParameterBuilder).Namespace;
        var definition = type.Assembly.GetType($"{@namespace}.{type.GetGenericTypeDefinition().Name}");
        if (definition == null)
        {
            return builder;
        }

        var current = Activator.CreateInstance(definition.MakeGenericType(type.GetGenericArguments()));
        // Factor before NumberFormat: a number format left unset follows the factor, and a value
        // equal to the one the new builder already holds stays unset there too.
        foreach (var property in current.GetType().GetProperties().Where(x => x.CanWrite).OrderBy(x => x.Name != "Factor"))
        {
            var older = type.GetProperty(property.Name);
            var value = older?.CanRead == true && property.PropertyType.IsAssignableFrom(older.PropertyType) ? older.GetValue(builder) : null;
            if (value != null && !Equals(value, property.GetValue(current)))
            {
                property.SetValue(current, value);
            }
        }

        return current;
    }
}
