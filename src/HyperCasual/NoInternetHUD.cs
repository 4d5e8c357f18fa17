/*
 * Show uses a static handle that Awake sets, so a HUD must have woken first, and the last one to
 * wake is the one shown. Hide is subscribed only while enabled, so a disabled HUD misses the
 * event; each Hide reports through NoInternetHudHidden.
 */
using CoinRush.Components;
using UnityEngine;

namespace HyperCasual.PsdkSupport
{
    // The no-internet message: shown by Show(), hidden when LevelInterfaceManager.CloseNoInternetHUD is raised.
    public class NoInternetHUD : MonoBehaviour
    {
        public GameObject message;

        static NoInternetHUD instance;

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            LevelInterfaceManager.CloseNoInternetHUD += Hide;
        }

        void OnDisable()
        {
            LevelInterfaceManager.CloseNoInternetHUD -= Hide;
        }

        public static void Show()
        {
            instance.message.SetActive(true);
        }

        void Hide()
        {
            message.SetActive(false);
            LevelInterfaceManager.Instance.NoInternetHudHidden();
        }
    }
}
