// Small working replacement of NGUI's inventory item kind, written from its callers: where an
// item is worn and the levels it comes in.
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Head,
        Body,
        Weapon,
        Shield
    }

    public int id;
    public Slot slot;
    public int minItemLevel;
    public int maxItemLevel;
}
