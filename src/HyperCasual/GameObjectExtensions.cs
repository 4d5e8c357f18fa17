/*
 * Sets a GameObject's active state and returns the same object, so calls can chain.
 */
using UnityEngine;

namespace HyperCasual.Extensions
{
    public static class GameObjectExtensions
    {
        public static GameObject SetActiveState(this GameObject target, bool active)
        {
            target.SetActive(active);
            return target;
        }
    }
}
