/*
 * Stand-in for Photon PUN's RoomInfo: a listed room; the game only declares a field of it.
 */
public class RoomInfo
{
}
