namespace Renmevik.KeywordFilterLibrary;

public class Versioning
{
    /// <summary>
    /// Read once per process; an assembly without a version leaves v with no value.
    /// </summary>
    static readonly string s_version = typeof(Versioning).Assembly.GetName().Version?.ToString() ?? string.Empty;

    /// <summary>
    /// The URL of a symbol of the library's icon sprite, with the assembly's version against stale caches.
    /// </summary>
    public string GetSvgPath(string iconId)
    {
        return $"_content/KeywordFilterLibrary/icons.svg?v={s_version}#{iconId}";
    }
}
