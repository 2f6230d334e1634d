/*
 * Plays a queue of subtitles spoken by the summoned dog. Start summons the dog and runs
 * DialogRoutine only once the dog arrives, so SetDialog must fill the queue before then. For each
 * subtitle, the dog talks for its duration while the content and headline show, and then the
 * routine waits out its delay. A subtitle with no delay pauses at the next button until
 * ResumeDialog restarts the routine. When the queue empties, the close button takes the next
 * button's place.
 */
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using Gamelogic.Extensions;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class DogDialogPopup : Popup
    {
        public Animator calloutAnimator;
        public Text headlineText;
        public GameObjectInitiator contentInitiator;
        public AnimationToggle nextButtonHidden;
        public AnimationToggle closeButtonHidden;

        public float runAnimationSpeed = 1.5f;
        public float runAnimationTime = 2f;

        private Queue<DogDialog.SubTitle> dialogs;

        private DogNPCAnimation dogAnimation;

        private string defaultHeadline;

        private void Start()
        {
            var companions = GameManager.instance.companionsManager;

            companions.SummonDog(dogAnimation => {
                this.dogAnimation = dogAnimation;

                dogAnimation.Smile();

                StartCoroutine(DialogRoutine());
            });
        }

        public void SetDialog(string headline, IEnumerable<DogDialog.SubTitle> dialogs) 
        {
            this.dialogs = new Queue<DogDialog.SubTitle>(dialogs);
            headlineText.text = headline;
            defaultHeadline = headline;
        }

        public void ResumeDialog() 
        {
            StartCoroutine(DialogRoutine());
        }

        private IEnumerator DialogRoutine()
        {
            while (dialogs.Count > 0)
            {
                var dialog = dialogs.Dequeue();

                if (!calloutAnimator.GetBool("Show"))
                {
                    calloutAnimator.SetBool("Show", true);
                }

                // delay if callout animated
                yield return new WaitForSeconds(0.3f);

                contentInitiator.objectPrefab = dialog.contentPrefab;
                contentInitiator.CreateOrReplace();
                // A null or empty headline falls back to the one given to SetDialog.
                headlineText.text = dialog.headline != null && dialog.headline.Length > 0 ? dialog.headline : defaultHeadline;

                HideButton(nextButtonHidden);

                dogAnimation.Talk();
                yield return new WaitForSeconds(dialog.duration);

                dogAnimation.Smile();

                // A delay of zero or less, with subtitles still queued, stops the loop and waits
                // for the player. After the last subtitle no button is needed, so the loop just
                // ends.
                if (dialog.delay <= 0 && dialogs.Count > 0)
                {
                    ShowButton(nextButtonHidden);
                    break;
                }

                yield return new WaitForSeconds(dialog.delay);
            }

            // This is reached both after the last subtitle and after a break, and the queue count
            // tells the two apart.
            if (dialogs.Count == 0) 
            {
                HideButton(nextButtonHidden);
                ShowButton(closeButtonHidden);
            }

            yield return null;
        }

        private void ShowButton(AnimationToggle buttonHidden)
        {
            // An inactive button is switched on rather than animated. An active one has its hidden
            // toggle cleared.
            if (!buttonHidden.gameObject.activeSelf)
            {
                buttonHidden.gameObject.SetActive(true);
            }
            else
            {
                buttonHidden.Set(false);
            }
        }

        private void HideButton(AnimationToggle buttonHidden)
        {
            // Inactive buttons are left alone because they are not shown anyway.
            if (buttonHidden.gameObject.activeSelf)
            {
                buttonHidden.Set(true);
            }
        }
    }
}
