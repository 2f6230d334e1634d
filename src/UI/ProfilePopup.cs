using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Config;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script that shows player profile popup.
    /// </summary>
    public class ProfilePopup : Popup
    {
        public Text displayNameText;

        /// <summary>
        /// ShowProfile has no body, so this popup only shows what is set up in the editor.
        /// </summary>
        void Start()
        {
            ShowProfile();
        }

        public void ShowProfile()
        {
        }
    }
}
