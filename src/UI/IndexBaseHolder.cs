/*
 * Maps an integer from IntHolder to an entry of values and hands that entry to ShowValue, which
 * subclasses use to display it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class IndexBaseHolder<T> : IntHolder
    {
        public T[] values;
        public T defaultValue;
        public bool hideDefault;

        protected override void UpdateValue (int index)
        {
            var value = defaultValue;
            // An index outside the array shows defaultValue; e.g. with three values, index 3 or -1
            // does so. hideDefault also hides the element first.
            if(index>=0 && index<values.Length)
                value = values[index];
            else if(hideDefault)
                HideValue();
            ShowValue(value);
        }

        protected virtual void ShowValue(T value)
        {
            
        }
        protected virtual void HideValue()
        {
            this.gameObject.SetActive(false);
        }

    }
}
