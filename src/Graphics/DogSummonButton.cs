/*
 * Hides this button when a game starts on a mission of Crazy difficulty and leaves it as it is for
 * any other difficulty.
 */
using UnityEngine;
using IxroMex.Core;
using IxroMex.BackEnd;

namespace IxroMex.Graphics
{        
    public class DogSummonButton : MonoBehaviour
    {
        void OnEnable()
        {
            GameManager.instance.eventManager.onGameStart.AddListener(OnGameStart);
        }

        void OnDisable()
        {
            GameManager.instance.eventManager.onGameStart.RemoveListener(OnGameStart);
        }

        private void OnGameStart(object sender, System.EventArgs args)
        {
            if (GameManager.instance.progressManager.PlayingMission.mission.difficulty 
                                            == IxroMex.Config.MissionDifficulty.Crazy)
            {
                // Deactivating runs OnDisable, which removes this listener, so the button stays
                // hidden until something else reactivates it.
                gameObject.SetActive(false);
            }
        }
    }
}
