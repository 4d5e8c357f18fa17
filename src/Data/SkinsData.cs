/*
 * Finds the current skin's index: the id stored in PlayerPrefs is matched first, else the first
 * entry marked default is taken, else FindIndex gives -1. The stored id is static, so every
 * SkinsData instance shares one choice.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CoinRush.Data
{
    [CreateAssetMenu(fileName = "Skins", menuName = "[Skins]/Skins")]
    public class SkinsData : ScriptableObject
    {
        public List<SkinConfig> list;

        public int Count => list.Count;
        public int UnlockedCount => list.Count(skin => skin.Unlocked);

        // The saved choice, else the default skin.
        public int CurrentSkinIndex
        {
            get
            {
                int index = list.FindIndex(skin => skin.id == CurrentSkinId);
                return index >= 0 ? index : list.FindIndex(skin => skin.isDefault);
            }
        }

        public static string CurrentSkinId
        {
            get => PlayerPrefs.GetString("selected_screen");
            set => PlayerPrefs.SetString("selected_screen", value);
        }
    }
}
