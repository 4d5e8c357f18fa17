/*
 * Builds the skin selection grid from skinsData, routes clicks from each SkinView and keeps the
 * highlighted skin and progress bar in step with saved state. The skinViews list is filled lazily
 * from viewParent's children, and the grid is built there if no views exist yet. Awake subscribes
 * to clicks. OnEnable then refreshes the views, highlights the saved skin, updates progress and
 * clears the new-skins flag. Clicking an unlocked skin selects it, or closes the screen if it is
 * already selected. Clicking a locked skin opens the condition popup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CoinRush.Components;
using CoinRush.UIComponents;
using CoinRush.Data;
using TMPro;

/// <summary>
/// This Class describe the spinning coin menu Skin List 
/// </summary>
namespace CoinRush.Skins {
    public class SkinsManager : MonoBehaviour {
        public SkinsData skinsData;
        public GameObject spinningCoin;
        public GameObject spinningCoinSecondFace;
        public TextMeshProUGUI selectedCoinText;
        public GameObject skinPrefab;
        public GameObject promotedSkinPrefab;
        /// <summary>
        /// The list position that is instantiated from promotedSkinPrefab. With the default of 10
        /// this is the eleventh skin. An index of skinsData.Count or more means every skin uses the
        /// plain prefab.
        /// </summary>
        public int promotedSkinIndex = 10;
        public RectTransform viewParent;
        public SkinConditionView skinInfoView;
        public ProgressUIDisplay progressDisplay;

        /// <summary>
        /// Records whether new skins were flagged when the menu opened. It is read before OnEnable
        /// clears that flag.
        /// </summary>
        private bool _seenNewSkinsNotification;

        int skinsCount;

        /// <summary>
        /// Cached after the first access and never re-read, so views added later are not included.
        /// Views are collected in hierarchy order, which matches skinsData.list order when the grid
        /// was built by LoadToGrid.
        /// </summary>
        List<SkinView> skinViews
        {
            get
            {
                if (_skinViews == null)
                {
                    _skinViews = viewParent.GetComponentsInChildren<SkinView>().ToList();
                    if (_skinViews.Count == 0)
                    {
                        LoadToGrid();
                        _skinViews = viewParent.GetComponentsInChildren<SkinView>().ToList();
                    }
                }
                return _skinViews;
            }
        }
        private List<SkinView> _skinViews;

        //Instantiate all the 3D models 
        [ContextMenu("LoadSkins")]
        public void LoadToGrid()
        {
            for (int i = 0; i < skinsData.Count; i++)
            {
                // Creates one view per skin under viewParent and names it by the skin's id.
                var g = Instantiate(
                        i == promotedSkinIndex ? promotedSkinPrefab : skinPrefab,
                        viewParent); // coin Choosing Panel
                SkinView skin = g.GetComponent<SkinView>();

                SkinConfig data = skinsData.list[i];
                skin.SetSpinningCoin(spinningCoin, selectedCoinText, spinningCoinSecondFace);

                skin.SetData(data);
                g.name = data.id;
            }
    // Scans every TextMeshProUGUI under this manager, including inactive ones. It hides exact
    // matches of three fixed captions, cuts one fixed caption down to its year and turns "LEVEL n"
    // captions into n. Matching is exact and case-sensitive.
    TextMeshProUGUI[] ids = GetComponentsInChildren<TextMeshProUGUI>(true);
    for(int i = 0;i<ids.Length;i++)
    {
        Debug.Log(ids[i].text+"============**********"+ids[i].gameObject.name);
        if("2019 Crazy Labs Mint"==ids[i].text)
        {
            Debug.Log("=====================2019");
            ids[i].text = "2019";
            Debug.Log(ids[i].text+"------------------");
        }
        if("coins"==ids[i].text)
        {
            ids[i].gameObject.SetActive(false);
        }
        if("LEVELS"==ids[i].text)
        {
            ids[i].gameObject.SetActive(false);
        }
        if("TAP TO PLAY"==ids[i].text)
        {
            ids[i].gameObject.SetActive(false);
        }
        if("LEVEL 5"==ids[i].text)
        {
            ids[i].text = "5";
        }
        if("LEVEL 10"==ids[i].text)
        {
            ids[i].text = "10";
        }
        if("LEVEL 15"==ids[i].text)
        {
            ids[i].text = "15";
        }
        if("LEVEL 20"==ids[i].text)
        {
            ids[i].text = "20";
        }
        if("LEVEL 25"==ids[i].text)
        {
            ids[i].text = "25";
        }
        if("LEVEL 30"==ids[i].text)
        {
            ids[i].text = "30";
        }
        if("LEVEL 35"==ids[i].text)
        {
            ids[i].text = "35";
        }
        if("LEVEL 40"==ids[i].text)
        {
            ids[i].text = "40";
        }
        if("LEVEL 50"==ids[i].text)
        {
            ids[i].text = "50";
        }
        if("LEVEL 60"==ids[i].text)
        {
            ids[i].text = "60";
        }
    }
    
        }

        /// <summary>
        /// Awake runs once, so each view is subscribed a single time. Reading skinViews here may
        /// build the grid.
        /// </summary>
        void Awake () {
            foreach (var skinView in skinViews) {
                skinView.CoinClicked += SkinView_OnClick;
            }
        }

       void OnEnable()
        {
            foreach (var skinView in skinViews)
            {
                // refresh UI for Unlocked skins
                skinView.RefreshView();
            }

            // Highlights the view at the saved skin's index, which relies on the view order
            // matching the data order.
            SelectIndex(skinsData.CurrentSkinIndex);

            if (progressDisplay != null)
            {
                // The progress bar is optional and is skipped when not assigned.
                progressDisplay.Set(skinsData.UnlockedCount, skinsData.Count);
            }

            _seenNewSkinsNotification = SkinsState.instance.HasNewSkins;
            SkinsState.instance.HasNewSkins = false;
            GetNumberOfUnlockedSkins();
        }

        /// <summary>
        /// Set by the click handler and used by SelectSkin, so SelectSkin highlights the last
        /// clicked index. That index starts at 0.
        /// </summary>
        int currentIndex;

        // change the status of the skin the sin the object has a boolean value for the selected(are coin selected by the player)
        private void SkinView_OnClick( SkinView skinView )
        {
            // Returns -1 for a view that is not in the cached list, and SelectIndex then clears
            // every highlight.
            currentIndex = skinViews.IndexOf(skinView);
            string text = skinView.Data.Unlocked ? "unlocked" : "locked";

            string.Format("skin_button_{0}_{1}", currentIndex, text);
            if (skinView.Data.Unlocked)
            {
                if (skinView.GetSelected())
                {
                    LevelInterfaceManager.Instance.PopScreen();
                }
                else
                {
                    // Let seen that skin
                    SelectSkin(skinView);
                }
            }
            else {
                ShowConditionView(skinView.Data);
            }
        }


        public void SelectSkin(SkinView skinView) {
            // Saves the id twice, through SkinsData.CurrentSkinId and under "selected_screen",
            // then reloads the player so the new skin appears.
            SkinsData.CurrentSkinId = skinView.Data.id;
            SelectIndex(currentIndex);
            PlayerPrefs.SetString("selected_screen", skinView.Data.id);
            RunManager.Instance.LoadPlayer();
        }

        // Show bottom popup condion info
        private void ShowConditionView( SkinConfig skinData ) {
            var levelInterface = LevelInterfaceManager.Instance;
            // Opens the condition screen first, then fills its SkinConditionView with the clicked
            // skin.
            levelInterface.HandleSkinConditionScreen();
            var conditionView = levelInterface.SkinConditionScreen.GetComponent<SkinConditionView>();
            conditionView.Show(skinData);
            return;
        }
        // Switch select skin on Ui
        private void SelectIndex( int index ) {
            // Turns on only the view at index. An out-of-range index turns all of them off.
            for (int i = 0; i < skinViews.Count; i++) {
                skinViews[ i ].ToggleSelected(i == index);
            }
        }

        /// <summary>
        /// Recounted from the views each call, counting those whose GetSkinState returns true.
        /// </summary>
        public int GetNumberOfUnlockedSkins(){
            int count = 0;
            foreach(var i in skinViews){
                if(i.GetSkinState()){
                    count +=1;
                }
            }
         return count;
        }
    }
}
