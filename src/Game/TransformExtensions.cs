using UnityEngine;

namespace Game
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Destroys every child object; they go at the end of the frame.
        /// </summary>
        public static void DestroyChildrens(this Transform transform)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Object.Destroy(transform.GetChild(i).gameObject);
            }
        }
    }
}
