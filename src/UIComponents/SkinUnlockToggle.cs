using UnityEngine;
using UnityEngine.UI;

namespace CoinRush.UIComponents {
    public class SkinUnlockToggle : MonoBehaviour {
        public Button Button;

        /// <summary>
        /// Static, so one value is shared by every instance. It starts as false.
        /// It is the saved unlock-all flag that SkinConfig.Unlocked reads.
        /// </summary>
        public static bool IsOn { get => PlayerPrefs.GetInt("unlockedAllSkins") == 1; private set => PlayerPrefs.SetInt("unlockedAllSkins", value ? 1 : 0); }

        public void Toggle() {
            IsOn = !IsOn;
            Button.GetComponentInChildren<Text>().text = IsOn ? "On" : "Off";
        }

        public void OnEnable()
        {
            Button.GetComponentInChildren<Text>().text = IsOn ? "On" : "Off";
        }
    }
}
