/*
 * Groups the widgets of a personal statistics panel. PersonalStatisticsView exposes nine
 * PersonalStatisticsFieldView slots through read-only properties, and each slot writes a given
 * string into its value text. Turning numbers into strings is left to the callers. Each slot also
 * serializes an icon holder and a title holder, which are hidden in the inspector and never
 * touched by this code.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Content.Scripts.Core.UI.Screens.Rating
{
    /// <summary>
    /// Serializable so that Unity stores each slot inline inside the owning MonoBehaviour rather
    /// than as a separate component.
    /// </summary>
    [global::System.Serializable]
    public class PersonalStatisticsFieldView
    {
        /// <summary>
        /// Hidden in the inspector but still serialized, so any reference already stored keeps its
        /// value.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private Image _iconHolder;
        [HideInInspector]
        [SerializeField]
        private Text _titleHolder;
        [SerializeField]
        private Text _valueHolder;

        /// <summary>
        /// Replaces only the value text. The icon and the title are left as they are in the scene.
        /// </summary>
        public void Initialize(string value)
        {
            _valueHolder.text = value;
        }
    }

    /// <summary>
    /// All nine slots are assigned in the inspector. The properties only hand out those instances,
    /// and callers then call Initialize on them.
    /// </summary>
    public class PersonalStatisticsView : MonoBehaviour
    {
        [SerializeField]
        private PersonalStatisticsFieldView _tournamentParticipationsView;
        [SerializeField]
        private PersonalStatisticsFieldView _tournamentVictoriesView;
        [SerializeField]
        private PersonalStatisticsFieldView _secondPlaceTournamentView;
        [SerializeField]
        private PersonalStatisticsFieldView _matchVictoriesView;
        [SerializeField]
        private PersonalStatisticsFieldView _shotsView;
        [SerializeField]
        private PersonalStatisticsFieldView _goalsView;
        [SerializeField]
        private PersonalStatisticsFieldView _missesView;
        [SerializeField]
        private PersonalStatisticsFieldView _accuracyView;
        [SerializeField]
        private PersonalStatisticsFieldView _pointsView;

        /// <summary>
        /// Returns the slot instance itself, so a caller's Initialize changes the panel directly.
        /// </summary>
        public PersonalStatisticsFieldView TournamentParticipationsView
        {
            get
            {
                return _tournamentParticipationsView;
            }
        }

        public PersonalStatisticsFieldView TournamentVictoriesView
        {
            get
            {
                return _tournamentVictoriesView;
            }
        }

        public PersonalStatisticsFieldView SecondPlaceTournamentView
        {
            get
            {
                return _secondPlaceTournamentView;
            }
        }

        public PersonalStatisticsFieldView MatchVictoriesView
        {
            get
            {
                return _matchVictoriesView;
            }
        }

        public PersonalStatisticsFieldView ShotsView
        {
            get
            {
                return _shotsView;
            }
        }

        public PersonalStatisticsFieldView GoalsView
        {
            get
            {
                return _goalsView;
            }
        }

        public PersonalStatisticsFieldView MissesView
        {
            get
            {
                return _missesView;
            }
        }

        public PersonalStatisticsFieldView AccuracyView
        {
            get
            {
                return _accuracyView;
            }
        }

        public PersonalStatisticsFieldView PointsView
        {
            get
            {
                return _pointsView;
            }
        }
    }
}
