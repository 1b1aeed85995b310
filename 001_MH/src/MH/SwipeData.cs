/*
 * One finished swipe: where it began and ended on screen, and how long it took.
 */
using UnityEngine;

namespace MH
{
    public struct SwipeData
    {
        public readonly Vector2 Begin;
        public readonly Vector2 End;
        public readonly float Duration;

        public SwipeData(Vector2 begin, Vector2 end, float duration)
        {
            Begin = begin;
            End = end;
            Duration = duration;
        }

        public Vector2 Direction
        {
            get { return (End - Begin).normalized; }
        }

        public float Dist
        {
            get { return (End - Begin).magnitude; }
        }
    }
}
