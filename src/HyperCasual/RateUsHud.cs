using CoinRush.Components;
using UnityEngine;

namespace HyperCasual.PsdkSupport
{
    public class RateUsHud : MonoBehaviour
    {
        // The screen's own back button: it closes the rate-us screen.
        public void BakcButtonClicked()
        {
            Debug.LogFormat($"{nameof(RateUsHud)}::Closing Rate Us");
            LevelInterfaceManager.Instance.PopScreen();
        }
    }
}
