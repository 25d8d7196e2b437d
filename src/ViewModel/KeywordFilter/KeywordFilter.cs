/*
 * Holds the state of one keyword tree. It owns the items collection and passes itself to it, so
 * selections made there land in this filter's lists. Every MainState set raises
 * OnMainStateChanged, even when the value is unchanged. Load fills the tree first and only then
 * sets Ready.
 */
namespace Renmevik.ViewModel.KeywordFilter;

public class KeywordFilter : IKeywordFilter
{
    readonly KeywordFilterItemsData m_items;

    IKeywordFilter.MainStateEnum m_mainState;

    public KeywordFilter(bool isForDocument)
    {
        IsForDocument = isForDocument;
        m_items = new KeywordFilterItemsData(this);
    }

    public event Action<IKeywordFilter.MainStateEnum>? OnMainStateChanged;

    public IKeywordFilter.MainStateEnum MainState
    {
        get { return m_mainState; }
        set
        {
            m_mainState = value;
            OnMainStateChanged?.Invoke(value);
        }
    }

    public IKeywordFilterItemsData KeywordsInterface => m_items;

    public bool IsForDocument { get; }

    public List<KeywordSelectedData> SelectedDocKeywords { get; } = [];

    public List<KeywordSelectedData> SelectedSegKeywords { get; } = [];

    public string VirtualListId { get; } = "kf_" + Guid.NewGuid().ToString("N");

    /// <summary>
    /// Only the list chosen by IsForDocument receives selections from the items; the other list is
    /// left as callers fill it.
    /// </summary>
    internal List<KeywordSelectedData> SelectedKeywords => IsForDocument ? SelectedDocKeywords : SelectedSegKeywords;

    public void Load(params KeywordItemData[] roots)
    {
        m_items.Load(roots);
        MainState = IKeywordFilter.MainStateEnum.Ready;
    }
}
