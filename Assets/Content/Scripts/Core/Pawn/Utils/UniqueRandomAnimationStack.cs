/*
 * Hands out the indices 0..count-1 in random order without repeats: each draw removes a random
 * entry from a pool, and an empty pool is refilled at the start of the next draw. Example with
 * count 3: the draws might be 2, 0, 1, after which the pool refills, so the next draw can be 1
 * again straight after 1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Content.Scripts.Core.Pawn.Utils
{
    public class UniqueRandomAnimationStack
    {
        private readonly int _animationsCount;

        private readonly List<int> _animationIndexes;

        private int _randomAnimationIndex;
        private int _uniqueRandomAnimationIndex;

        public UniqueRandomAnimationStack(int animationsCount)
        {
            _animationsCount = animationsCount;
            _animationIndexes = new List<int>();
            FillAnimationIndexesList();
        }

        public int GetAnimationIndex()
        {
            CalculateAnimationIndex();
            RemoveCurrentAnimationIndex();

            return _uniqueRandomAnimationIndex;
        }

        private void CalculateAnimationIndex()
        {
            if (_animationIndexes.Count == 0)
            {
                FillAnimationIndexesList();
            }

            // _randomAnimationIndex is a position in the pool, not a value. It is kept so that
            // RemoveCurrentAnimationIndex removes the same entry whose value is returned, and the
            // exclusive upper bound keeps that position in range.
            _randomAnimationIndex = GetRandomNumberInRange();
            _uniqueRandomAnimationIndex = _animationIndexes[_randomAnimationIndex];
        }

        private void RemoveCurrentAnimationIndex()
        {
            _animationIndexes.RemoveAt(_randomAnimationIndex);
        }

        private void FillAnimationIndexesList()
        {
            for (var i = 0; i < _animationsCount; i++)
            {
                _animationIndexes.Add(i);
            }
        }

        private int GetRandomNumberInRange()
        {
            return Random.Range(0, _animationIndexes.Count);
        }
    }
}
