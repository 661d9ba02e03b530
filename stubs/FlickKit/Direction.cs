/*
 * Stand-in for the kit's Direction: which side of the goal the opponent may aim at.
 */
public enum Direction
{
    Both
}
