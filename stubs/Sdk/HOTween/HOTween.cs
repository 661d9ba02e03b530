/*
 * Stand-in for HOTween's HOTween class: the game tweens nothing, so Init has nothing to set up.
 */
namespace Holoville.HOTween
{
    public class HOTween
    {
        public static void Init()
        {
        }
    }
}
