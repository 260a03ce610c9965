/// <summary>
/// Sorting layer names for items, enemies and the player.
/// </summary>
public class SortingLayerNames
{
    public static readonly string Item = "Item";
    public static readonly string Enemy = "Enemy";
    public static readonly string Player = "Player";
}
