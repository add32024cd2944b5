// Stand-in for Simple Waypoint System's splineMove (namespace SWS): moves its object along the
// straight segments between its waypoints at `speed` units a second, facing along the path,
// through a DOTween tween.
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        /// <summary>The path to follow, in order.</summary>
        public Transform[] waypoints = new Transform[0];
        public float speed = 5;
        public Tweener tween;

        public void StartMove()
        {
            Vector3[] p = new Vector3[waypoints.Length];
            for (int i = 0; i < p.Length; i++) p[i] = waypoints[i].position;
            float length = 0;
            for (int i = 1; i < p.Length; i++) length += Vector3.Distance(p[i - 1], p[i]);
            tween = DOTween.Add(this, length / speed, f => Place(p, length * f)).SetEase(Ease.Linear);
            Place(p, 0);
        }

        /// <summary>Puts the object at distance along the path, facing along its segment.</summary>
        void Place(Vector3[] p, float distance)
        {
            for (int i = 1; i < p.Length; i++)
            {
                float d = Vector3.Distance(p[i - 1], p[i]);
                if ((distance <= d || i == p.Length - 1) && d > 0)
                {
                    transform.position = Vector3.Lerp(p[i - 1], p[i], distance / d);
                    transform.rotation = Quaternion.LookRotation(p[i] - p[i - 1]);
                    return;
                }
                distance -= d;
            }
        }

        public void Pause(float seconds)
        {
            if (tween == null) return;
            tween.playing = false;
            if (seconds > 0) StartCoroutine(ResumeAfter(seconds));
        }

        IEnumerator ResumeAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Resume();
        }

        public void Resume() { if (tween != null && tween.position < tween.Total) tween.playing = true; }
    }
}
