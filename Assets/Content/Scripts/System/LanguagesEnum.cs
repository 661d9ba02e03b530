/*
 * The language that can be forced for localization debugging. Default means none is forced; the
 * other names are those of UnityEngine.SystemLanguage, so that they match the language names the
 * server stores.
 */
namespace Assets.Content.Scripts.System
{
    public enum LanguagesEnum
    {
        Default,
        English
    }
}
