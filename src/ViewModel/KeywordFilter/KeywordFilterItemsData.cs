/*
 * Is itself the flattened list of visible keyword nodes. Every change to the search text or the
 * collapse state rebuilds the list from the roots through Refresh and then raises HasChanged. Load
 * links each node's parent, level and owner, resets the search, and then raises OnDataReload.
 * Selecting writes to the owning filter's selection list and raises SelectedChanged.
 */
namespace Renmevik.ViewModel.KeywordFilter;

public class KeywordFilterItemsData(KeywordFilter filter) : List<KeywordItemData>, IKeywordFilterItemsData
{
    KeywordItemData[] m_roots = [];

    string m_searchText = string.Empty;

    public IKeywordFilterItemsData.FilterStateEnum FilterState { get; private set; }

    public bool IsAllCollapse { get; set; }

    public event Action? HasChanged;

    public event Action? SelectedChanged;

    public event Action? OnDataReload;

    public event Action? OnSearchReset;

    internal void Load(KeywordItemData[] roots)
    {
        m_roots = roots;
        foreach (var item in Tree(roots, true))
        {
            item.Owner = this;
            foreach (var child in item.Children)
            {
                child.Parent = item;
                // Tree yields a parent before its children, so a parent's Level is already final
                // when its children are set: Animals 0, Mammals 1, Cat 2.
                child.Level = item.Level + 1;
            }
        }
        OnSearchReset?.Invoke();
        Search(string.Empty);
        OnDataReload?.Invoke();
    }

    public void Search(string text)
    {
        m_searchText = text;
        FilterState = text.Length == 0 ? IKeywordFilterItemsData.FilterStateEnum.Normal : IKeywordFilterItemsData.FilterStateEnum.InSearch;
        Refresh();
    }

    public void CollapseAll(bool collapse)
    {
        IsAllCollapse = collapse;
        foreach (var item in Tree(m_roots, true))
        {
            item.IsCollapsed = collapse;
        }
        Refresh();
    }

    public void ToggleCollapse(KeywordItemData item)
    {
        item.IsCollapsed = !item.IsCollapsed;
        Refresh();
    }

    public void SetSelected(KeywordItemData item, bool selected)
    {
        item.IsSelected = selected;
        if (selected)
        {
            // Selecting the same item twice adds a second entry, and deselecting removes every
            // entry for that item.
            filter.SelectedKeywords.Add(new KeywordSelectedData(item.Value, item.FullPath, item));
        }
        else
        {
            filter.SelectedKeywords.RemoveAll(keyword => keyword.Item == item);
        }
        SelectedChanged?.Invoke();
    }

    public void RemoveSelectedKeyword(KeywordSelectedData keyword)
    {
        SetSelected(keyword.Item, false);
    }

    public void ClearSelectedKeywords()
    {
        // ToList takes a copy because each removal shrinks filter.SelectedKeywords while the loop
        // runs.
        foreach (var keyword in filter.SelectedKeywords.ToList())
        {
            RemoveSelectedKeyword(keyword);
        }
    }

    void Refresh()
    {
        Clear();
        // In search, collapse is ignored and every node that matches or has a matching descendant
        // is kept. Otherwise, children of collapsed nodes are left out. For example, searching
        // "ca" keeps Animals, Mammals and Cat.
        AddRange(FilterState == IKeywordFilterItemsData.FilterStateEnum.InSearch ? Tree(m_roots, true).Where(Matches) : Tree(m_roots, false));
        HasChanged?.Invoke();
    }

    bool Matches(KeywordItemData item)
    {
        return item.Value.Contains(m_searchText, StringComparison.OrdinalIgnoreCase) || item.Children.Any(Matches);
    }

    /// <summary>
    /// The items in depth-first order; with all false, no child of a collapsed item.
    /// </summary>
    static IEnumerable<KeywordItemData> Tree(IEnumerable<KeywordItemData> items, bool all)
    {
        return items.SelectMany(item => Tree(all || !item.IsCollapsed ? item.Children : [], all).Prepend(item));
    }
}
