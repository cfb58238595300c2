/// <summary>
/// Gear item for the pet slot, carrying hit-point and action-point regeneration rates.
/// </summary>
public class Pet : Gear
{
    public float hitPointRegen;
    public float actionPointRegen;
    new public GuiList.ItemType mSlot = GuiList.ItemType.pet;
}
