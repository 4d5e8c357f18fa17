using UnityEngine;

namespace CoinRush.Utilities
{
    public static class GameUtilities
    {
        public static class InstantiateEntity
        {
            // A new instance of the template, as it stands in the scene.
            public static GameObject Perform(GameObject template)
            {
                return Object.Instantiate(template);
            }
        }
    }
}
