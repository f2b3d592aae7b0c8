/// <summary>
/// Seven enemy states, from dead and spawning through attacking a fence to hit.
/// </summary>
public enum EnemyState { Dead, Spawn, MoveToFence, AttackFence, Move, Attack, Hit }
