/*
 * Stand-in for Unity's SystemLanguage: the device language, of which the stand-in reports English.
 */
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10,
        Unknown = 42
    }
}
