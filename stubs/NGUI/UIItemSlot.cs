// Small working replacement of NGUI's item slot, written from its callers: a slot shows an item
// and swaps it with the one in the player's hand when clicked.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
    /// <summary>
    /// The item in the player's hand, between two clicks.
    /// </summary>
    public static InvGameItem draggedItem;

    protected abstract InvGameItem observedItem { get; }

    /// <summary>
    /// Puts the item in the slot and returns what was there.
    /// </summary>
    protected abstract InvGameItem Replace(InvGameItem item);

    /// <summary>
    /// With nothing in hand, a click takes the slot's item; with an item in hand, it puts it in and
    /// takes what was there.
    /// </summary>
    protected void OnClick()
    {
        if (draggedItem != null) draggedItem = Replace(draggedItem);
        else if (observedItem != null) draggedItem = Replace(null);
    }
}
