using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Utils;
using Gamelogic.Extensions;
using LitJson;
using Ricimi;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace IxroMex.Graphics {
 public class GameManager : MonoBehaviour
 {
  [Header("Sub Managers")] public BrainCloudManager baasManager;
  public PlayerManager playerManager;
  public GameProgressManager progressManager;
  public CompanionsManager companionsManager;
  public GameEventManager eventManager;
  public PlayingClockManager clockManager;
  public PopupManager popupManager;
  public RewardManager rewardManager;
  public AdsManager adsManager;
  public LeaderboardManager leaderboardManager;
  public NotificationManager notificationManager;
  public SocialManager socialManager;
  public IAPManager iapManager;
  public SceneTransition sceneTransition;

  public DogData ActiveDog => companionsManager.companions.ActiveDog;

  public static GameManager instance;

  private void Awake()
  {
   if (instance == null)
   {
    DontDestroyOnLoad(gameObject);
    instance = this;
    Debug.logger.logEnabled = false;

#if !NETFX_CORE
    if (Application.platform == RuntimePlatform.IPhonePlayer)
    {
     Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
    }
#endif
    clockManager.Load();
    playerManager.Load();
    progressManager.Load();
    companionsManager.Load();
    baasManager.Load();
    adsManager.Load();
    notificationManager.Load();
    socialManager.Load();
    iapManager.Load();

    SPFacebook.OnFocusChangedAction += OnFocusChanged;
   }
   else if (instance != this)
   {
    Destroy(gameObject);
   }
  }

  private void Start()
  {
   baasManager.Authenticate();
  }

  private void OnFocusChanged(bool focus)
  {
   if (!focus)
   {
    Time.timeScale = 0;
   }
   else
   {
    Time.timeScale = 1;
   }
  }
 }
}
