/*
 * Binds one skin config to a grid entry and, when selected, dresses the shared preview coin.
 * SetData and SetSpinningCoin must both run before ToggleSelected(true), which puts the skin's
 * mesh and material on both faces, shows the second face for double-sided skins and writes the
 * name. RefreshView shows the locked overlay only while the config is not unlocked; RunManager
 * reuses PutSkinOn for the player coin.
 */
using System;
using CoinRush.Data;
using TMPro;
using UnityEngine;

namespace CoinRush.Skins
{
    // One entry of the skins grid: a skin, locked or not, selected or not.
    public class SkinView : MonoBehaviour
    {
        public GameObject lockedState;
        public GameObject selectedState;
        public TextMeshProUGUI conditionText;

        GameObject spinningCoin;
        GameObject spinningCoinSecondFace;
        TextMeshProUGUI selectedCoinText;
        bool selected;

        /// <summary>
        /// Starts with an empty delegate, so raising it with no handler attached does not throw;
        /// the view passes itself, letting one handler serve every entry.
        /// </summary>
        public event Action<SkinView> CoinClicked = delegate { };

        public SkinConfig Data { get; private set; }

        // What the view's Button calls when the player taps it.
        public void OnClick()
        {
            CoinClicked(this);
        }

        public void SetSpinningCoin(GameObject coin, TextMeshProUGUI selectedCoinText, GameObject secondFace)
        {
            spinningCoin = coin;
            this.selectedCoinText = selectedCoinText;
            spinningCoinSecondFace = secondFace;
        }

        public void SetData(SkinConfig data)
        {
            Data = data;
            conditionText.text = data.condition.description;
        }

        public void RefreshView()
        {
            lockedState.SetActive(!GetSkinState());
        }

        public void ToggleSelected(bool value)
        {
            selected = value;
            selectedState.SetActive(value);
            // Deselecting clears only the flag and overlay; the preview coin keeps its skin.
            if (!value) return;

            PutSkinOn(spinningCoin, Data);
            PutSkinOn(spinningCoinSecondFace, Data);
            spinningCoinSecondFace.SetActive(Data.isDoubleSidedSkin);
            selectedCoinText.text = Data.name;
        }

        public bool GetSelected()
        {
            return selected;
        }

        public bool GetSkinState()
        {
            return Data.Unlocked;
        }

        public static void PutSkinOn(GameObject coin, SkinConfig skin)
        {
            coin.GetComponent<MeshFilter>().mesh = skin.mesh;
            coin.GetComponent<MeshRenderer>().material = skin.material;
        }
    }
}
