/*
 * Scrolls banner textures vertically so that each material shows one slice of its texture at a
 * time and pauses on each slice. Activate sets the texture scale to one slice's height and starts
 * a coroutine that steps every material's offset upward; Deactivate stops that coroutine. The
 * coroutine keeps going only while _dynamicModeEnabled is true at the start of a pass, so with it
 * off, Activate sets the tiling and nothing moves.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Match
{
    public class StadiumBanners : MonoBehaviour
    {
        [SerializeField]
        private float _delay = 10;

        [SerializeField]
        private float _speed = 0.01f;

        [SerializeField]
        private int _verticalBannersCount = 4;

        [SerializeField]
        private Material[] _bannerMaterials;

        [SerializeField]
        private bool _dynamicModeEnabled;

        private float _step;

        private Coroutine _bannersCoroutine;

        public void Activate()
        {
            Initialize();
        }

        public void Deactivate()
        {
            // Unity's overloaded null check makes this return when the component has already been
            // destroyed, so a call during teardown does not touch a destroyed object.
            if (!this)
            {
                return;
            }

            DisableDynamicMode();
        }

        private void Initialize()
        {
            CalculateStep();
            ResetTiling();
            EnableDynamicMode();
        }

        private void CalculateStep()
        {
            // With 4 vertical banners the step is 0.25, which is both the visible texture height
            // and the offset distance between two banners.
            _step = 1f/_verticalBannersCount;
        }

        private void ResetTiling()
        {
            for (var i = 0; i < _bannerMaterials.Length; i++)
            {
                _bannerMaterials[i].mainTextureScale = new Vector2(_bannerMaterials[i].mainTextureScale.x, _step);
            }
        }

        private void EnableDynamicMode()
        {
            // Any running coroutine is stopped first, so calling Activate again does not stack up
            // several scrolling loops.
            DisableDynamicMode();
            _bannersCoroutine = StartCoroutine(ChangeBannersCoroutine());
        }

        private void DisableDynamicMode()
        {
            if (_bannersCoroutine != null)
            {
                StopCoroutine(_bannersCoroutine);
                _bannersCoroutine = null;
            }
        }

        private IEnumerator ChangeBannersCoroutine()
        {
            while (_dynamicModeEnabled)
            {
                for (var i = 0; i < _bannerMaterials.Length; i++)
                {
                    var newOffsetY = _bannerMaterials[i].mainTextureOffset.y + _speed;

                    if (newOffsetY > 1)
                    {
                        newOffsetY = 0;
                    }

                    // An offset within 0.001 of a multiple of _step means a whole banner is lined
                    // up, so scrolling holds there for _delay seconds; with _speed 0.01 and _step
                    // 0.25 this happens every 25 steps.
                    if (Math.Abs(newOffsetY%_step) < 0.001f)
                    {
                        yield return new WaitForSeconds(_delay);
                    }

                    _bannerMaterials[i].mainTextureOffset = new Vector2(_bannerMaterials[i].mainTextureOffset.x,
                        newOffsetY);
                    // The yield sits inside the loop over materials, so only one material moves
                    // per fixed update and each one advances once per full pass.
                    yield return new WaitForFixedUpdate();
                }
            }
        }
    }
}
