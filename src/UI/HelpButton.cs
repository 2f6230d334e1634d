/*
 * Opens the help dialog through the companions manager and, in the callback given to OpenDialog,
 * resumes the game without reusing the last choice.
 */
using UnityEngine;
using UnityEngine.Events;
using IxroMex.Config;
using IxroMex.Graphics;


namespace IxroMex.UI {
    // Use this handler to show help dialog
    public class HelpButton : MonoBehaviour {
        public DogDialog helpDialog;

        public void ShowHelp() {
            var gameManager = GameManager.instance;
            gameManager.companionsManager.OpenDialog(helpDialog, () => {
                gameManager.eventManager.OnGameResume(this,
                    new GameResumeEvent(resumeWithLastChoice: false));
            });
        }
    }
}
