/// <summary>
/// Holds six string constants, each equal to its own name: the player, the opponent and four energy
/// kinds.
/// </summary>
public class DependencyId
{
    public const string Player = "Player";

    public const string Opponent = "Opponent";

    public const string StandardEnergy = "StandardEnergy";

    public const string PVPEnergy = "PVPEnergy";

    public const string MkEnergy = "MkEnergy";

    public const string AdvertisementEnergy = "AdvertisementEnergy";
}
