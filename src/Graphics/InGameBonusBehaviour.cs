/*
 * Spawns a bonus visual after a match finishes. The finish event's bonus type is looked up in the
 * configured settings, and if that entry has a prefab, it is instantiated at the event position
 * after bonusDelay seconds, together with an item request to the game.
 */
using IxroMex.BackEnd;
using IxroMex.Core;
using Gamelogic.Extensions;
using UnityEngine;
using UnityEngine.Events;

using BonusItemType = IxroMex.Core.ItemType;

namespace IxroMex.Graphics
{
  public class InGameBonusBehaviour : MonoBehaviour
  {
    [System.Serializable]
    public sealed class BonusItemSetting
    {
      public BonusItemType itemType;

      public GameObject itemPrefab;
    }

    public BonusItemSetting[] bonusItemSettings;

    public float bonusDelay = 1f;

    private void OnEnable()
    {
      GameManager.instance.eventManager.onMatchingFinish.AddListener(OnMatchingFinish);
    }

    private void OnDisable()
    {
      GameManager.instance.eventManager.onMatchingFinish.RemoveListener(OnMatchingFinish);
    }

    private void OnMatchingFinish(object sender, System.EventArgs eventArgs)
    {
      MatchingAnimationEvent.FinishEvent data = (MatchingAnimationEvent.FinishEvent)eventArgs;

      BonusItemSetting setting = GetBonusItemSetting(data.bonusType);

      // A null bonus type matches no setting, so returning here also keeps bonusType.Value from
      // being read when it is null.
      if (setting == null)
      {
        return;
      }

      Debug.Log("InGameBonus " + data.bonusType.Value);

      GameObject prefab = setting.itemPrefab;

      if (prefab != null)
      {
        // The spawn and the item request both happen after the delay, and only when a prefab is
        // configured.
        this.Invoke(() =>
        {
          Instantiate(prefab, data.position, Quaternion.identity);

          Singleton<GamePlayManager>.Instance.game.AddItemRequest(new NoFaceItemRequest(1, 0));
        }, bonusDelay);
      }
    }

    private BonusItemSetting GetBonusItemSetting(BonusItemType? itemType)
    {
      // Returns the first setting with a matching type; any later duplicates are never used.
      foreach (BonusItemSetting setting in bonusItemSettings)
      {
        if (setting.itemType == itemType)
        {
          return setting;
        }
      }

      return null;
    }
  }
}
