/*
 * Runs one gameplay scene from its objective screen to its fail, revive or complete dialog, and
 * handles the pause, restart, home, next and rate-us buttons. Start resets the static flags in
 * GameConstants and freezes time behind the objective dialog until StartGame resumes it.
 * LevelFailed and LevelCompleted both stop at GameConstants.isGameOver; each end path hides the
 * controls, waits, mutes audio, freezes time, shows ads and sends GameAnalytics design events
 * chosen by LEVELNO ranges. The revived flag is shared between Update's health check and
 * LevelFailed, so a revive is offered at most once per scene load. Driving levels swap
 * third-person objects for vehicle controller objects and complete the level after a set number of
 * enemy cars is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using CoverShooter;
using GameAnalyticsSDK;
using HeistGame;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DRAVOLIN.Managers
{
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start and not in Awake, so it is not set to this manager until this object's
        /// Start has run.
        /// </summary>
        public static GameManager instance;

		[Header("Player")]
		public GameObject player1;
		public GameObject player2;

        [Space(10)]
        [Header("Mobile Controlls")]
		public GameObject PlayerControls;
		public GameObject SKIPButton;
		public ThirdPersonCamera camAim;

		[Space(10)]
		[Header("Game Dialouges")]
		public GameObject ObjectiveDLG;
		public GameObject PauseDLG;
		public GameObject LevelCompleteDLG;
		public GameObject LevelFailDLG;
		public GameObject MiniMap;
		public GameObject RateUSDLG;
		public GameObject Loading;
		public GameObject NextButton;
		public GameObject HomeButton;
		public GameObject RevivePanel;
		public GameObject shootButton;
		public GameObject indicatorCanvas;
		public Text headshotCount;
        public Image FadePanel;
		public Text ObjectiveText;

		[Space(10)]
		public float WaitBeforeLF;
		public float WaitBeforeLC;
		/// <summary>
		/// Limits the revive offer to one per scene load: Start clears it, Update sets it when it
		/// offers the panel, and LevelFailed skips the offer once it is true.
		/// </summary>
		public bool revived;
		public bool directGameply;

		private AudioSource GamePlaySound;
		/// <summary>
		/// Set by LevelFailReciever and passed to LevelFailedCo on both fail paths.
		/// </summary>
		private FailReason DefaultFailReason;
		public AudioSource ButtonClickAudioSource;
		public UnityEvent onComplete;
		public UnityEvent onFail;
		public UnityEvent onStart;
		public UnityEvent onRevive;
		private bool executed;
		public GameObject[] RateStarts;
		public Button RateButton;
		/// <summary>
		/// Star count from the last ClickStars call; RateUsBtn reads it to choose between email and
		/// store.
		/// </summary>
		int _Len;

		#region Driving Missions / Construction Site Mission
		/// <summary>
		/// Toggled as groups by SetController: the third-person objects are on outside chasing
		/// levels, and the vehicle controller objects are on inside them.
		/// </summary>
		[SerializeField] List<GameObject> tpsObjects;
		[SerializeField] List<GameObject> rccControllerObjects;
		[SerializeField] GameObject playerCar;
		[SerializeField] List<GameObject> enemyCars;
		[SerializeField] GameObject mainCanvas;
		[SerializeField] GameObject rccCanvas;
		/// <summary>
		/// Counts the enemy cars destroyed in the current driving level, and also indexes the next
		/// car to enable in enemyCars.
		/// </summary>
		[SerializeField] int enemyCarsDestroyedYet;
		/// <summary>
		/// Number of cars to destroy for completion, read from the current level in SetLevelData.
		/// </summary>
		int targetCars;
		[SerializeField] GameLevels gameLevel;
		#endregion

		public void HideControlls()
        {
            if (PlayerControls != null)
            {
                PlayerControls.SetActive(false);
            }
        }

        public void ShowControlls()
        {
            if (PlayerControls != null)
            {
                PlayerControls.SetActive(true);
            }
        }

        /// <summary>
        /// Hides every result and overlay dialog, at scene start and before each end dialog, so
        /// that only one dialog shows. LevelCompleteDLG, LevelFailDLG, PauseDLG, RateUSDLG,
        /// RevivePanel and Loading must be assigned; only FadePanel and MiniMap are null-checked.
        /// </summary>
        void ClearCanvas()
        {
            LevelCompleteDLG.SetActive(false);
            LevelFailDLG.SetActive(false);
            PauseDLG.SetActive(false);
            RateUSDLG.SetActive(false);
            RevivePanel.SetActive(false);

            if (FadePanel != null) { FadePanel.gameObject.SetActive(false); }
            if (MiniMap != null) { MiniMap.SetActive(false); }
            Loading.SetActive(false);
        }

        /// <summary>
        /// Types the objective one character every two frames, and starts the typing clip only when
        /// it is not already playing, so clips never stack. WaitForEndOfFrame does not depend on
        /// Time.timeScale, so the typing goes on while Start holds time at 0.
        /// </summary>
        IEnumerator ObjectiveRoutine(string Obj)
        {
            AudioSource TypeAudio = ObjectiveText.GetComponent<AudioSource>();
            AudioClip typeclip = TypeAudio.clip;
            ObjectiveText.text = string.Empty;
            for (int i = 0; i < Obj.Length; i++)
            {
                if (TypeAudio.isPlaying == false) TypeAudio.PlayOneShot(typeclip);
                ObjectiveText.text += Obj[i];
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }

        /// <summary>
        /// The typed effect runs only once the demo preference key exists, and Restart writes that
        /// key after the demo mission; before then the text is set at once.
        /// </summary>
        public void SetObjectiveString(string obj)
        {
            if (PlayerPrefs.HasKey(GameConstants.DemoPref))
            {
                StartCoroutine(ObjectiveRoutine(obj));
            }
            else
            {
                ObjectiveText.text = obj;
            }
        }

        /// <summary>
        /// Restores time but does not set isGameStarted or show the controls; StartGame is the path
        /// that does all three.
        /// </summary>
        public void HideObjective()
        {
            Time.timeScale = 1;

            ObjectiveDLG.SetActive(false);
        }

        /// <summary>
        /// Polled every frame. When either player's health is 50 or less and a rewarded ad is
        /// ready, the revive panel opens and time freezes. revived is set even when the panel was
        /// already open, so this fires once per scene, and later LevelFailed calls go straight to
        /// the fail path.
        /// </summary>
        void Update()
        {
            //health Management
            if (player1.GetComponent<CharacterHealth>().Health <= 50 || player2.GetComponent<CharacterHealth>().Health <= 50)
            {
                if (AdsPlugin.Instance && !revived && AdsPlugin.Instance.rewardedAvailable())
                {
                    Debug.Log("=+++++++++++++++=== Revive +++++++=============");
                    if (!RevivePanel.activeSelf)
                    {
                        Debug.Log("=+++++++++++++++=== Revive 2+++++++=============");

                        indicatorCanvas.SetActive(false);
                        RevivePanel.SetActive(true);
                        Time.timeScale = 0;
                    }
                    revived = true;
                }
            }
        }

        /// <summary>
        /// Resets the static game flags and this scene's state. With an objective dialog present,
        /// time is frozen at 0 until StartGame or HideObjective runs; without one, play starts at
        /// once.
        /// </summary>
        void Start()
        {
            Handheld.Vibrate();
            LevelSelectionScript.next = false;
            instance = this;
            revived = false;
            // onStart listeners run before ClearCanvas, so any dialog they open that ClearCanvas
            // also handles is hidden again.
            onStart.Invoke();

            GamePlaySound = GetComponent<AudioSource>();
            HideControlls();
            ClearCanvas();
            GameConstants.isGameOver = false;
            GameConstants.isGameStarted = false;
            if (ObjectiveDLG != null)
            {
                Time.timeScale = 0;
                ObjectiveDLG.SetActive(true);
            }
            else
            {
                StartGame();
            }

            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.hideBannerAd();
            }

        }

        /// <summary>
        /// Resumes time, shows the minimap and the controls, and sets isGameStarted. It also works
        /// without an objective dialog, which is how Start calls it.
        /// </summary>
        public void StartGame()
        {
            Time.timeScale = 1f;
            if (MiniMap != null)
                MiniMap.SetActive(true);
            GameConstants.isGameStarted = true;
            if (ObjectiveDLG != null)
                ObjectiveDLG.SetActive(false);
            ShowControlls();
        }

        IEnumerator waitCo(float wait)
        {
            yield return new WaitForSeconds(wait);
        }

        /// <summary>
        /// The controls and dialogs go away at once, but the fail dialog waits WaitBeforeLF seconds
        /// of scaled time, so a wait above 0 needs time to be running. After the wait, audio is
        /// muted, the dialog and the onFail listeners run, time freezes, and the ads and the
        /// analytics event follow.
        /// </summary>
        IEnumerator LevelFailedCo(float wait, FailReason reason)
        {
            HideControlls();
            ClearCanvas();
            Debug.Log("=+++++++++++++++=== Failed2 +++++++=============");
            yield return new WaitForSeconds(wait);
            MuteAllAudio();
            if (GamePlaySound != null)
                GamePlaySound.Stop();
            LevelFailDLG.SetActive(true);
            onFail.Invoke();
            Time.timeScale = 0;
            Debug.Log("=+++++++++++++++=== Failed3 +++++++=============");
            if ((AdsPlugin.Instance))
            {
                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
                AdsPlugin.Instance.showBannerAd();
            }
            Debug.Log("=+++++++++++++++=== Failed4 +++++++=============");
            // LEVELNO picks the chapter: 0 to 4 is chapter 0, 5 to 9 is chapter 1, and 10 to 15 is
            // chapter 2; any other value sends nothing. For LEVELNO 3 with 5 of 10 kills, the
            // event reads Compaign Clicked:Chapater_0:Level_3:Failed:Kills_5_off_10.
            // gameLevel.Missions needs an entry at index LEVELNO.
            if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 0 + ":Level_" + GameConstants.LEVELNO + ":Failed:Kills_" + gameLevel.Missions[GameConstants.LEVELNO].currentKills + "_off_" + gameLevel.Missions[GameConstants.LEVELNO].MaxKills, 0f);

                Debug.Log(gameLevel.Missions[GameConstants.LEVELNO].currentKills + "_Max_" + gameLevel.Missions[GameConstants.LEVELNO].MaxKills );

            }
            else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 1 + ":Level_" + GameConstants.LEVELNO + ":Failed:Kills_" + gameLevel.Missions[GameConstants.LEVELNO].currentKills + "_off_" + gameLevel.Missions[GameConstants.LEVELNO].MaxKills, 0f);

			}
            else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 2 + ":Level_" + GameConstants.LEVELNO + ":Failed:Kills_" + gameLevel.Missions[GameConstants.LEVELNO].currentKills + "_off_" + gameLevel.Missions[GameConstants.LEVELNO].MaxKills, 0f);
            }

        }

        /// <summary>
        /// Mutes every AudioSource found, except those on objects named ButtonPress, so button
        /// clicks stay audible over the end and pause dialogs.
        /// </summary>
        void MuteAllAudio()
        {
            AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource audio in allAudioSources)
            {
                if (audio.gameObject.name != "ButtonPress")
                {
                    audio.mute = true;
                }
            }
        }

        /// <summary>
        /// Unmutes every source found, with no exception; Resume calls it to undo MuteAllAudio.
        /// </summary>
        void UnMuteAllAudio()
        {
            AudioSource[] allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource audio in allAudioSources)
            {
                audio.mute = false;
            }
        }

        /// <summary>
        /// Takes an int so that UI events can pass it. The value is cast to FailReason with no
        /// range check, then the normal fail path runs.
        /// </summary>
        public void LevelFailReciever(int val)
        {
            DefaultFailReason = (FailReason)val;

            LevelFailed();
        }

        void CompleteReward()
        {
            revived = true;
            executed = false;
        }


        public void ShowRewaredVideo()
        {
            mRewardedVideo.instance.ShowRewardedVideoType("revive");
        }

        void Revive()
        {
            revived = true;
        }

        /// <summary>
        /// Ignored once the game is over, so a second fail, or a fail after completion, does
        /// nothing. The heist fail count rises on every call that gets past that guard, including
        /// one that only opens the revive panel.
        /// </summary>
        public void LevelFailed()
        {
            if (GameConstants.isGameOver)
                return;

            #region HeistGame
            if (PlayerStatsManager.instance != null)
                PlayerStatsManager.instance.playerStats.heistFails += 1;
            #endregion

            // A revive is offered only while it is unused and a rewarded ad is ready; otherwise
            // the level fails as it does without ads.
            if (AdsPlugin.Instance && !revived && AdsPlugin.Instance.rewardedAvailable())
            {
                Debug.Log("=+++++++++++++++=== Revive +++++++=============");
                // While the panel is already open, a repeated call skips the open steps.
                if (!RevivePanel.activeSelf)
                {
                    Debug.Log("=+++++++++++++++=== Revive 2+++++++=============");
                    indicatorCanvas.SetActive(false);
                    RevivePanel.SetActive(true);
                    Time.timeScale = 0;
                }
            }
            else
            {
                Debug.Log("=+++++++++++++++=== Failed +++++++=============");
                // isGameOver is set before the coroutine starts, so fails and completions that
                // arrive during the WaitBeforeLF delay are ignored.
                GameConstants.isGameOver = true;
                StartCoroutine(LevelFailedCo(WaitBeforeLF, DefaultFailReason));
            }
        }

        /// <summary>
        /// Declining the revive ends the game with no delay, and the isGameOver set here blocks any
        /// later completion or fail.
        /// </summary>
        public void DontRevive()
        {
            RevivePanel.SetActive(false);
            GameConstants.isGameOver = true;
            StartCoroutine(LevelFailedCo(0, DefaultFailReason));
        }

        /// <summary>
        /// On the final mission, Home replaces Next and finalCompleted is stored before the wait.
        /// </summary>
        IEnumerator LevelCompleteCo(float wait)
        {
            HideControlls();
            ClearCanvas();
            if (GameConstants.LEVELNO == GameConstants.MAX_MISSIONS)
            {
                NextButton.SetActive(false);
                HomeButton.SetActive(true);
                PlayerPrefs.SetInt("finalCompleted", GameConstants.MAX_MISSIONS);
            }
            yield return new WaitForSeconds(wait);
            MuteAllAudio();
            if (GamePlaySound != null)
                GamePlaySound.Stop();
            if (headshotCount != null)
                headshotCount.text = string.Empty;

            LevelCompleteDLG.SetActive(true);
            onComplete.Invoke();
            // levelCount goes 0, 1, 2 over successive completions, and the completion that reads 2
            // shows the dialog and resets the count to 0, so the prompt comes on every third
            // completion. Once RateUs or Feedback sets rateus to -1 the dialog no longer shows,
            // but the counter keeps cycling.
            if (PlayerPrefs.GetInt("levelCount", 0) == 2)
            {
                if (PlayerPrefs.GetInt("rateus", 0) != -1)
                {
                    yield return new WaitForSeconds(wait);
                    wait = 1.5f;
                    RateUSDLG.SetActive(true);
                    // The rate button stays off until ClickStars picks a star count.
                    RateButton.interactable = false;
                }
                PlayerPrefs.SetInt("levelCount", 0);
            }
            else
            {
                PlayerPrefs.SetInt("levelCount", PlayerPrefs.GetInt("levelCount", 0) + 1);
            }

            if ((AdsPlugin.Instance))
            {
                AdsPlugin.Instance.showBannerAd();

                AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
            }
        }

        /// <summary>
        /// A repeat call does nothing once isGameOver is set. Progress unlocks only when the
        /// finished level is the highest saved one, which defaults to 1: with the pref at 3,
        /// finishing level 3 saves 4, while replaying level 2 changes nothing. At MAX_MISSIONS
        /// nothing is unlocked.
        /// </summary>
        public void LevelCompleted()
        {
            if (GameConstants.isGameOver)
                return;
            GameConstants.isGameOver = true;
            if (GameConstants.LEVELNO < GameConstants.MAX_MISSIONS)
            {
                if (GameConstants.LEVELNO == PlayerPrefs.GetInt(GameConstants.LevelNoPref, 1))
                {
                    PlayerPrefs.SetInt(GameConstants.LevelNoPref, GameConstants.LEVELNO + 1);
                }
            }
            StartCoroutine(LevelCompleteCo(WaitBeforeLC));
            #region HeistGame
            if (PlayerStatsManager.instance != null)
                PlayerStatsManager.instance.playerStats.heistCompletes += 1;
            if (EXPManager.instance != null)
            {
                // Every completion grants the same 1050 XP and saves it at once.
                EXPManager.instance.AddXP(1050);
                EXPManager.instance.SaveXPManager();
            }
            #endregion
        }

        /// <summary>
        /// Mutes audio and pauses the gameplay track instead of stopping it, then freezes time.
        /// Analytics use the same chapter ranges as the fail event; for example, LEVELNO 7 sends
        /// Compaign Clicked:Chapater_1:Level_7:Paused.
        /// </summary>
        public void Pause()
        {
            ButtonClickAudioSource.Play();
            MuteAllAudio();
            if (GamePlaySound != null)
                GamePlaySound.Pause();
            Time.timeScale = 0;
            PauseDLG.SetActive(true);
            if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 0 + ":Level_" + GameConstants.LEVELNO + ":Paused", 0f);
            }
            else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 1 + ":Level_" + GameConstants.LEVELNO + ":Paused", 0f);

            }
            else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 2 + ":Level_" + GameConstants.LEVELNO + ":Paused", 0f);

            }
        }

        /// <summary>
        /// Reloads the active scene, so this scene's state is rebuilt by the new Start, while
        /// static values such as headCount are reset by hand. The interstitial shows only on a
        /// restart during play; both end coroutines already call showInterstitialAd.
        /// </summary>
        public void Restart()
        {
            Loading.SetActive(true);
            ButtonClickAudioSource.Play();

            Time.timeScale = 1f;

            #region HeistGame
            if (PlayerStatsManager.instance && PlayerStatsManager.instance.playerStats != null) PlayerStatsManager.instance.playerStats.heistAttempts += 1;
            #endregion

            if (!GameConstants.isGameOver)
            {
                if (AdsPlugin.Instance)
                {
                    AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnGpEndAdUnitId);
                    AdsPlugin.Instance.hideBannerAd();
                }
            }
            // After the demo mission, writing DemoPref switches later objectives to the typed
            // display in SetObjectiveString.
            if (GameConstants.DemoMissionPlaying == true)
            {
                PlayerPrefs.SetInt(GameConstants.DemoPref, 1);
                GameConstants.DemoMissionPlaying = false;
            }

            mManagers.mHeadshotManager.headCount = 0;
            // LoadSceneAsync returns at once, so the analytics below still read this scene's
            // LevelCompleteDLG.
            SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);

            // Only the complete dialog marks a win; isGameOver is set by a fail as well.
            if (!LevelCompleteDLG.activeSelf)
            {
                // Event names use the same level ranges with mode labels; for example, a fail
                // restart on level 12 sends Chasing: 12_Fail Restart Clicked.
                if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
                {
                    GameAnalytics.NewDesignEvent("Resistance: " + GameConstants.LEVELNO + "_Fail Restart Clicked", 0f);
                }
                else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
                {
                    GameAnalytics.NewDesignEvent("Last Man Standing: " + GameConstants.LEVELNO + "_Fail Restart Clicked", 0f);

                }
                else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
                {
                    GameAnalytics.NewDesignEvent("Chasing: " + GameConstants.LEVELNO + "_Fail Restart Clicked", 0f);
                }

            }
            else
            {
                if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
                {
                    GameAnalytics.NewDesignEvent("Resistance: " + GameConstants.LEVELNO + "_Win Restart Clicked", 0f);
                }
                else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
                {
                    GameAnalytics.NewDesignEvent("Last Man Standing: " + GameConstants.LEVELNO + "_Win Restart Clicked", 0f);

                }
                else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
                {
                    GameAnalytics.NewDesignEvent("Chasing: " + GameConstants.LEVELNO + "_Win Restart Clicked", 0f);
                }

            }

        }

        /// <summary>
        /// Undoes Pause: unmutes every source, including any muted by an end routine, then plays
        /// the gameplay track, shows the controls and minimap, and restores time.
        /// </summary>
        public void Resume()
        {
            UnMuteAllAudio();
            ButtonClickAudioSource.Play();
            GamePlaySound.Play();
            ShowControlls();
            if (MiniMap != null)
                MiniMap.SetActive(true);
            PauseDLG.SetActive(false);
            Time.timeScale = 1f;
            if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 0 + ":Level_" + GameConstants.LEVELNO + ":Resumed", 0f);
            }
            else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 1 + ":Level_" + GameConstants.LEVELNO + ":Resumed", 0f);

            }
            else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
            {
                GameAnalytics.NewDesignEvent("Compaign Clicked:Chapater_" + 2 + ":Level_" + GameConstants.LEVELNO + ":Resumed", 0f);

            }
        }

        /// <summary>
        /// Goes to the safeHouse scene. The attempt count and the selection-screen interstitial
        /// apply only when leaving during play.
        /// </summary>
        public void Home()
        {
            Loading.SetActive(true);
            ButtonClickAudioSource.Play();
            Time.timeScale = 1f;

            mManagers.mHeadshotManager.headCount = 0;
            if (!GameConstants.isGameOver)
            {
                #region HeistGame
                if (PlayerStatsManager.instance != null)
                    PlayerStatsManager.instance.playerStats.heistAttempts += 1;
                #endregion
                if (AdsPlugin.Instance)
                {
                    AdsPlugin.Instance.showInterstitialAd(MediationSettings.interOnSelectionAdUnitId);
                }
            }

            // LoadScene finishes on the following frame, so the rest of this method still runs
            // against the current scene.
            SceneManager.LoadScene("safeHouse");
            GameAnalytics.NewDesignEvent("UI_Navigation:Game_Play:Home_Press_On_Level_" + GameConstants.LEVELNO, 0f);

            // Only the complete dialog marks a win; isGameOver is set by a fail as well.
            if (!LevelCompleteDLG.activeSelf)
            {
                if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
                {
                    GameAnalytics.NewDesignEvent("Resistance: " + GameConstants.LEVELNO + "_Fail Home Clicked", 0f);
                }
                else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
                {
                    GameAnalytics.NewDesignEvent("Last Man Standing: " + GameConstants.LEVELNO + "_Fail Home Clicked", 0f);

                }
                else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
                {
                    GameAnalytics.NewDesignEvent("Chasing: " + GameConstants.LEVELNO + "_Fail Home Clicked", 0f);
                }

            }
            else
            {
                if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
                {
                    GameAnalytics.NewDesignEvent("Resistance: " + GameConstants.LEVELNO + "_Win Home Clicked", 0f);
                }
                else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
                {
                    GameAnalytics.NewDesignEvent("Last Man Standing: " + GameConstants.LEVELNO + "_Win Home Clicked", 0f);

                }
                else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
                {
                    GameAnalytics.NewDesignEvent("Chasing: " + GameConstants.LEVELNO + "_Win Home Clicked", 0f);
                }

            }

        }

        /// <summary>
        /// Stars are lit by index, so RateStarts must be ordered from first to last; ClickStars(3)
        /// lights indexes 0 to 2.
        /// </summary>
        public void ClickStars(int len)
        {
            _Len = len;
            // Lights the first len stars and switches off any that an earlier click lit.
            for (int i = 0; i < RateStarts.Length; i++)
            {
                RateStarts[i].SetActive(i < len);
            }
            RateButton.interactable = true;

        }
        public void RateUsBtn()
        {
            // A count of 3 or less sends the email; 4 or 5 stars open the store page.
            if (_Len <= 3)
            {
                Feedback();
            }
            else
            {
                RateUs();
            }
        }
        /// <summary>
        /// Writing rateus as -1 stops LevelCompleteCo from showing the dialog again, and Save
        /// writes it out before the app opens the store page.
        /// </summary>
        public void RateUs()
        {
            ButtonClickAudioSource.Play();

            Application.OpenURL("https://play.google.com/store/apps/details?id=" + GameConstants.PACKAGE_NAME + "&hl=en");
            PlayerPrefs.SetInt("rateus", -1);
            PlayerPrefs.Save();
            RateUSDLG.SetActive(false);
            GameAnalytics.NewDesignEvent("Rate us Dialog:Yes click", 0f);

        }


        /// <summary>
        /// Leaves rateus unchanged, so the prompt returns on a later third completion.
        /// </summary>
        public void RateUsLater()
        {
            ButtonClickAudioSource.Play();
            RateUSDLG.SetActive(false);
            GameAnalytics.NewDesignEvent("Rate us Dialog:No click", 0f);
        }


        /// <summary>
        /// The mail goes through the mMailMessenger on this same object. This path also sets rateus
        /// to -1, which ends the prompts.
        /// </summary>
        public void Feedback()
        {
            GetComponent<mMailMessenger>().SendEmail();

            ButtonClickAudioSource.Play();
            PlayerPrefs.SetInt("rateus", -1);
            PlayerPrefs.Save();
            RateUSDLG.SetActive(false);
            GameAnalytics.NewDesignEvent("Rate us Dialog:Email", 0f);

        }

        /// <summary>
        /// Advances LEVELNO, capped at MAX_MISSIONS, and loads the gameplay scene. Analytics use
        /// the new number, so finishing level 4 sends Last Man Standing: 5_Win Next Clicked.
        /// </summary>
        public void Next()
        {

            ButtonClickAudioSource.Play();
            Loading.SetActive(true);
            GameConstants.LEVELNO++;
            if (GameConstants.LEVELNO >= GameConstants.MAX_MISSIONS)
            {
                GameConstants.LEVELNO = GameConstants.MAX_MISSIONS;
            }
            mManagers.mHeadshotManager.headCount = 0;
            if (AdsPlugin.Instance)
            {
                AdsPlugin.Instance.hideBannerAd();
            }
            Time.timeScale = 1f;
            if (GameConstants.LEVELNO <= GameConstants.MAX_MISSIONS)
            {
                SceneManager.LoadScene("gameplay");
            }
            else
            {
                SceneManager.LoadScene("safeHouse");
            }
            if (GameConstants.LEVELNO >= 0 && GameConstants.LEVELNO <= 4)
            {
                GameAnalytics.NewDesignEvent("Resistance: " + GameConstants.LEVELNO + "_Win Next Clicked", 0f);
            }
            else if (GameConstants.LEVELNO >= 5 && GameConstants.LEVELNO <= 9)
            {
                GameAnalytics.NewDesignEvent("Last Man Standing: " + GameConstants.LEVELNO + "_Win Next Clicked", 0f);

            }
            else if (GameConstants.LEVELNO >= 10 && GameConstants.LEVELNO <= 15)
            {
                GameAnalytics.NewDesignEvent("Chasing: " + GameConstants.LEVELNO + "_Win Next Clicked", 0f);

            }

        }

        /// <summary>
        /// Both overloads double the duration; the one-argument form uses Auto, which runs a
        /// fade-out.
        /// </summary>
        public void Fade(float duration, FadeType fadeType)
        {
            StartCoroutine(FadeInRoutine(duration * 2, fadeType));
        }

        public void Fade(float duration)
        {
            StartCoroutine(FadeInRoutine(duration * 2, FadeType.Auto));
        }

        /// <summary>
        /// Changes FadePanel's alpha linearly with scaled Time.deltaTime, so the fade moves forward
        /// only while Time.timeScale is above 0.
        /// </summary>
        public IEnumerator FadeInRoutine(float duration, FadeType type)
        {
            float time = 0;
            switch (type)
            {
                #region FadeIn
                // Alpha climbs as time divided by duration, from 0 to about 1, and the panel stays
                // shown at the end.
                case FadeType.In:
                    {
                        Color tempColor = FadePanel.color;
                        tempColor.a = 0;
                        FadePanel.color = tempColor;
                        FadePanel.gameObject.SetActive(true);
                        time = 0;
                        while (time <= duration)
                        {
                            time += Time.deltaTime;
                            tempColor.a = (1 / duration) * time;
                            FadePanel.color = tempColor;
                            yield return new WaitForFixedUpdate();
                        }
                    }
                    break;
                #endregion
                #region FadeOut
                // Alpha falls as 1 minus time divided by duration. The loop stops early once alpha
                // drops under 0.4 and then hides the panel; with a duration of 1 this happens
                // after about 0.6 seconds.
                case FadeType.Out:
                    {
                        Color tempColor = FadePanel.color;
                        tempColor.a = 1;
                        FadePanel.color = tempColor;
                        FadePanel.gameObject.SetActive(true);
                        time = 0;
                        while (time <= duration)
                        {
                            yield return new WaitForEndOfFrame();
                            time += Time.deltaTime;
                            tempColor.a = 1 - ((1 / duration) * time);
                            FadePanel.color = tempColor;

                            if (tempColor.a < 0.4f)
                            {
                                break;
                            }
                        }
                        FadePanel.gameObject.SetActive(false);
                    }
                    break;
                #endregion
                #region FadeInOut
                // Auto waits on a nested fade-out with the same duration.
                case FadeType.Auto:
                    {
                        yield return StartCoroutine(FadeInRoutine(duration, FadeType.Out));
                    }
                    break;
                    #endregion
            }
            yield return null;
        }

        #region Driving Missions
        /// <summary>
        /// Chasing levels switch the third-person objects off and the vehicle controller objects
        /// on, and other levels do the reverse; the level's car data is then loaded from
        /// gameLevel's current level.
        /// </summary>
        public void SetController(bool isChasingLevel)
        {
            EnableTps(!isChasingLevel);
            EnableRCCControler(isChasingLevel);
            SetLevelData();
        }

        void EnableTps(bool isEnable)
        {
            if (tpsObjects.Count > 0)
            {
                for (int i = 0; i < tpsObjects.Count; i++)
                {
                    tpsObjects[i].SetActive(isEnable);
                }
            }


        }

        void EnableRCCControler(bool isEnable)
        {
            if (rccControllerObjects.Count > 0)
            {
                for (int i = 0; i < rccControllerObjects.Count; i++)
                {
                    rccControllerObjects[i].SetActive(isEnable);
                }
            }
        }

        /// <summary>
        /// Enemy cars are activated one at a time: the counter resets to 0 and car 0 is enabled,
        /// and EnemyCarDestroyed enables the rest.
        /// </summary>
        void SetLevelData()
        {
            targetCars = gameLevel.GetCurrrentlevel.GetEnemyCarsToDestroyCount;
            playerCar = gameLevel.GetCurrrentlevel.GetPlayerCar;
            enemyCars = gameLevel.GetCurrrentlevel.GetEnemiesCars;
            enemyCarsDestroyedYet = 0;

            if (playerCar)
            {
                playerCar.SetActive(true);
                playerCar.transform.position = gameLevel.GetCurrrentlevel.GetPlayerPosition.position;
            }
            EnableEnemyCar();

            SetUi();
        }

        /// <summary>
        /// Each destroyed car raises the count. Reaching targetCars swaps back to the main canvas
        /// and completes the level; otherwise the car at the new count is enabled. With a target of
        /// 3, the UI shows 3, 2, 1, 0 and the third kill completes. enemyCars needs at least
        /// targetCars entries.
        /// </summary>
        public void EnemyCarDestroyed()
        {
            enemyCarsDestroyedYet++;
            if (enemyCarsDestroyedYet >= targetCars)
            {
                Debug.Log("Game Completed");
                mainCanvas.SetActive(true);
                rccCanvas.SetActive(false);
                LevelCompleted();
            }
            else
            {
                EnableEnemyCar();
            }
            SetUi();
        }

        void EnableEnemyCar()
        {
            enemyCars[enemyCarsDestroyedYet].SetActive(true);

        }

        void SetUi()
        {
            // The count still runs without a UiController; only the display is skipped.
            if (UiController.instance)
            {
                UiController.instance.SetTargetUi(targetCars - enemyCarsDestroyedYet);
            }
        }
        #endregion
        public GameObject[] GunImages;
        public GameObject GunRewardPanel;
        /// <summary>
        /// Deselects every primary weapon, then unlocks and equips the first one not yet bought,
        /// and saves both the loadout and the inventory. With every primary weapon already bought
        /// there is no reward, and the selection stays.
        /// </summary>
        public void GiveThreeStarReward()
        {
            // Selections are cleared only when some weapon is still unbought, so a full inventory
            // keeps its choice.
            if (System.Array.Exists(InventoryManager.instance.primary_weapons, weapon => weapon.isBought == false))
            {
                foreach (Weapon w in InventoryManager.instance.primary_weapons)
                {
                    w.isSelected = false;

                }
            }
            // k tracks the weapon's index, so GunImages must follow the order of primary_weapons;
            // a first unbought weapon at index 2 shows GunImages[2].
            int k = 0;
            foreach (var item in GunImages)
            {
                item.SetActive(false);
            }

            foreach (Weapon w in InventoryManager.instance.primary_weapons)
            {
                if (w.isBought == false)
                {
                    WeaponLoadOutManager.instance.weaponLoadout.primaryWeaponID = w.ID;
                    WeaponLoadOutManager.instance.primaryWeapon = w;
                    WeaponLoadOutManager.instance.SaveDBData();
                    w.isBought = true;
                    w.isSelected = true;
                    GunImages[k].SetActive(true);
                    GunRewardPanel.SetActive(true);
                    break;
                }
                k++;
            }
            // The inventory is saved whether or not a weapon was granted.
            InventoryManager.instance.SaveDBData();
        }
    }
}
