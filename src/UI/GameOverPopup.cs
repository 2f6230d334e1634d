/*
 * When the player quits, sends players who haven't finished the tutorials to the home scene
 * instead of the transition's set scene.
 */
using IxroMex.Graphics;
using Ricimi;
using UnityEngine;

namespace IxroMex.UI
{
    public class GameOverPopup : Popup
    {
        public SceneTransition quitSceneTransition;

        public void OnQuit()
        {
            if (!GameManager.instance.progressManager.FinishedTutorials)
            {
                quitSceneTransition.scene = "HomeScene";
            }
        }
    }
}
