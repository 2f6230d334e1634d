/*
 * Writes the string picked by index, or defaultValue when the index is out of range, into text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class IndexTextHolder : IndexBaseHolder<string>
    {
        public Text text;

        protected override void ShowValue (string value)
        {
            text.text = value;    
        }
    }
}
