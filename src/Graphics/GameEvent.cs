using System;
using UnityEngine.Events;

namespace IxroMex.Graphics
{
    /// <summary>
    /// A game-wide event. Listeners take the sender and the event's arguments, and cast the arguments
    /// to the class that the event carries.
    /// </summary>
    [Serializable]
    public class GameEvent : UnityEvent<object, EventArgs>
    {
    }
}
