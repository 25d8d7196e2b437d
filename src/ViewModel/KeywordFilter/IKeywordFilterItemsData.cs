namespace Renmevik.ViewModel.KeywordFilter;

/// <summary>
/// The visible items of the keyword tree, in the order the tree list shows them.
/// </summary>
public interface IKeywordFilterItemsData : ICollection<KeywordItemData>
{
    public enum FilterStateEnum
    {
        Normal,
        InSearch
    }

    FilterStateEnum FilterState { get; }

    /// <summary>
    /// Holds the last value given to CollapseAll; toggling a single item leaves it unchanged.
    /// </summary>
    bool IsAllCollapse { get; set; }

    event Action? HasChanged;

    event Action? SelectedChanged;

    event Action? OnDataReload;

    event Action? OnSearchReset;

    /// <summary>
    /// Empty text returns to Normal and shows the tree with its collapsed items honoured.
    /// </summary>
    void Search(string text);

    void CollapseAll(bool collapse);

    void ClearSelectedKeywords();

    void RemoveSelectedKeyword(KeywordSelectedData keyword);
}
