/*
 * Holds one coin skin's asset data and works out from saved player preferences and its unlock
 * condition whether the player may use it.
 */
using UnityEngine;

// Logic for a variation (named Skin) of the coin. Identified by it's ID (string).
namespace CoinRush.Data
{
    [CreateAssetMenu(fileName = "Skin", menuName = "[Skins]/Skin")]
    public class SkinConfig : ScriptableObject
    {
        public string id;
        public string name;

        public bool isDefault = false;

        /// <summary>
        /// The getter checks in order the skin's own saved flag, the default marker, the saved
        /// unlock-all flag and finally condition.DidComplete. The setter writes only the skin's own
        /// key, so setting false cannot lock a default skin.
        /// </summary>
        public bool Unlocked
        {
            get
            {
                if (PlayerPrefs.GetInt("skin_" + id, 0) == 1)
                    return true;
                if (isDefault)
                    return true;
                if (PlayerPrefs.HasKey("unlockedAllSkins") && PlayerPrefs.GetInt("unlockedAllSkins") == 1)
                    return true;

                return condition.DidComplete;
            }
            set
            {
                PlayerPrefs.SetInt("skin_" + id, value == false ? 0 : 1);
            }
        }
        public ConditionData condition; 
        public Sprite icon;
        public string modelResourcePath; //mesh
        public Mesh mesh;
        public Material material;
        public bool isDoubleSidedSkin;
    }
}
