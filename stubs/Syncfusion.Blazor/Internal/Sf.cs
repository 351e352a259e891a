// Stand-in for Syncfusion Blazor, written from the callers in src/: shared helpers, not part of the public surface.
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Inputs;

namespace Syncfusion.Blazor.Internal;

/// <summary>Field settings (Text/Value/GroupBy property names) register with their parent through this.</summary>
internal interface IFieldsHost
{
    void SetFields(string text, string value, string groupBy);
}

/// <summary>Item/value templates register with their parent through this.</summary>
internal interface ITemplateHost<TItem>
{
    void SetTemplates(RenderFragment<TItem> item, RenderFragment<TItem> value);
}

internal static class Sf
{
    static MemberInfo Member(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
        try { return (MemberInfo)type.GetProperty(name, flags) ?? type.GetField(name, flags); }
        catch (AmbiguousMatchException) { return type.GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0); }
    }

    /// <summary>True when the item has a public property or field of that name.</summary>
    public static bool Has(object item, string name) =>
        item is not null && !string.IsNullOrEmpty(name) && Member(item.GetType(), name) is not null;

    /// <summary>Reads a property (or field) by name; null when the item has no such member.</summary>
    public static object Read(object item, string name)
    {
        if (item is null || string.IsNullOrEmpty(name)) return null;
        return Member(item.GetType(), name) switch
        {
            PropertyInfo p when p.GetIndexParameters().Length == 0 => p.GetValue(item),
            FieldInfo f => f.GetValue(item),
            _ => null
        };
    }

    /// <summary>The text shown for an item: a string is its own text; else the Text field, then the Value field.</summary>
    public static string Text(object item, string textField, string valueField)
    {
        if (item is null) return "";
        if (item is string s) return s;
        var raw = Read(item, textField) ?? Read(item, valueField);
        if (raw is null && string.IsNullOrEmpty(textField) && string.IsNullOrEmpty(valueField)) raw = item;
        return Convert.ToString(raw, CultureInfo.InvariantCulture) ?? "";
    }

    /// <summary>Converts a field value (or typed text) to the component's value type.</summary>
    public static T To<T>(object raw)
    {
        if (raw is T same) return same;
        if (raw is null) return default;
        var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        try
        {
            if (target == typeof(string)) return (T)(object)Convert.ToString(raw, CultureInfo.InvariantCulture);
            if (target.IsEnum) return (T)Enum.Parse(target, raw.ToString()!, true);
            if (target == typeof(Guid)) return (T)(object)Guid.Parse(raw.ToString()!);
            return (T)Convert.ChangeType(raw, target, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException)
        {
            return default;
        }
    }

    /// <summary>The caller's other attributes minus one that the component handles itself.</summary>
    public static Dictionary<string, object> Except(IReadOnlyDictionary<string, object> attributes, string name) =>
        attributes?.Where(a => !a.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).ToDictionary(a => a.Key, a => a.Value);

    /// <summary>Runs a handler the caller passed as an attribute (e.g. "oninput"), whatever its delegate shape.</summary>
    public static Task Fire(IReadOnlyDictionary<string, object> attributes, string name, object arg)
    {
        var handler = attributes?.FirstOrDefault(a => a.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value;
        switch (handler)
        {
            case null or string: return Task.CompletedTask;
            case EventCallback callback: return callback.InvokeAsync(arg);
            case Delegate d: return d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? [] : [arg]) as Task ?? Task.CompletedTask;
        }
        var type = handler.GetType();
        return type.GetMethod("InvokeAsync", type.GetGenericArguments())?.Invoke(handler, [arg]) as Task ?? Task.CompletedTask;
    }

    static FieldIdentifier? Field<T>(Expression<Func<T>> expression)
    {
        try { return expression is null ? null : FieldIdentifier.Create(expression); }
        catch (ArgumentException) { return null; }
    }

    /// <summary>Tells an enclosing EditForm that the bound field changed.</summary>
    public static void Notify<T>(EditContext context, Expression<Func<T>> expression)
    {
        if (context is not null && Field(expression) is { } field) context.NotifyFieldChanged(field);
    }

    /// <summary>True when an enclosing EditForm holds validation messages for the bound field.</summary>
    public static bool Invalid<T>(EditContext context, Expression<Func<T>> expression) =>
        context is not null && Field(expression) is { } field && context.GetValidationMessages(field).Any();
}

/// <summary>Links an SfMention to the SfTextBox whose ID its Target names (no JavaScript, so by ID).</summary>
internal static class MentionLinks
{
    static readonly Dictionary<string, Action<SfTextBox, string>> listeners = new();

    public static void Listen(string id, Action<SfTextBox, string> typed) { lock (listeners) listeners[id] = typed; }

    public static void Stop(string id) { lock (listeners) listeners.Remove(id); }

    public static void Typed(string id, SfTextBox box, string text)
    {
        Action<SfTextBox, string> typed = null;
        if (id is not null) lock (listeners) listeners.TryGetValue(id, out typed);
        typed?.Invoke(box, text);
    }
}
