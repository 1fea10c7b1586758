// Namespaces of the game's own code that client files import with a using directive but take no type from
// (CityGrid, ChangeWeaponScreen, ChangeCountryScreen, FencingStatsBase, AttackMoveDataConverted, PvpScreen,
// CustomizationSlotPositions, CampaignMMXEventModel, MainMenuScreen, the screens that import UI and UI.Sources.Tooltips). A namespace
// exists only through a type in it, so each holds one empty internal class and nothing else.
namespace UI
{
    internal static class NamespaceMarker
    {
    }
}

namespace UI.Sources.Tooltips
{
    internal static class NamespaceMarker
    {
    }
}

namespace Utils
{
    internal static class NamespaceMarker
    {
    }
}

namespace Security
{
    internal static class NamespaceMarker
    {
    }
}

namespace CameraTools
{
    internal static class NamespaceMarker
    {
    }
}

namespace Assets.Scripts.CameraTools
{
    internal static class NamespaceMarker
    {
    }
}

namespace DefaultNamespace
{
    internal static class NamespaceMarker
    {
    }
}

namespace SM.Core.Unity
{
    internal static class NamespaceMarker
    {
    }
}

namespace Fencing.XGen
{
    internal static class NamespaceMarker
    {
    }
}
