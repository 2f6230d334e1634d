/*
 * Adds no members, so its rows keep the base ShowDogData, which does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class CompanionEmptyItem : CompanionListItem
    {

    }
}
