/*
 * Panel container that exposes the Transform under which HallOfFameScreen parents the season views
 * placed in this panel.
 */
namespace Assets.Content.Scripts.Core.UI.Screens.HallOfFame
{
    using UnityEngine;

    public class SeasonInfoPanel : MonoBehaviour
    {
        #region Fields
        
        [SerializeField]
        private Transform _parentTransform;
        
        #endregion

        #region Properties
        
        public Transform ParentTransform => _parentTransform;

        #endregion
    }
}
