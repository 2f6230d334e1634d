/*
 * Each frame, HomeScene compares the companions manager's active dog with the last one it saw,
 * dismisses or summons the dog when that changes, and shows a quit confirmation when Escape is
 * pressed. StartPlaying opens the dog chooser popup if there is no companion. Otherwise it goes to
 * PlayScene until tutorials are finished, then to MapScene. Awake fetches the SceneTransition and
 * PopupOpener components from the same object, and StartPlaying needs both.
 */
namespace IxroMex.Graphics {
    using BackEnd;
    using Gamelogic.Extensions;
    using Ricimi;
    using UI;
    using UnityEngine;
    using UnityEngine.Events;

    public class HomeScene : Singleton<HomeScene> {

        private SceneTransition sceneTransition;
        private PopupOpener dogChooserOpener;

        private DogData currentDog;

        private void Awake() {
            sceneTransition = GetComponent<SceneTransition>();
            dogChooserOpener = GetComponent<PopupOpener>();
        }

        #region Unity callbacks

        private void OnDisable() {
            // Save anything which we pressed the play button
            PlayerPrefs.Save();
        }

        private void Update() {
            var currentDog = GameManager.instance.companionsManager.companions.ActiveDog;
            // This reference comparison makes summon or dismiss run once per change, not every
            // frame. The cached field starts null, so the first frame with a dog summons it.
            if (this.currentDog != currentDog) {
                this.currentDog = currentDog;
                if (currentDog == null) {
                    GameManager.instance.companionsManager.DismissDog();
                } else {
                    GameManager.instance.companionsManager.SummonDog((dogAnimation) => {
                        // The summon callback may pass null, so Smile runs only on a real
                        // animation.
                        if (dogAnimation != null) {
                            dogAnimation.Smile();
                        }
                    });
                }
            }
            
            if (Input.GetKeyDown (KeyCode.Escape)) {
                PopupManager.ConfirmPopup("Oops, hold on...", "Are you sure to quit?", Application.Quit, null, "OK", "Cancel");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the game!
        /// </summary>
        public void StartPlaying() {
            var companions = GameManager.instance.companionsManager.companions;
            var progressManager = GameManager.instance.progressManager;
            if (!companions.HasCompanion) {
                dogChooserOpener.OpenPopup();
                return;
            }
            if (!progressManager.FinishedTutorials) {
                sceneTransition.PerformTransition("PlayScene");
            } else {
                sceneTransition.PerformTransition("MapScene");
            }
        }

        #endregion
    }
}
