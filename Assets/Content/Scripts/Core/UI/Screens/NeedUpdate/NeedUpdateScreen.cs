/*
 * Implements IScreen with an empty Initialize, so showing it changes no state.
 */
using UnityEngine;

namespace Assets.Content.Scripts.Core.UI.Screens.NeedUpdate
{
    public class NeedUpdateScreen : MonoBehaviour, IScreen
    {
        public void Initialize()
        {
        }
    }
}
