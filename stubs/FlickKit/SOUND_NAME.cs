/*
 * Stand-in for the kit's SOUND_NAME: the sounds the game asks AudioManager to play.
 */
public enum SOUND_NAME
{
    Button,
    BG_Menu
}
