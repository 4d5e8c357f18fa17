using UnityEngine;

namespace CoinRush.Components
{
    public class ReviveScreen : MonoBehaviour
    {
        // Declining the revive closes this screen, then fails the run.
        public void BackClicked()
        {
            Debug.LogFormat($"{nameof(ReviveScreen)}::Revive Declined");
            LevelInterfaceManager.Instance.PopScreen();
            LevelInterfaceManager.Instance.HandleRunFailed();
        }
    }
}
