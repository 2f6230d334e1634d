/*
 * At Start, writes the application's version into a Text through format, using the Text on the
 * same object when none is assigned and doing nothing if there is neither.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class CurrentVersionText : MonoBehaviour
    {
        public Text text;
        public string format = "Version {0}";

        // Use this for initialization
        void Start()
        {
            if (!text)
                text = GetComponent<Text>();
            if(text)
                text.text = string.Format(format, Application.version);
        }
    }
}
