/*
 * Stand-in for the kit's Area: where a finished shot ended up.
 */
public enum Area
{
    Goal,
    Out,
    Wall,
    Keeper
}
