using UnityEngine;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script that show popup when not enough coins to buy upgrade.
    /// </summary>
    public class NotEnoughCoinsPopup : Popup
    {

    }
}
