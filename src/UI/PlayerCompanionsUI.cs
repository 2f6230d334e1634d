/*
 * Builds the companions list once on Start: one active row per owned dog, then a single empty row.
 * All rows are cloned from prefabs into contentHolder, and the content height is sized to fit
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using Gamelogic;
using Gamelogic.Extensions;
using IxroMex.BackEnd;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class PlayerCompanionsUI : MonoBehaviour
    {
        public GameObject activeItemPrefab;
        public GameObject emptyItemPrefab;
        public Transform contentHolder;
        public float itemHeight = 400;

        private CompanionActiveItem activeItemScript;
        private CompanionListItem emptyItemScript;
        private ToggleGroup activeToggle;

        void Awake()
        {
            activeItemScript = activeItemPrefab.GetComponent<CompanionActiveItem>();
            emptyItemScript = emptyItemPrefab.GetComponent<CompanionListItem>();
        }

        void Start ()
        {
            ToggleGroup toggleGroup = GetComponent<ToggleGroup>();
            // The group is set on the prefab's toggle before cloning, so every cloned row's toggle
            // joins this ToggleGroup and at most one can be on.
            activeItemScript.activeToggle.group = toggleGroup;

            PlayerCompanions companions = GameManager.instance.companionsManager.companions;
            int numItems = 0;
            foreach (DogData companion in companions.Dogs)
            {
                activeItemScript.Instantiate(companion, contentHolder);
                numItems ++;
            }

            emptyItemScript.Instantiate(null, contentHolder);
            numItems ++;

            RectTransform contentRect = (RectTransform)contentHolder;
            // Height is the row count times itemHeight; three dogs plus the empty row at 400 give
            // 4 × 400 = 1600.
            contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, numItems * itemHeight);
        }
    }
}
