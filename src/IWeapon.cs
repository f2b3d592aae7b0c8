/// <summary>
/// Anything Player_Manager can hold as its active weapon and fire.
/// </summary>
public interface IWeapon
{
	void Fire();
}
