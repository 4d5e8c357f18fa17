/*
 * Lets the pause button take taps by setting its CanvasGroup interactable.
 */
using UnityEngine;

namespace CoinRush.Components
{
    public class EnableCanvasGroup : MonoBehaviour
    {
        public CanvasGroup pauseButton;

        public void EnableButton()
        {
            pauseButton.interactable = true;
        }
    }
}
