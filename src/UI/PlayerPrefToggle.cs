/*
 * Keeps a Toggle's state in PlayerPrefs as 1 or 0 under prefKey and restores it at Start, treating
 * a missing key as off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class PlayerPrefToggle : MonoBehaviour
    {
        public string prefKey;
        public Toggle toggle;

        // Use this for initialization
        void Start()
        {
            if(toggle)
                toggle.isOn = PlayerPrefs.GetInt(prefKey, 0)==1;
        }

        public void OnValueChanged(bool enable)
        {
            if(enable)
                PlayerPrefs.SetInt(prefKey, 1);
            else
                PlayerPrefs.SetInt(prefKey, 0);
        }
    }
}
