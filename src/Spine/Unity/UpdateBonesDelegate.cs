/*
 * Handler signature taking an ISkeletonAnimation and returning nothing.
 */
namespace Spine.Unity {
	public delegate void UpdateBonesDelegate (ISkeletonAnimation skeletonRenderer);
}
