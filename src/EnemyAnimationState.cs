/// <summary>
/// Three animation states an enemy can show: walk, run and hit.
/// </summary>
public enum EnemyAnimationState { Walk, Run, Hit }
