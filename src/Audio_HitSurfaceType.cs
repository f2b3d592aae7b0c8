/// <summary>
/// Four surface kinds a hit can strike: enemy, enemy head, concrete, wood.
/// </summary>
public enum Audio_HitSurfaceType { Enemy, EnemyHead, Concrete, Wood }
