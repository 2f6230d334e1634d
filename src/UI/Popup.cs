using UnityEngine;

namespace IxroMex.UI
{
    /// <summary>
    /// Base of every popup. PopupOpener opens it; Close releases it, tells the opener and removes
    /// it. Subclasses set up in InitPopup and hand back in ReleasePopup; the base keeps off Awake,
    /// Start and Update, which subclasses declare.
    /// </summary>
    public class Popup : MonoBehaviour
    {
        private PopupOpener opener;
        private bool closed;

        /// <summary>
        /// Runs after the opener's own InitPopup. The opener leaves the popup at zero scale, so it is
        /// shown at full scale here.
        /// </summary>
        public void Open(PopupOpener opener, GameObject canvas)
        {
            this.opener = opener;
            transform.localScale = Vector3.one;
            InitPopup();
        }

        /// <summary>
        /// Only the first call counts, so a reward is never released twice. Also invoked by name
        /// ("Close").
        /// </summary>
        public void Close()
        {
            if (closed)
            {
                return;
            }
            closed = true;

            ReleasePopup();
            if (opener != null)
            {
                opener.OnPopupClosed();
            }
            Destroy(gameObject);
        }

        protected virtual void InitPopup()
        {
        }

        protected virtual void ReleasePopup()
        {
        }
    }
}
