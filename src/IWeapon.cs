/// <summary>
/// An empty interface that declares no members, so implementing it adds nothing.
/// </summary>
public interface IWeapon
{
}
