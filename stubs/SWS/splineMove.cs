// Stand-in for Simple Waypoint System's splineMove (SWS): moves its object along waypoints at speed.
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        /// <summary>The scene's path, in order.</summary>
        public Transform[] waypoints;
        public float speed = 5;
        public Tween tween;

        public void StartMove()
        {
            tween = new Tween { speed = () => speed, moved = Place };
            for (int i = 1; i < waypoints.Length; i++) tween.length += Vector3.Distance(waypoints[i - 1].position, waypoints[i].position);
            Place();
        }
        public void Pause() { tween.playing = false; }
        public void Resume() { tween.playing = true; }
        public void ChangeSpeed(float value) { speed = value; }

        void Update()
        {
            if (tween == null || !tween.playing) return;
            tween.distance += speed * Time.deltaTime;
            if (tween.distance >= tween.length)
            {
                tween.distance = tween.length;
                tween.playing = false;
            }
            Place();
        }

        /// <summary>
        /// Moves in straight segments between waypoints; SWS's splineMove can instead follow a
        /// curved Catmull-Rom path between them.
        /// </summary>
        void Place()
        {
            float left = tween.distance;
            for (int i = 1; i < waypoints.Length; i++)
            {
                Vector3 a = waypoints[i - 1].position, b = waypoints[i].position;
                float d = Vector3.Distance(a, b);
                if (left <= d || i == waypoints.Length - 1)
                {
                    transform.position = Vector3.MoveTowards(a, b, left);
                    transform.LookAt(b + (b - a));
                    return;
                }
                left -= d;
            }
            transform.position = waypoints.First().position;
        }
    }
}
