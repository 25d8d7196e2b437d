/*
 * Describes what a keyword filter view reads: a main state with its change event, the visible
 * items, the document or segment flag, both selection lists and a list element id.
 */
namespace Renmevik.ViewModel.KeywordFilter;

public interface IKeywordFilter
{
    public enum MainStateEnum
    {
        None,
        Loading,
        Cleared,
        Updating,
        Ready
    }

    MainStateEnum MainState { get; }

    event Action<MainStateEnum>? OnMainStateChanged;

    IKeywordFilterItemsData KeywordsInterface { get; }

    bool IsForDocument { get; }

    List<KeywordSelectedData> SelectedDocKeywords { get; }

    List<KeywordSelectedData> SelectedSegKeywords { get; }

    string VirtualListId { get; }
}
