/*
 * Closes the nearest Popup on this object or its parents, and does nothing if there is none.
 */
using UnityEngine;

namespace IxroMex.UI
{
	/// <summary>
	/// Popup close script.
	/// </summary>
    public class PopupClose : MonoBehaviour
    {
        public void ClosePopup()
        {
            var popup = GetComponentInParent<Popup>();

            if ( popup )
            {
                popup.Close();
            }    
        }
    }
}
