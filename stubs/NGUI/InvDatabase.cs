// Small working replacement of NGUI's item database, written from its callers: the databases the
// scene holds, each with its items.
using System.Collections.Generic;

public class InvDatabase
{
    public static List<InvDatabase> list = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    /// <summary>
    /// The item with that id in any database, or null when none has it.
    /// </summary>
    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase database in list)
        {
            InvBaseItem item = database.items.Find(candidate => candidate.id == id);
            if (item != null) return item;
        }
        return null;
    }
}
