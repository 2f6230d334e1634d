/*
 * Keeps the last values passed to SetText and formats them into a Text with textFormat. It formats
 * again at Start, so values set before the Text is found still appear.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class FormatTextHolder : MonoBehaviour
    {
        [Multiline]
        public string textFormat="{0}";
        public Text text;

        object[] currentValues;

        public void SetText(params object[] values)
        {
            currentValues = values;
            UpdateText();
        }

        void Start()
        {
            if (text == null)
                text = GetComponent<Text>();
            UpdateText();
        }

        void UpdateText()
        {
            // Nothing is written until SetText has been called, so the Text keeps its authored
            // content until then.
            if(currentValues!=null && text!=null)
                text.text = string.Format(textFormat, currentValues);
        }
    }
}
