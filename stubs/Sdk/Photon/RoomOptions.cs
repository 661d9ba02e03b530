/*
 * Stand-in for Photon PUN's RoomOptions: the game passes none, so Photon's defaults apply.
 */
public class RoomOptions
{
}
