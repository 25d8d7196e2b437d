/*
 * One selected keyword: its value, full path text and tree node.
 */
namespace Renmevik.ViewModel.KeywordFilter;

public record KeywordSelectedData(string Value, string FullPathDisplay, KeywordItemData Item);
