/*
 * Concrete VRItem with no behavior of its own: both constructors pass their arguments straight to
 * VRItem. Use and talk return at once, destroy, store and unlock report false, and degrading
 * quality returns 0.
 */
using UnityEngine;

public class VRItem_Generic : VRItem
{
    //Constructor
    public VRItem_Generic(string name, float posX, float posY, float posZ, float requiredExperience, bool isInteractable, bool isStorable, bool isUsable, bool isDestroyable, bool isTalkable, int itemUses, int itemQuality) : base(name, posX, posY, posZ, requiredExperience, isInteractable, isStorable, isUsable, isDestroyable, isTalkable, itemUses, itemQuality)
    {
    }
    public VRItem_Generic(string[] attrs) : base(attrs)
    {
    }

    public override void UseItem()
    {
        return;
    }
    public override bool DestroyItem()
    {
        return false;
    }
    public override void TalkToItem()
    {
        return;
    }
    public override int DegradeItemQuality()
    {
        return 0;
    }
    public override bool StoreItem()
    {
        return false;
    }
    public override bool UnlockItem()
    {
        return false;
    }
}
