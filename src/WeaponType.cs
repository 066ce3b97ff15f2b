/// <summary>
/// The weapon the player attacks with, chosen with keys 1, 2 and 3 in PlayerController.
/// </summary>
public enum WeaponType
{
    Sword,
    Bow,
    Magic
}
