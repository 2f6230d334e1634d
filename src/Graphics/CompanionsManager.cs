using System;
using Gamelogic.Extensions;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.UI;
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Owns the player's dogs. It summons and dismisses the on-screen dog (an ActiveDog made in the
    /// current scene), opens dog dialogs, and buys and switches dogs.
    /// </summary>
    public class CompanionsManager : MonoBehaviour
    {
        public PlayerCompanions companions;
        /// <summary>
        /// Makes the ActiveDog prefab in the current scene, so the dog goes with the scene.
        /// </summary>
        public GameObjectInitiator activeDogInitiator;
        public DogDialogOpener dialogOpener;

        private ActiveDog activeDog;
        private DogData activeDogData;
        private bool dogArrived;

        public void Load()
        {
            companions = new PlayerCompanions();
            companions.Load();
        }

        /// <summary>
        /// onSummoned runs once the active dog has run in, at once if it is already there, and with null
        /// when the player has no dog. A dog shown for another companion is sent away and the active one
        /// comes instead.
        /// </summary>
        public void SummonDog(UnityAction<DogNPCAnimation> onSummoned)
        {
            DogData dog = companions.ActiveDog;
            if (dog == null)
            {
                if (onSummoned != null)
                {
                    onSummoned(null);
                }
                return;
            }

            if (activeDog != null && !dog.Equals(activeDogData))
            {
                DismissDog();
            }

            if (activeDog == null)
            {
                activeDog = activeDogInitiator.CreateObject<ActiveDog>();
                activeDogData = dog;
                dogArrived = false;
                activeDog.onDogSummoned = dogAnimation => dogArrived = true;
            }

            if (onSummoned == null)
            {
                return;
            }
            if (dogArrived)
            {
                onSummoned(activeDog.dogAnimation);
            }
            else
            {
                activeDog.onDogSummoned += onSummoned;
            }
        }

        /// <summary>
        /// The dog runs off and is removed when it is gone. Does nothing when no dog is shown.
        /// </summary>
        public void DismissDog()
        {
            if (activeDog == null)
            {
                return;
            }
            ActiveDog dog = activeDog;
            activeDog = null;
            dog.onDogDismissed = () => Destroy(dog.gameObject);
            dog.Dismiss();
        }

        /// <summary>
        /// The dialog popup summons the dog itself. A running match is paused while it shows, with the
        /// reason "CompanionsManager", and resumed when it closes; then a dog that the dialog brought is
        /// dismissed and onClosed runs.
        /// </summary>
        public void OpenDialog(DogDialog dialog, UnityAction onClosed)
        {
            GameEventManager eventManager = GameManager.instance.eventManager;
            bool pause = MatchRunning();
            bool dogShown = activeDog != null;

            if (pause)
            {
                eventManager.OnGamePause(this, new GamePauseEvent("CompanionsManager"));
            }

            UnityAction closed = null;
            closed = () =>
            {
                dialogOpener.onPopupClosed.RemoveListener(closed);
                if (!dogShown)
                {
                    DismissDog();
                }
                if (pause)
                {
                    eventManager.OnGameResume(this, new GameResumeEvent());
                }
                if (onClosed != null)
                {
                    onClosed();
                }
            };
            dialogOpener.onPopupClosed.AddListener(closed);

            dialogOpener.dialog = dialog;
            dialogOpener.OpenPopup();
        }

        public bool SwitchDog(DogData dog)
        {
            return companions.SwitchDog(dog);
        }

        /// <summary>
        /// Pays the price in the given currency and adds the dog, with a new id, to the player's dogs.
        /// The active dog stays as it was.
        /// </summary>
        public void BuyDog(DogData dog, ItemType currency, int price)
        {
            PlayerManager playerManager = GameManager.instance.playerManager;
            playerManager.UpdateInventory(currency, -price);
            playerManager.playerData.Save();

            dog.id = Guid.NewGuid().ToString();
            companions.AddDog(dog);
            companions.Save();
        }

        /// <summary>
        /// A match runs while the play scene has started its game and its clock is not paused, so no
        /// pause is sent before the game starts, after it ends or while another popup holds it.
        /// </summary>
        private static bool MatchRunning()
        {
            GamePlayManager playManager = Singleton<GamePlayManager>.Instance;
            return playManager != null && playManager.game != null && !playManager.levelConfig.levelCompletion.IsPause;
        }
    }
}
