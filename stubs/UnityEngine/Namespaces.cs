// A stand-in for Unity's UnityEngine.SceneManagement and UnityEngine.Audio, not the real engine:
// the game only names them in `using` lines, so each is an empty namespace here (C# needs one
// type in a namespace for it to exist; these placeholders are internal and unused).
namespace UnityEngine.SceneManagement
{
    internal static class Placeholder { }
}

namespace UnityEngine.Audio
{
    internal static class Placeholder { }
}
