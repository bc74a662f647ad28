// Stand-in for the Spine runtime (spine-csharp): the types the game's Spine interfaces name.
// They only need to exist; no skeleton data is loaded here.
namespace Spine {
	public class Skin { }
	public class RegionAttachment { }
	public class MeshAttachment { }
	public class BoundingBoxAttachment { }
	public class PathAttachment { }
	public class AtlasPage { }
	public class Skeleton { }
	public class Event { }
	public class ExposedList<T> { }

	public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);

	/// <summary>Plays one named animation per track; every animation lasts a fixed second and raises
	/// Complete at its end (and at the end of each loop when looping).</summary>
	public class AnimationState {
		public const float Duration = 1f;
		public event CompleteDelegate Complete;
		class Track { public string name; public bool loop; public float time; public int loopCount; }
		readonly System.Collections.Generic.Dictionary<int, Track> tracks = new System.Collections.Generic.Dictionary<int, Track>();

		public void SetAnimation (int trackIndex, string animationName, bool loop) {
			tracks[trackIndex] = new Track { name = animationName, loop = loop };
		}

		public void Update (float delta) {
			foreach (var pair in new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, Track>>(tracks)) {
				Track t = pair.Value;
				t.time += delta;
				if (t.time < Duration) continue;
				t.time -= Duration;
				t.loopCount++;
				if (!t.loop) tracks.Remove(pair.Key);
				if (Complete != null) Complete(this, pair.Key, t.loopCount);
			}
		}
	}
}

namespace Spine.Unity {
	/// <summary>Stand-in for Spine's UI skeleton: advances its AnimationState by the engine's frames.</summary>
	public class SkeletonGraphic : UnityEngine.MonoBehaviour {
		Spine.AnimationState state;
		public Spine.AnimationState AnimationState { get { return state ?? (state = new Spine.AnimationState()); } }

		void Update () {
			AnimationState.Update(UnityEngine.Time.deltaTime);
		}
	}
}
