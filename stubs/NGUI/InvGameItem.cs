// Small working replacement of NGUI's inventory game item, written from its callers: one item of
// a base item, with a quality and a level.
public class InvGameItem
{
    public enum Quality
    {
        Junk,
        Poor,
        Plain,
        Common,
        Fine,
        Good,
        Great,
        Rare,
        Superb,
        Epic,
        Mythic,
        Legendary
    }

    public int id;
    public Quality quality;
    public int itemLevel;
    public InvBaseItem baseItem;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }
}
