/*
 * Sets up a football player model and, for the kicker, places it behind the ball, turns it and
 * plays the kick. Initialize caches the transform, may assign random skin and boots textures, puts
 * the model at y = 0 and, for the Forward role, subscribes to turn and swipe events and prepares
 * the SplineWalker. On an AI turn the kicker is placed, rotated and kicks after
 * _aiKickAnimationDelay. On a user turn it is placed and rotated, and the kick follows a finished
 * swipe after _userKickAnimationDelay. A kick sets the Animator trigger and starts the walker;
 * OnDestroy removes the event subscriptions.
 */
using Assets.Content.Scripts.System;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn
{
    public class PawnController : MonoBehaviour
    {
        [SerializeField]
        private SplineWalker _splineWalker;

        [SerializeField]
        private PawnRole _soccerPlayerType;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private Renderer _renderer;

        [Space]
        [SerializeField]
        private bool _useRandomSkins;

        private Transform _transform;

        private const string KickStateTrigger = "KickStateMachine";

        [Header("Delays")]
        [SerializeField]
        private float _aiKickAnimationDelay = 1.75f;

        [SerializeField]
        private float _userKickAnimationDelay = 1f;

        [Header("Shoot Position Options")]
        [SerializeField]
        private float _xShootPositionDelta = -1.1f;

        [SerializeField]
        private float _zShootPositionDelta = -4.432f;

        [Header("Shoot Rotation Options")]
        [SerializeField]
        private float _shootRotationFactor = 3;

        [SerializeField]
        private float _defaultShootRotationEndDelta = 0.04f;

        [SerializeField]
        private float _defaultShootRotationStartDelta = 10;

        /// <summary>
        /// Random.Range with int arguments excludes the maximum, so the default of 6 picks texture
        /// indices 0 to 5.
        /// </summary>
        [SerializeField]
        private int _textureMaxIndex = 6;

        public void Initialize()
        {
            // InitializeComponents must run first, because ResetPawnTransform and every shoot
            // method use the cached _transform.
            InitializeComponents();

            if (_useRandomSkins)
            {
                SetRandomTextures();
            }

            ResetPawnTransform();
            InitializePawn();
        }

        public void SetTextures( int teamId )
        {
            // Reading Renderer.materials gives this renderer its own material instances, so the
            // team texture set in slot 0 does not change other players that share the material.
            _renderer.materials[0].mainTexture = Singleton<ApplicationController>.Instance.ContentProvider.GetPlayerModelTexture(teamId);
        }
        
        public void SetRandomTextures()
        {
            // Skin and boots are drawn independently, so a player can get any pairing of the two.
            _renderer.materials[1].mainTexture = Singleton<ApplicationController>.Instance.ContentProvider.GetPlayerSkinTexture(Random.Range(0, _textureMaxIndex));
            _renderer.materials[2].mainTexture = Singleton<ApplicationController>.Instance.ContentProvider.GetPlayerBootsTexture(Random.Range(0, _textureMaxIndex));
        }
        
        private void SetForwardPawn()
        {
            SignForwardEvents();
            _splineWalker.Initialize();
        }

        private void SetWallDefenderPawn()
        {
            
        }

        private void SetGoalkeeperPawn()
        {
            
        }

        private void SetPosingPawn()
        {
            
        }

        private void SignForwardEvents()
        {
            // These handlers stay registered on static events until OnDestroy calls
            // UnSignForwardEvents; if Initialize runs twice, each handler is added twice and runs
            // twice.
            MatchLogic.OnAITurn += ApplyAIShootState;
            MatchLogic.OnUserTurn += ApplyUserShootState;
            StrikeController.OnSwipeFinished += DoUserShoot;
        }

        private void UnSignForwardEvents()
        {
            MatchLogic.OnAITurn -= ApplyAIShootState;
            MatchLogic.OnUserTurn -= ApplyUserShootState;
            StrikeController.OnSwipeFinished -= DoUserShoot;
        }

        private void InitializeComponents()
        {
            InitializeAnimator();
            InitializeTransform();
        }

        private void InitializeAnimator()
        {
            // A missing Animator is only logged here, and Initialize carries on.
            if (_animator)
            {
                return;
            }

            Debug.LogWarning("Animator is not set!");
        }

        private void InitializeTransform()
        {
            _transform = transform;
        }

        private void InitializePawn()
        {
            switch (_soccerPlayerType)
            {
                case PawnRole.Forward:
                    SetForwardPawn();
                    break;
                case PawnRole.WallDefender:
                    SetWallDefenderPawn();
                    break;
                case PawnRole.Goalkeeper:
                    SetGoalkeeperPawn();
                    break;
            }
        }

        private void DisablePawn()
        {
            switch (_soccerPlayerType)
            {
                case PawnRole.Forward:
                    UnSignForwardEvents();
                    break;
                case PawnRole.WallDefender:
                    break;
                case PawnRole.Goalkeeper:
                    break;
            }
        }

        private void ApplyAIShootState()
        {
            // Position is reset before rotating because SetShootRotation pivots the freshly placed
            // kicker around the ball.
            ResetShootTransform();
            SetShootRotation();
            DoAIShoot();
        }

        private void ApplyUserShootState()
        {
            ResetShootTransform();
            SetShootRotation();
        }

        private void SetKickerActiveState(bool activeState)
        {
            gameObject.SetActive(activeState);
        }

        private void DoUserShoot()
        {
            // A swipe reaches every subscribed kicker, so a kicker that has been turned off with
            // SetKickerActiveState does not start a kick.
            if (!gameObject.activeSelf)
            {
                return;
            }

            gameObject.runAfter(PlayShootAnimation, _userKickAnimationDelay);
        }

        private void DoAIShoot()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

            gameObject.runAfter(PlayShootAnimation, _aiKickAnimationDelay);
        }

        private void SetShootPosition()
        {
            var ballPosition = Ball.BallTransform.position;

            // The spline's transform and the kicker are moved to the same spot, and both keep the
            // kicker's current height.
            _splineWalker.SetSplineParentsPosition(new Vector3(ballPosition.x + _xShootPositionDelta, _transform.position.y,
               ballPosition.z + _zShootPositionDelta));

            _transform.position = new Vector3(ballPosition.x + _xShootPositionDelta, _transform.position.y, ballPosition.z + _zShootPositionDelta);
        }

        private void SetShootRotation()
        {
            // Yaw in degrees about the ball is -_shootRotationFactor * x +
            // _defaultShootRotationStartDelta; with the defaults, x = -1.1 gives 13.3 and x = 2
            // gives 4. The orbit changes the position, then ResetShootRotation turns both the
            // kicker and the spline back toward the ball.
            _transform.RotateAround(Ball.BallTransform.position, Vector3.up, -_shootRotationFactor * _transform.position.x + _defaultShootRotationStartDelta);
            _splineWalker.Spline.transform.rotation = _transform.rotation;
            _splineWalker.Spline.transform.position = _transform.position;
            ResetShootRotation();
        }

        private void ResetShootTransform()
        {
            SetShootPosition();
            ResetShootRotation();
        }

        private void ResetShootRotation()
        {
            _transform.LookAt(Ball.BallTransform);
            _splineWalker.Spline.transform.LookAt(Ball.BallTransform);
            // The delta is subtracted from the quaternion's raw y component rather than from an
            // angle in degrees, which leaves the kicker facing slightly off the ball; the spline
            // then copies this rotation.
            _transform.rotation = new Quaternion(_transform.rotation.x, _transform.rotation.y - _defaultShootRotationEndDelta, _transform.rotation.z, _transform.rotation.w);
            _splineWalker.Spline.transform.rotation = _transform.rotation;
        }

        private void PlayShootAnimation()
        {
            _animator.SetTrigger(KickStateTrigger);
            // The trigger and the walker start in the same call, so the kick animation and the
            // movement along the spline begin together.
            _splineWalker.StartWalking();
        }

        private void ResetPawnTransform()
        {
            // Only the height is forced to 0; x and z keep their values from the scene.
            _transform.position = new Vector3(_transform.position.x, 0, _transform.position.z);
        }

        private void OnDestroy()
        {
            DisablePawn();
        }
    }
}
