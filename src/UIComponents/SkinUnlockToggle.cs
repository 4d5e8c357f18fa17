using UnityEngine;
using UnityEngine.UI;

namespace CoinRush.UIComponents {
    public class SkinUnlockToggle : MonoBehaviour {
        public Button Button;

        /// <summary>
        /// Static, so one value is shared by every instance. It starts as false.
        /// </summary>
        public static bool IsOn { get; private set; }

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
