/// <summary>
/// Abstract base for world items: it holds a position, an experience threshold, capability flags, a
/// use count and a quality value, and leaves using, destroying, talking, degrading, storing and
/// unlocking to subclasses. The fields are filled either from typed arguments or from a 12-element
/// string record in the same order.
/// </summary>
public abstract class VRItem
{
    public VRItem(string name, float posX, float posY, float posZ, float requiredExperience, bool isInteractable, bool isStorable, bool isUsable,
        bool isDestroyable, bool isTalkable, int itemUses, int itemQuality)
    {
        Name = name;
        PosX = posX;
        PosY = posY;
        PosZ = posZ;
        RequiredExperience = requiredExperience;
        IsInteractable = isInteractable;
        IsStorable = isStorable;
        IsUsable = isUsable;
        IsDestroyable = isDestroyable;
        IsTalkable = isTalkable;
        ItemUses = itemUses;
        ItemQuality = itemQuality;
    }

    /// <summary>
    /// Expects attrs in the order name, x, y, z, required experience, five flags, uses, quality.
    /// Fewer than 12 entries throws IndexOutOfRangeException, and bad numeric text makes Parse
    /// throw FormatException. Floats parse with the current culture.
    /// </summary>
    public VRItem(string[] attrs)
    {
        Name = attrs[0];
        PosX = float.Parse(attrs[1]);
        PosY = float.Parse(attrs[2]);
        PosZ = float.Parse(attrs[3]);
        RequiredExperience = float.Parse(attrs[4]);
        // Only the exact text "True" gives true; "true", "1" or anything else gives false.
        IsInteractable = (attrs[5] == "True") ? true : false;
        IsStorable = (attrs[6] == "True") ? true : false;
        IsUsable = (attrs[7] == "True") ? true : false;
        IsDestroyable = (attrs[8] == "True") ? true : false;
        IsTalkable = (attrs[9] == "True") ? true : false;
        ItemUses = int.Parse(attrs[10]);
        ItemQuality = int.Parse(attrs[11]);
    }

    public string Name { get; set; }
    public float PosX { get; set; }
    public float PosY { get; set; }
    public float PosZ { get; set; }
    public float RequiredExperience { get; set; }
    public bool IsInteractable { get; set; } // Can we interact with the item?
    public bool IsStorable { get; set; } // Can we pick up the item?
    public bool IsUsable { get; set; } // Is the item usable?
    public bool IsDestroyable { get; set; } // Can we destroy the item?
    public bool IsTalkable { get; set; } // Can we talk to the item?
    public int ItemUses { get; set; } // the number of times we can use the item
    public int ItemQuality { get; set; }


    public abstract void UseItem();
    public abstract bool DestroyItem();
    public abstract void TalkToItem();
    public abstract int DegradeItemQuality();
    public abstract bool StoreItem();
    public abstract bool UnlockItem();

}
