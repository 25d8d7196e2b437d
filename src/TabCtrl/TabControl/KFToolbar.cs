/*
 * Toolbar component that drives keyword search, selection and collapse on the KeywordsInterface of
 * the bound KeywordFilter. It subscribes to the interface's events so it re-renders when the
 * selection or data change, and it clears its own search text when the interface resets search.
 * Typed text goes through HandleSearch, which ignores unchanged text and calls StartSearch when
 * the first character of a new search is typed. StartSearch saves the collapse state, expands
 * everything, searches and scrolls the virtual list to the top. Clearing the search puts the saved
 * collapse state back, so m_toggleStateOld links the start and end of one search.
 */
using Renmevik.ViewModel.KeywordFilter;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Renmevik.KeywordFilterLibrary;

public partial class KFToolbar
{
    public static int MAX_SEARCH_ITEMS = 20;

    [Inject]
    private Versioning? Versioning { get; set; }

    [Inject]
    private ILocalizer? Loc { get; set; }

    [Inject]
    private LocalJsInterop? JSLocalHelpers { get; set; }

    /// <summary>
    /// Current search text; HandleSearch compares it with m_oldSearchString so that key-ups which
    /// leave the text unchanged do not search again.
    /// </summary>
    string m_searchString = "";

    string m_oldSearchString = "";

    /// <summary>
    /// Collapse state saved by StartSearch just before it expands all items; the clear paths write
    /// it back to IsAllCollapse.
    /// </summary>
    bool m_toggleStateOld;

    [Parameter]
    public IKeywordFilter? KeywordFilter { get; set; }

    /// <summary>
    /// KeywordFilter must already be set here, since it is dereferenced with no null check.
    /// </summary>
    protected override void OnInitialized()
    {
        KeywordFilter!.KeywordsInterface.SelectedChanged += Refresh;
        KeywordFilter!.KeywordsInterface.OnDataReload += Refresh;
        KeywordFilter!.KeywordsInterface.OnSearchReset += ResetSearch;
    }


    /// <summary>
    /// Emptying both strings means the next single typed character counts as a new search in
    /// HandleSearch, so StartSearch runs again.
    /// </summary>
    void ResetSearch()
    {
        m_searchString = string.Empty;
        m_oldSearchString = string.Empty;
    }
    private bool IsInSearch
    {
        get
        {
            return KeywordFilter!.KeywordsInterface.FilterState == IKeywordFilterItemsData.FilterStateEnum.InSearch;
        }
    }
    protected string GetSelectedKeywordGroup(KeywordSelectedData keyword, bool isFirst)
    {
        return "";
    }

    /// <summary>
    /// Chooses the document list when IsForDocument is true and the segment list otherwise.
    /// </summary>
    private List<KeywordSelectedData> SelectedKeywords
    {
        get
        {
            if (KeywordFilter!.IsForDocument)
            {
                return KeywordFilter.SelectedDocKeywords;
            }
            else
            {
                return KeywordFilter.SelectedSegKeywords;
            }
        }
    }

    /// <summary>
    /// Restores the collapse state saved when the search started, then empties both strings so the
    /// next search starts fresh.
    /// </summary>
    void OnUnfilterAllClick(MouseEventArgs args)
    {
        KeywordFilter!.KeywordsInterface!.IsAllCollapse = m_toggleStateOld;
        m_searchString = string.Empty;
        m_oldSearchString = string.Empty;
        KeywordFilter!.KeywordsInterface!.Search(string.Empty);//turn off searching after filtering
    }

    async Task OnSearchedClick(MouseEventArgs args)
    {
        if (string.IsNullOrEmpty(m_searchString))
        {
            KeywordFilter!.KeywordsInterface!.Search(string.Empty);//turn off searching
        }
        else
        {
            await StartSearch();
        }
    }

    private void Refresh()
    {
        StateHasChanged();
    }

    /// <summary>
    /// Enter with text calls StartSearch even if the text is unchanged, so the search re-runs and
    /// the list scrolls to the top; any other key searches as you type through HandleSearch.
    /// </summary>
    private async Task OnSearchFieldKeyUp(KeyboardEventArgs e)
    {
        if (m_searchString == null) return;

        if (e.Code == "Enter" || e.Code == "NumpadEnter")
        {
            if (string.IsNullOrEmpty(m_searchString))
            {
                KeywordFilter!.KeywordsInterface!.IsAllCollapse = m_toggleStateOld;
                m_searchString = string.Empty;
                await HandleSearch();

            }
            else
            {
                await StartSearch();
            }
            return;
        }
        else
        {
            if (m_searchString.Length == 0)
            {
                KeywordFilter!.KeywordsInterface!.IsAllCollapse = m_toggleStateOld;
                m_searchString = string.Empty;
                await HandleSearch();
            }
            else
            {
              await HandleSearch();
            }
        }
    }
    /// <summary>
    /// IsAllCollapse is read before it is set to false; reversing the two steps would always save
    /// false.
    /// </summary>
    private async Task StartSearch()
    {
        m_toggleStateOld = KeywordFilter!.KeywordsInterface.IsAllCollapse;
        KeywordFilter!.KeywordsInterface!.IsAllCollapse = false;
        KeywordFilter?.KeywordsInterface!.Search(m_searchString);
        await JSLocalHelpers!.ScrollToTop(KeywordFilter.VirtualListId);
    }

    /// <summary>
    /// Example: old "" and new "a" calls StartSearch; old "a" and new "ab" calls Search directly;
    /// old "ab" and new "ab" returns. Deleting "a" down to "" calls Search(""), because the lengths
    /// are 0 and 1.
    /// </summary>
    private async Task HandleSearch()
    {
        if (string.Compare(m_searchString, m_oldSearchString) == 0)
        {
            return;
        }
        if (m_searchString.Length == 1 && m_oldSearchString.Length == 0)
        {
            await StartSearch();
        }
        else
        {
            KeywordFilter?.KeywordsInterface!.Search(m_searchString);
        }
        m_oldSearchString = m_searchString;
    }

    private void HandleClearFilterClick(MouseEventArgs e)
    {
        KeywordFilter!.KeywordsInterface!.ClearSelectedKeywords();
    }

    private void HandleKeywordClick(KeywordSelectedData keyword)
    {
        KeywordFilter!.KeywordsInterface!.RemoveSelectedKeyword(keyword);
    }

    /// <summary>
    /// Flips the current collapse state for all items.
    /// </summary>
    private void OnToggleCollapse(MouseEventArgs e)
    {
        KeywordFilter!.KeywordsInterface!.CollapseAll(!KeywordFilter!.KeywordsInterface!.IsAllCollapse);
    }
}
