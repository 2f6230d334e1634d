/*
 * Fills a newly opened dialog popup with this opener's subtitles, headed by the active dog's name
 * plus a colon, so a dog named Rex gives "Rex:".
 */
using IxroMex.Config;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class DogDialogOpener : PopupOpener
    {
        public DogDialog dialog;

        protected override void InitPopup(GameObject popup)
        {
            DogDialogPopup popupScript = popup.GetComponent<DogDialogPopup>();
            string dogName = GameManager.instance.ActiveDog.name + ":";
            popupScript.SetDialog(dogName, dialog.subtitles);
        }
    }
}
