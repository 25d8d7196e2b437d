/*
 * Maps a text key to the text shown in the components.
 */
namespace Renmevik.KeywordFilterLibrary;

public interface ILocalizer
{
    string Localize(string key);
}
