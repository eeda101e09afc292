// Stand-in for Unity's SystemLanguage.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10,
        Russian = 30
    }
}
