/*
 * Stores an integer and passes it plus offset to UpdateValue for subclasses; e.g. with offset -1,
 * setting Value to 1 shows entry 0. Value returns the stored number without the offset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class IntHolder : MonoBehaviour
    {
        public int offset;

        protected int currentValue;

        public int Value
        {
            get {
                return currentValue;
            }
            set {
                currentValue = value;
                UpdateValue (value + offset);
            }
        }
        
        protected virtual void UpdateValue (int value)
        {
            
        }

      
    }
}
