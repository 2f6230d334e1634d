using UnityEngine.UI;

namespace IxroMex.UI
{
    /// <summary>
    /// The project's button: a Button that callers turn on and off through SetInteractable.
    /// </summary>
    public class AnimatedButton : Button
    {
        public void SetInteractable(bool value)
        {
            interactable = value;
        }
    }
}
