/*
 * Serializable UnityEvent subclasses, so that tile selection, item and decoration events can be
 * wired up in the inspector.
 */
using System;
using UnityEngine.Events;
using IxroMex.Core;

namespace IxroMex.Graphics
{
    [Serializable]
    public class TileSelectionEvent : UnityEvent<bool>
    {
    }

    [Serializable]
    public class TileItemEvent : UnityEvent<IItemAttachable, bool, ItemType>
    {
    }

    [Serializable]
    public class TileDecorationEvent : UnityEvent<TileDecoration, bool>
    {
    }
}
