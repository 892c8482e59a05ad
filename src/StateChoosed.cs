/// <summary>
/// Order defines the underlying int values; insert new states at the end.
/// </summary>
public enum StateChoosed
{
    ADD_ENERGY,
    BOOSTER,
    OPPONENT_1,
    OPPONENT_2,
    DESTROY_TRAP
}
