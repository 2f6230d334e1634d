/*
 * Drives a loading popup's progress bar. When unknownProgress is set, Start gives the bar a 0–100
 * range with no smoothing. Update then bounces the value back and forth between those limits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script for showing loading progress.
    /// </summary>
    public class LoadingPopup : Popup
    {
        public Text statusText;
        public ProgressBar progressBar;
        public bool unknownProgress;
        public float unknownProgressAnimationSpeed = 1f;

        /// <summary>
        /// Either +1 or -1, and flipped at each limit of the bar.
        /// </summary>
        int progressAnimationDirection = 1;

        void Start()
        {
            if ( unknownProgress )
            {
                progressBar.minValue = 0;
                progressBar.maxValue = 100;
                progressBar.initValue = 0;
                progressBar.changeAnimationSmooth = 0;
            }
        }

        void Update()
        {
            if ( unknownProgress )
            {
                // Moves by the speed once per frame. With speed 1 the bar crosses 0 to 100 in
                // about 100 frames, so the pace depends on frame rate.
                progressBar.Value += (progressAnimationDirection * unknownProgressAnimationSpeed);

                // For example, once the value reaches 100 the direction becomes -1 and it counts
                // down until reaching 0, where it flips again.
                if ( progressBar.Value >= progressBar.maxValue || progressBar.Value <= progressBar.minValue )
                {
                    progressAnimationDirection = -progressAnimationDirection;
                }
            }
        }
    }
}
