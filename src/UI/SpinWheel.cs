/*
 * Spins a prize wheel. Spin draws a bonus index, swaps in a gift box draw when that entry is a
 * BonusItem, finds the wheel slot listing that index, and computes how far to turn. A coroutine
 * then animates the rotation along AnimationCurve and, after itemDelayTime, raises onBonus with
 * the prize and the slot's gift box value. A Spin call during the rotation is ignored.
 */
using UnityEngine;
using System;
using System.Collections;
using Gamelogic;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using IxroMex.Config;
using IxroMex.Core;
using UnityEngine.Events;

namespace IxroMex.UI
{
    public class SpinWheel : MonoBehaviour
    {
        [Serializable]
        public class BonusEvent : UnityEvent<BonusGenerator.BonusSetting, int>
        {
        }

        [Serializable]
        public sealed class BonusItem 
        {
            public int bonusIndex;
            public int giftBox;
        }

        public BonusGenerator bonusGenerator;
        public BonusGenerator giftboxBonusGenerator;

        public BonusItem[] bonusItems;
        public float rotationTime = 3.0f;
        public float itemDelayTime = 1.0f;
        public AnimationCurve AnimationCurve;

        public BonusEvent onBonus = new BonusEvent();

        bool m_spinning;
        int lastItemIndex;
        BonusGenerator.BonusSetting bonus;
        int fromGiftBox;

        public void Spin()
        {
            if (m_spinning)
            {
                return;
            }

            int index = bonusGenerator.GetIndexGenerator().Next();
            BonusGenerator.BonusSetting setting = bonusGenerator.bonusSettings[index];
            if (setting.itemType == ItemType.BonusItem)
            {
                // The wheel still lands on the slot for the original index; only the granted
                // setting changes.
                setting = giftboxBonusGenerator.GetGenerator().Next();
            }

            float maxAngle = 0;
            for (int i = 0; i < bonusItems.Length; i ++)
            {
                if (bonusItems[i].bonusIndex == index)
                {
                    fromGiftBox = bonusItems[i].giftBox;
                    // Turns one full circle plus the slot distance. With 8 slots of 45°, going
                    // from slot 2 to slot 6 gives 360 + 4 × 45 = 540; going from slot 5 to slot 2
                    // gives 225, which the check below raises to 585.
                    maxAngle = 360 + (i - lastItemIndex) * (360f/bonusItems.Length);
                    lastItemIndex = i;
                    break;
                }
            }

            // If no slot lists the index, maxAngle is still 0 and becomes one full turn, and
            // fromGiftBox keeps its previous value.
            if (maxAngle < 360)
            {
                maxAngle += 360;
            }

            StartCoroutine(DoSpin(maxAngle, setting, fromGiftBox));
        }

        private IEnumerator DoSpin(float maxAngle, BonusGenerator.BonusSetting bonus, int fromGiftBox)
        {
            m_spinning = true;
            float timer = 0f;
            float startAngle = transform.eulerAngles.z;

            while(timer < rotationTime)
            {
                float angle = AnimationCurve.Evaluate(timer / rotationTime) * maxAngle;
                transform.eulerAngles = new Vector3(0, 0, angle + startAngle);
                timer += Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }

            transform.eulerAngles = new Vector3(0, 0, maxAngle + startAngle);
    
            // Spinning is cleared before the delay, so a new Spin can start before onBonus fires.
            m_spinning = false;

            yield return new WaitForSeconds(itemDelayTime);
            onBonus.Invoke(bonus, fromGiftBox);
        }
    }
}
