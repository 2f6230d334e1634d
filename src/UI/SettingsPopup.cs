/*
 * Popup whose Save writes the current PlayerPrefs values to disk.
 */
using UnityEngine;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class SettingsPopup : Popup
    {
        public void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
