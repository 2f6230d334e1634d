/*
 * Eases a ScrollRect's normalized position, vertical or horizontal, toward a target; after
 * actionDelay it runs a one-off callback and the onScrollComplete event. A new ScrollTo stops any
 * scroll in progress and starts again from the current position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace IxroMex.UI
{
    public class ScrollToAnimation : MonoBehaviour
    {
        public float changeEpsilon = 0.01f;
        public ScrollRect scrollRect;
        public bool verticalScroll;
        public float changeAnimationSmooth;
        public UnityEvent onScrollComplete = new UnityEvent();
        public float actionDelay;

        UnityAction scrollCompleteAction;

        public void ScrollTo(float position, UnityAction callback)
        {
            // The callback runs once, when this scroll completes.
            scrollCompleteAction = callback;
            ScrollTo(position);
        }

        public void ScrollTo(float position)
        {
            // A stopped scroll never reaches its callback, and the stored callback is kept, so a
            // following ScrollTo(position) without a callback still runs it when that scroll ends.
            StopAllCoroutines();
            StartCoroutine(ScrollRountine(position));
        }

        IEnumerator ScrollRountine(float target)
        {
            var position = verticalScroll ? scrollRect.verticalNormalizedPosition : scrollRect.horizontalNormalizedPosition;

            while (Mathf.Abs(position - target) > changeEpsilon)
            {
                // E.g. smooth 10 at 60 fps covers about 17% of the remaining distance per frame;
                // the loop stops within changeEpsilon, so the position may rest just short of the
                // target.
                position = Mathf.Lerp(position, target, Time.deltaTime * changeAnimationSmooth);

                if (verticalScroll)
                {
                    scrollRect.verticalNormalizedPosition = position;
                }
                else 
                {
                    scrollRect.horizontalNormalizedPosition = position;
                }
                yield return null;
            }

            yield return new WaitForSeconds(actionDelay);

            // Cleared before the call, so a callback that starts another scroll with its own
            // callback keeps that new callback.
            UnityAction completeAction = scrollCompleteAction;
            scrollCompleteAction = null;
            if (completeAction != null)
                completeAction();

            onScrollComplete.Invoke();

            yield return null;
        }
    }
}
