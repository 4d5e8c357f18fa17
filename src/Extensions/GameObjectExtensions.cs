using System;
using UnityEngine;

namespace CoinRush.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Calls Initialize() on every component in the hierarchy that has that step, inactive ones included.
        /// </summary>
        public static GameObject InitializeAll(this GameObject target)
        {
            foreach (var component in target.GetComponentsInChildren<MonoBehaviour>(true))
            {
                component.GetType().GetMethod("Initialize", Type.EmptyTypes)?.Invoke(component, null);
            }
            return target;
        }
    }
}
