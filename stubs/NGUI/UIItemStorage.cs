// Small working replacement of NGUI's item storage, written from its callers: one item an index.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour
{
    readonly Dictionary<int, InvGameItem> mItems = new Dictionary<int, InvGameItem>();

    public InvGameItem GetItem(int index)
    {
        InvGameItem item;
        mItems.TryGetValue(index, out item);
        return item;
    }

    /// <summary>
    /// Puts the item at the index and returns what was there.
    /// </summary>
    public InvGameItem Replace(int index, InvGameItem item)
    {
        InvGameItem previous = GetItem(index);
        mItems[index] = item;
        return previous;
    }
}
