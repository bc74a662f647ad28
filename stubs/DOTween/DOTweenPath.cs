// Stand-in for DOTween's DOTweenPath component: moves its transform through its waypoints (straight
// segments, constant speed) in `duration`, with its ease and loops, driven by the DOTween stand-in.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Plugins.Core.PathCore;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float duration = 1;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true, isLocal, relative;
        /// <summary>Set on the prefab when the path has an OnComplete event.</summary>
        public bool hasOnComplete;
        public List<Vector3> wps = new List<Vector3>();
        Tween tween;
        Vector3 origin;
        bool hasOrigin;

        void Start()
        {
            if (autoPlay) DOPlay();
        }

        /// <summary>Starts the path the first time, resumes it after DOPause; a finished or killed path stays put.</summary>
        public void DOPlay()
        {
            if (tween == null) Create(false);
            tween.duration = duration;
            tween.Play();
        }

        public void DOPause()
        {
            if (tween != null) tween.Pause();
        }

        /// <summary>Plays the path again from its start; fromHere: from the current position.</summary>
        public void DORestart(bool fromHere = false)
        {
            if (tween != null) tween.Kill();
            Create(fromHere);
        }

        public void DOKill()
        {
            if (tween != null) tween.Kill();
        }

        void Create(bool fromHere)
        {
            if (!hasOrigin || fromHere)
            {
                origin = isLocal ? transform.localPosition : transform.position;
                hasOrigin = true;
            }
            Path path = new Path(origin, wps, relative);
            tween = ShortcutExtensions.Add(this, duration, null, p =>
            {
                if (isLocal) transform.localPosition = path.Point(p);
                else transform.position = path.Point(p);
            }).SetEase(easeType).SetLoops(loops, loopType);
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>Straight segments from the start through the waypoints; Point(p) is p of the whole length.</summary>
    public class Path
    {
        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> lengths = new List<float>();
        float total;

        public Path(Vector3 start, List<Vector3> wps, bool relative)
        {
            points.Add(start);
            foreach (Vector3 w in wps)
            {
                Vector3 v = relative ? start + w : w;
                total += Vector3.Distance(points[points.Count - 1], v);
                lengths.Add(total);
                points.Add(v);
            }
        }

        public Vector3 Point(float p)
        {
            float d = Mathf.Clamp01(p) * total;
            for (int i = 0; i < lengths.Count; i++)
            {
                if (d > lengths[i] && i < lengths.Count - 1) continue;
                float from = i == 0 ? 0 : lengths[i - 1], len = lengths[i] - from;
                return points[i] + (points[i + 1] - points[i]) * (len > 0 ? (d - from) / len : 1);
            }
            return points[0];
        }
    }
}
