// Stand-in for DOTween's Tween (DG.Tweening): the path tween that SWS's splineMove runs.
using System;

namespace DG.Tweening
{
    public class Tween
    {
        internal bool playing = true;
        internal float distance, length;
        internal Func<float> speed;
        internal Action moved;

        public bool IsPlaying() { return playing; }
        public float Duration() { return length / speed(); }
        /// <summary>Seconds into the tween at the current speed.</summary>
        public float fullPosition
        {
            get { return distance / speed(); }
            set
            {
                distance = Math.Clamp(value * speed(), 0, length);
                moved();
            }
        }
    }
}
