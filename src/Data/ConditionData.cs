using System;
using CoinRush.Components;

namespace CoinRush.Data
{
    // What unlocks a skin: reaching a level.
    [Serializable]
    public class ConditionData
    {
        public string description;
        public int level;

        public bool DidComplete => RunManager.Instance.GetComponent<LevelFunnelManager>().LevelList.CurrentLevel >= level;
    }
}
