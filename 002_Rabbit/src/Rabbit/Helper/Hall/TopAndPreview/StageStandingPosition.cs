/*
 * Serializable inspector data that pairs a count with an array of 2D standing positions, both
 * exposed read-only.
 */
using System;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    [Serializable]
    public class StageStandingPosition
    {
        [SerializeField]
        private int _count = default;
        [SerializeField]
        private Vector2[] _positions = default;

        public int Count => _count;
        public Vector2[] Positions => _positions;
    }
}
