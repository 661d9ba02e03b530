/*
 * What a SplineWalker does at the end of its spline: stop, start again from the beginning, or
 * walk back.
 */
public enum SplineWalkerMode
{
    Once,
    Loop,
    PingPong
}
