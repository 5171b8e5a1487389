// Placeholders for namespaces that the game's scripts import but use nothing from.
namespace UnityEngine.SceneManagement
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.Android
{
    internal class Placeholder
    {
    }
}

namespace Unity.Collections.LowLevel.Unsafe
{
    internal class Placeholder
    {
    }
}

namespace Coffee.UIEffects
{
    internal class Placeholder
    {
    }
}
