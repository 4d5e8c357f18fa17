/*
 * Fills the bottom popup for a locked skin with that skin's condition description, shortening
 * known level captions to their bare number.
 */
using UnityEngine;
using TMPro;
using CoinRush.Data;
using UnityEngine.UI;
/// <summary>
/// This Class displays the bottom popup that appears when clicking a locked skin (all the skin requirament, text and bar type)
/// </summary>
namespace CoinRush.Skins
{
    public class SkinConditionView : MonoBehaviour
    {
        public TextMeshProUGUI message; 
        private bool lockedState = true; 
        /// <summary>
        /// Reads data.condition.description, so the passed skin must have a condition assigned.
        /// </summary>
        public void Show(SkinConfig data)
        {
            message.text = data.condition.description;
            // Logs the description before any shortening.
            Debug.Log(message.text+ "======================()()()()===");
            // Only an exact, case-sensitive match of one listed caption is replaced, e.g. "LEVEL
            // 15" becomes "15". Later checks then see "15", so nothing changes again. Any unlisted
            // caption, such as "LEVEL 45", is shown as written.
            if("LEVEL 5"==message.text)
            {
                message.text = "5";
            }
            if("LEVEL 10"==message.text)
            {
                message.text = "10";
            }
            if("LEVEL 15"==message.text)
            {
                message.text = "15";
            }
            if("LEVEL 20"==message.text)
            {
                message.text = "20";
            }
            if("LEVEL 25"==message.text)
            {
                message.text = "25";
            }
            if("LEVEL 30"==message.text)
            {
                message.text = "30";
            }
            if("LEVEL 35"==message.text)
            {
                message.text = "35";
            }
            if("LEVEL 40"==message.text)
            {
                message.text = "40";
            }
            if("LEVEL 50"==message.text)
            {
                message.text = "50";
            }
            if("LEVEL 60"==message.text)
            {
                message.text = "60";
            }
        }
    }
}
