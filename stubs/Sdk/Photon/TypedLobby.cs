/*
 * Stand-in for Photon PUN's TypedLobby: the game passes none, so the default lobby is used.
 */
public class TypedLobby
{
}
