namespace Renmevik.KeywordFilterLibrary;

/// <summary>
/// The English text of the components' keys; any other key is given back as it is.
/// </summary>
public class Localizer : ILocalizer
{
    /// <summary>
    /// Keys match case-sensitively, since the dictionary uses the default string comparer.
    /// </summary>
    static readonly Dictionary<string, string> s_texts = new()
    {
        ["Loading"] = "Loading",
        ["Updating"] = "Updating",
        ["NoKeywordSelected"] = "No keyword selected",
        ["ClearFilter"] = "Clear filter",
        ["ExpandAll"] = "Expand all",
        ["CollapseAll"] = "Collapse all",
        ["SearchPlaceholder"] = "Search keywords",
        ["SearchToolTip"] = "Search",
        ["NoMoreKeywords"] = "No keywords found",
    };

    public string Localize(string key)
    {
        // An unknown key comes back unchanged, so a missing entry shows its key name.
        return s_texts.GetValueOrDefault(key, key);
    }
}
