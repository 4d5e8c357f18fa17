/*
 * Shows progress as formatted text and as a fill fraction, e.g. 3 of 12 gives "3/12" and 0.25.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoinRush.Skins
{
    // Representation of the progress bar for the skins
    public class ProgressUIDisplay : MonoBehaviour
    {
        private int _total = 0;
        private int _current = 0;
        public Text uiText;
        public Image fillImage;
        public string format = "{0}/{1}";

        public void Set(int current, int total)
        {
            _total = total;
            _current = current;

            // For text
            uiText.text = string.Format(format, current, total);

            // For slider
            var fill = (float)current / total;
            fillImage.fillAmount = fill;
        }

        /// <summary>
        /// Redraws the last values passed to Set whenever the object is re-enabled. Before any call
        /// to Set, both values are 0.
        /// </summary>
        private void OnEnable()
        {
            Set(_current, _total);
        }
    }
}
