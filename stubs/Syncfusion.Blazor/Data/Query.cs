// Stand-in for Syncfusion Blazor, written from the callers in src/: Query with Search, applied by SfComboBox.FilterAsync.
using System.Globalization;
using System.Text;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.Data;

public class Query
{
    readonly List<(string Key, List<string> Fields, string Operator, bool IgnoreCase, bool IgnoreAccent)> searches = new();

    /// <summary>Keeps the items whose named fields match the key ("contains", "startswith", "endswith" or "equal").</summary>
    public Query Search(string searchKey, List<string> fieldNames, string @operator = null, bool ignoreCase = false, bool ignoreAccent = false)
    {
        searches.Add((searchKey ?? "", fieldNames ?? new List<string>(), @operator ?? "contains", ignoreCase, ignoreAccent));
        return this;
    }

    /// <summary>
    /// Applies the searches: an item matches when one of the named fields that it has matches (a field it
    /// lacks matches nothing); a string item is its own text.
    /// </summary>
    internal IEnumerable<T> Apply<T>(IEnumerable<T> items) =>
        items.Where(item => searches.All(search => Matches(item, search)));

    static bool Matches(object item, (string Key, List<string> Fields, string Operator, bool IgnoreCase, bool IgnoreAccent) search)
    {
        if (item is null) return false;
        IEnumerable<string> texts = item is string s
            ? [s]
            : search.Fields.Where(f => Sf.Has(item, f)).Select(f => Convert.ToString(Sf.Read(item, f), CultureInfo.InvariantCulture) ?? "");
        return texts.Any(text => Compare(text, search.Key, search.Operator, search.IgnoreCase, search.IgnoreAccent));
    }

    static bool Compare(string text, string key, string op, bool ignoreCase, bool ignoreAccent)
    {
        if (ignoreAccent) { text = Plain(text); key = Plain(key); }
        var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        return op.ToLowerInvariant() switch
        {
            "startswith" => text.StartsWith(key, comparison),
            "endswith" => text.EndsWith(key, comparison),
            "equal" => string.Equals(text, key, comparison),
            _ => text.Contains(key, comparison)
        };
    }

    static string Plain(string s) =>
        new(s.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
}
