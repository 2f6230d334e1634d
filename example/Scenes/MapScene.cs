/*
 * Builds the map and mission-hub scenes in code. Each scene method makes a canvas, an inactive
 * prefab holder and the object Common returns, fills component fields with the prefabs and
 * children it builds, and calls Build.Wake last, so every field is set before any Awake.
 * MissionList is shared by both scenes and builds the row prefabs for played and new missions, the
 * challenge button and the ranking. Helpers return the component they make, so callers can keep
 * wiring its fields. One event, the row's non-public onSubmitted, is reached by reflection to
 * attach Remove.
 */
using System.Reflection;
using Gamelogic.Extensions;
using IxroMex.Config;
using IxroMex.Graphics;
using IxroMex.UI;
using Ricimi;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The map: a spot per stage holds the mission on it and opens its popup; the camera pans and zooms over it.
        /// Beside it the mission list, where finished missions are submitted.
        /// </summary>
        public static void Map()
        {
            GameObject canvas = Build.Canvas();
            GameObject prefabs = Build.Holder(null);
            GameObject camera = Common();
            // The gesture sits on the same object as MapViewController, which takes the map size,
            // a zoom range given as heights from 1000 to 2400, and a starting zoom of 0.5.
            camera.AddComponent<ScreenTransformGesture>();
            var view = camera.AddComponent<MapViewController>();
            view.mapWidth = 2000;
            view.mapHeight = 3000;
            view.zoomMinHeight = 1000;
            view.zoomMaxHeight = 2400;
            view.initialZoom = 0.5f;

            // Build.Root keeps the map inactive until Wake, so MapScene wakes with its view, popup
            // prefabs and stage locations already assigned.
            var map = Build.Root("Map").AddComponent<MapScene>();
            map.mapViewController = view;
            var popup = MissionInfo<MissionPopup>(prefabs, "MissionPopup");
            // The snack and play time counters are children of PowerStock, so they show or hide
            // with powerStockHolder. For example, a value of 3 reads "snack time 3".
            popup.powerStockHolder = Build.Child(popup.gameObject, "PowerStock").transform;
            popup.snackTimeCounter = Build.Counter(popup.powerStockHolder.gameObject, "SnackTime", "snack time {0}");
            popup.playTimeCounter = Build.Counter(popup.powerStockHolder.gameObject, "PlayTime", "play time {0}");
            map.missionPopupPrefab = popup.gameObject;
            // The crazy popup uses the same MissionInfo base as the plain one, but takes a
            // star-score holder instead of the power stock.
            var crazy = MissionInfo<CrazyMissionPopup>(prefabs, "CrazyMissionPopup");
            crazy.starScoresHolder = Build.Child(crazy.gameObject, "StarScores").transform;
            // StarScore is built straight under the inactive holder, not inside the crazy popup,
            // so it stays a dormant prefab that the popup only references.
            var starScore = Build.Add<StarScoreUI>(prefabs, "StarScore");
            starScore.starsHolder = Stars(starScore.gameObject);
            starScore.coinsBonus = Build.Counter(starScore.gameObject, "Bonus", "+{0} coins");
            crazy.starScorePrefab = starScore.gameObject;
            map.crazyMissionPopupPrefab = crazy.gameObject;
            // Each of the three Stage members gets exactly one entry, named by its enum text and
            // placed at the given map position.
            map.stageLocations = new[]
            {
                Location(map.gameObject, Stage.Park, -300, -1000),
                Location(map.gameObject, Stage.Beach, 500, 0),
                Location(map.gameObject, Stage.Forest, -200, 1100),
            };

            MissionList(canvas, prefabs);
            SceneButton(canvas, "Central", "CentralScene");
            SceneButton(canvas, "Home", "HomeScene");
            // Wake activates only the objects made with Build.Root here, the canvas and the map.
            // The prefab holder is a plain Child with no parent, so it stays inactive and its
            // prefabs stay asleep.
            Build.Wake();
        }

        /// <summary>The mission hub: the mission list and the ways out.</summary>
        public static void Central()
        {
            GameObject canvas = Build.Canvas();
            GameObject prefabs = Build.Holder(null);
            Common();
            MissionList(canvas, prefabs);
            SceneButton(canvas, "Map", "MapScene");
            SceneButton(canvas, "Home", "HomeScene");
            Build.Wake();
        }

        static SceneTransition SceneButton(GameObject parent, string name, string scene)
        {
            var transition = Build.Add<SceneTransition>(parent, name);
            transition.scene = scene;
            // The Button sits on the SceneTransition's own object, so a click runs
            // PerformTransition toward the scene named here.
            transition.gameObject.AddComponent<Button>().onClick.AddListener(transition.PerformTransition);
            return transition;
        }

        /// <summary>A stage's spot on the map: a press opens the popup of the mission that MapScene puts on it.</summary>
        static MapScene.StageLocation Location(GameObject map, Stage stage, float x, float y)
        {
            var location = Build.Add<MapLocationBehaviour>(map, stage.ToString());
            // This sets the world position, not anchored UI coordinates; for example, Beach sits
            // at (500, 0).
            location.transform.position = new Vector3(x, y, 0);
            location.gameObject.AddComponent<PressGesture>();
            // The location's onClick is forwarded to a MissionOpener added to the same object,
            // next to the PressGesture.
            location.onClick.AddListener(location.gameObject.AddComponent<MissionOpener>().OpenPopup);
            return new MapScene.StageLocation { stage = stage, location = location };
        }

        /// <summary>
        /// A mission's number, stars, targets and wait. Play starts it once it is ready; while an ad can skip the
        /// wait, an ad button shows instead.
        /// </summary>
        static T MissionInfo<T>(GameObject prefabs, string name) where T : MissionPopup
        {
            // Build.Popup adds a Close button that calls popup.Close.
            var popup = Build.Popup<T>(prefabs, name);
            GameObject go = popup.gameObject;
            popup.missionNumber = Build.Counter(go, "Mission", "Mission {0}");
            popup.achievedStars = Stars(go);
            popup.collectibleTargetsHolder = Build.Child(go, "Targets").transform;
            // The target row is a prefab under the holder, named after the popup (for example
            // "MissionPopupTarget"). Its Icon child's Image is handed to an IconHolder.
            var target = Build.Counter(prefabs, name + "Target", "collect {0}");
            target.gameObject.AddComponent<IconHolder>().iconImage = Build.Add<Image>(target.gameObject, "Icon");
            popup.collectibleTargetPrefab = target.gameObject;
            popup.readyTimer = Timer(go);
            // The PlayScene transition is only added to the popup here; the Play button calls
            // StartPlaying rather than the transition.
            go.AddComponent<SceneTransition>().scene = "PlayScene";
            PlayNow(go, popup.readyTimer, Build.Animated(go, "Play", popup.StartPlaying));
            return popup;
        }

        static CountDownTimer Timer(GameObject parent)
        {
            var timer = Build.Label(parent, "Wait").gameObject.AddComponent<CountDownTimer>();
            // With 1, 5 and 9, this gives "ready in 01:05:09"; the two-field form gives "ready in
            // 05:09".
            timer.counterFormat = "ready in {0:D2}:{1:D2}:{2:D2}";
            timer.zeroHourFormat = "ready in {0:D2}:{1:D2}";
            return timer;
        }

        /// <summary>The play button, swapped for an ad button while an ad can skip the mission's wait.</summary>
        static void PlayNow(GameObject go, CountDownTimer timer, AnimatedButton play)
        {
            // PlayNowWithAd holds both the play button and the WatchAd button. Its Video
            // StateSwapper is a child of the ad button, and the ad wait range runs from 1 to 30.
            var ad = go.AddComponent<PlayNowWithAd>();
            ad.playButton = play;
            ad.readyTimer = timer;
            ad.adButton = Build.Button(go, "WatchAd", ad.PlayNow).gameObject;
            ad.videoAdSwapper = Build.Add<StateSwapper>(ad.adButton, "Video");
            ad.adWaitingTime = new MinMaxFloat(1, 30);
        }

        /// <summary>
        /// The mission list: a row per played mission (Submit takes its coins and experience once it has stars), the
        /// challenge button, then a row per new mission with its wait. A row's map button shows the mission's spot on
        /// the map and opens it there. The player's level shows with it, since submitting raises it.
        /// </summary>
        static void MissionList(GameObject canvas, GameObject prefabs)
        {
            LocationIcons icons = GameData.Locations();
            var list = Build.Add<PlayerMissionsUI>(canvas, "Missions");
            list.contentHolder = Build.Child(list.gameObject, "Content").AddComponent<RectTransform>();

            var submit = Row<MissionSubmitItem>(prefabs, "MissionSubmitItem", "Replay", icons);
            GameObject row = submit.gameObject;
            submit.starsHolder = Stars(row);
            submit.earnExpHolder = Build.Counter(row, "Exp", "+{0} exp");
            submit.earnCoinsHolder = Build.Counter(row, "Coins", "+{0} coins");
            submit.submitButton = Build.Animated(row, "Submit", submit.Submit);
            // The caption counter is a child of the Submit button, so mission 7 shows "Submit
            // mission 7" on the button itself.
            submit.missionNumberHolder = Build.Counter(submit.submitButton.gameObject, "SubmitCaption", "Submit mission {0}");
            submit.appCardOpener = Build.Opener<AppCardOpener>(row, "AppCard", ResultCard(prefabs, icons));
            submit.appCardOpener.onPopupOpened.AddListener(submit.OnShowAppCard);
            // Share calls CreateAppCard on the result-card opener. When the card opens,
            // OnShowAppCard runs, and when it closes, Share runs. The share icon is a
            // SpritesHolder under the Share button.
            submit.shareButtonHolder = Build.Icon(Build.Button(row, "Share", submit.appCardOpener.CreateAppCard).gameObject, "ShareIcon", GameData.Sprites());
            submit.appCardOpener.onPopupClosed.AddListener(submit.Share);
            // Reflection reaches the non-public instance field by its name. If the field is
            // renamed, GetField returns null and GetValue throws at runtime, not at compile time.
            var submitted = (UnityEngine.Events.UnityEvent)typeof(MissionSubmitItem)
                .GetField("onSubmitted", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(submit);
            submitted.AddListener(submit.Remove);
            list.missionSubmitPrefab = row;

            // The challenge row is a scene button kept in the prefab holder that leads to
            // ClubScene, with a caption label as its child.
            list.missionChallengePrefab = SceneButton(prefabs, "Challenge", "ClubScene").gameObject;
            Build.Label(list.missionChallengePrefab, "ChallengeCaption", "Challenge");

            var ready = Row<MissionNewItem>(prefabs, "MissionNewItem", "Start", icons);
            ready.missionNumberHolder = Build.Counter(ready.gameObject, "Mission", "Mission {0}");
            ready.readyTimer = Timer(ready.gameObject);
            // transform.Find looks for the child named "Start", which Row gave the map button at
            // 315. Renaming either one makes Find return null and GetComponent throw.
            PlayNow(ready.gameObject, ready.readyTimer, ready.transform.Find("Start").GetComponent<AnimatedButton>());
            list.missionNewPrefab = ready.gameObject;
            Ranking(canvas, prefabs);
        }

        /// <summary>What both rows show; the button shows the mission's spot on the map and opens it there.</summary>
        static T Row<T>(GameObject prefabs, string name, string mapButton, LocationIcons icons) where T : MissionListItem
        {
            var row = Build.Add<T>(prefabs, name);
            GameObject go = row.gameObject;
            row.locationIcons = icons;
            row.locationIconHolder = Build.Add<IconHolder>(go, "LocationIcon");
            row.locationIconHolder.iconImage = row.locationIconHolder.gameObject.AddComponent<Image>();
            row.locationText = Build.Label(go, "Location");
            row.difficultyText = Build.Label(go, "Difficulty");
            var map = go.AddComponent<SceneTransition>();
            map.scene = "MapScene";
            // UnityEvent calls listeners in the order they are added, so the row sets the map
            // location before the scene changes to MapScene.
            Build.Animated(go, mapButton, row.SetMapScenLocation, map.PerformTransition);
            return row;
        }

        static MissionResultAppCard ResultCard(GameObject prefabs, LocationIcons icons)
        {
            // The card repeats a row's location and difficulty fields and adds mission, stars,
            // experience and coins counters, plus the default Close button.
            var card = Build.Popup<MissionResultAppCard>(prefabs, "MissionResultAppCard");
            GameObject go = card.gameObject;
            card.missionCounter = Build.Counter(go, "Mission", "Mission {0}");
            card.missionStars = Stars(go);
            card.expCounter = Build.Counter(go, "Exp", "+{0} exp");
            card.coinsCounter = Build.Counter(go, "Coins", "+{0} coins");
            card.locationIcons = icons;
            card.locationHolder = Build.Add<IconHolder>(go, "LocationIcon");
            card.locationHolder.iconImage = card.locationHolder.gameObject.AddComponent<Image>();
            card.locationText = Build.Label(go, "Location");
            card.difficultyText = Build.Label(go, "Difficulty");
            return card;
        }

        /// <summary>The inspector's persistent call of a submitted row: Destroy(gameObject).</summary>
        static void Remove(this MissionSubmitItem row)
        {
            // Object here is UnityEngine.Object. Destroy removes the row at the end of the current
            // frame, not at once.
            Object.Destroy(row.gameObject);
        }
    }
}
