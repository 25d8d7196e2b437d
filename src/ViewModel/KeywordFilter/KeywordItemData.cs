/*
 * A tree node whose children are fixed at construction. Level, Parent and Owner are filled in when
 * the tree is loaded.
 */
namespace Renmevik.ViewModel.KeywordFilter;

public class KeywordItemData(string value, params KeywordItemData[] children)
{
    public string Value => value;

    public KeywordItemData[] Children => children;

    public int Level { get; internal set; }

    public KeywordItemData? Parent { get; internal set; }

    public KeywordFilterItemsData? Owner { get; internal set; }

    public bool IsCollapsed { get; set; }

    public bool IsSelected { get; set; }

    /// <summary>
    /// Example: "Animals / Mammals / Cat".
    /// </summary>
    public string FullPath => Parent is null ? Value : $"{Parent.FullPath} / {Value}";
}
