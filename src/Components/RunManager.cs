using CoinRush.Data;
using CoinRush.Skins;
using UnityEngine;

namespace CoinRush.Components
{
    // Runs the level: prepares the interface for each run and puts the current skin on the player coin.
    public class RunManager : MonoBehaviour
    {
        public SkinsData skinsData;
        public GameObject player;

        public static RunManager Instance { get; private set; }

        // How many runs followed the first one.
        public int ConsecutiveRuns { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            LevelInterfaceManager.Instance.Initialize();
            LevelInterfaceManager.Instance.InitializeForRun();
            LoadPlayer();
        }

        public void StartNextLevel()
        {
            Debug.LogFormat($"{nameof(RunManager)}::Starting Next Level");
            GetComponent<LevelFunnelManager>().LevelList.CurrentLevel++;
            InitializeRetryRun();
        }

        public void InitializeRetryRun()
        {
            Debug.LogFormat($"{nameof(RunManager)}::Initializing Consecutive Run");
            ConsecutiveRuns++;
            LevelInterfaceManager.Instance.InitializeForRun();
        }

        public void LoadPlayer()
        {
            SkinView.PutSkinOn(player, skinsData.list[skinsData.CurrentSkinIndex]);
        }
    }
}
