/*
 * Adds an extension that tests, with a plain is check, whether a component is a T or derives from
 * or implements T.
 */
using UnityEngine;
namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        /// <summary>Returns TRUE if the type of the given component is the same as, or inherits from, T</summary>
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            // Because is yields false for null, calling this on a null component returns false
            // instead of throwing.
            return t is T;
        }
    }
}
