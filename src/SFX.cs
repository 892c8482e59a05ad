/// <summary>
/// Order defines the underlying int values; reordering changes stored or serialized values.
/// </summary>
public enum SFX
{
    PLAYER_HIT,
    ENEMY_HIT,
    TRAP_HIT,
    BEBEK,
    FINISH
}
