using System;
using UnityEngine;

namespace CoinRush.Components
{
    public class LevelFunnelManager : MonoBehaviour
    {
        public LevelList LevelList = new LevelList();
    }

    [Serializable]
    public class LevelList
    {
        // The index of the level played; 0 is the first.
        public int CurrentLevel;
    }
}
