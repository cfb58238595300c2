/*
 * Tracks a stack of one consumable item. Using, selling or losing pending units lowers
 * mAmountofConsumables, and each of those paths detaches and destroys the object once the count
 * reaches zero or below. A potion restores a percentage of the player's maximum stat, then current
 * health and mana are saved to PlayerPrefs. The gold value is looked up by potion kind from the
 * GameManager's GoldStats.
 */
using UnityEngine;

public class Consumable : Item
{    	
    public enum UseEffect
	{ plusHP,
		plusAP,
		plusAuHP,
		plusXP,
		plusMana
	}
	
    public int mAmountofConsumables = 1;
    /// <summary>
    /// Units marked for later removal by LosePendingConsumables; Sell also lowers this count.
    /// </summary>
    public int mAmountofLoseableConsumables;
    public int mAmountInPercent;
    public GUILoca.GuiContent mKindOfPotion;
    public Consumable.UseEffect mUseEffect;
	
	public void LosePendingConsumables()
	{
		mAmountofConsumables -= mAmountofLoseableConsumables;
        mAmountofLoseableConsumables = 0;
		if (mAmountofConsumables <= 0)
		{
			// Unparenting takes the item out of its parent's children at once, since Destroy only
			// takes effect at the end of the frame.
			transform.parent = null;
			Destroy(gameObject);
		}
	}
	

	public void Sell(int amount) 
	{
		mAmountofConsumables -= amount;
		
		if (mAmountofLoseableConsumables > 0)
		{
			// Sold units are taken from the pending ones first. For example, with 3 pending,
			// selling 4 gives -1, which is clamped to 0.
			mAmountofLoseableConsumables -= amount;
			if(mAmountofLoseableConsumables < 0)
			{
				mAmountofLoseableConsumables = 0;	
			}
		}

        if (mAmountofConsumables <= 0)
        {
			transform.parent = null;
            Destroy(gameObject);
        }
	}
	
	public void UsePotion()
	{
		GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		Player player = gameManager.Player;

		switch (mUseEffect)
		{
			case UseEffect.plusHP:
				// Restores percent of the maximum plus one, truncated. Max HP 120 at 25% gives 30
				// + 1 = 31, and 0% still gives 1.
				player.Heal((int)((float)player.GetMaxHP() * mAmountInPercent / 100f) + 1);
				break;
			case UseEffect.plusMana:
				player.RestoreMana((int)((float)player.totalManaPoints() * mAmountInPercent / 100f) + 1);
				break;
			case UseEffect.plusAP:
				player.AddActionPoints((int)((float)player.maxActionPoints * mAmountInPercent / 100f) + 1);
				break;
			case UseEffect.plusXP:
				break;
			
		case UseEffect.plusAuHP:
				player.Heal((int)((float)player.GetMaxHP() * mAmountInPercent / 100f) + 1);
				player.RestoreMana((int)((float)player.totalManaPoints() * mAmountInPercent / 100f) + 1);
				break;
		}

		// Health and mana are saved after every use, whatever the effect.
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerHealth", player.HPNow);	
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMana", player.ManaNow);
		
		mAmountofConsumables --;
		
		if (mAmountofConsumables <= 0)
		{
			transform.parent = null;
			Destroy(gameObject);
		}
	}
	
	
	public override int getGoldValue()
	{
		GoldStats gs = GameObject.Find("GameManager").GetComponent<GoldStats>();
		int ret = 0;
					// Potion kinds not listed here leave the value at 0.
					switch(mKindOfPotion)
					{
						case GUILoca.GuiContent.PotionEnergy1:
							ret = (int)gs.PotionAP1Price();
						break;
						
						case GUILoca.GuiContent.PotionEnergy2:
							ret = (int)gs.PotionAP2Price();
						break;
						
						case GUILoca.GuiContent.PotionEnergy3:
							ret = (int)gs.PotionAP3Price();
						break;
						
						
						case GUILoca.GuiContent.PotionHeal1:
							ret = (int)gs.PotionHP1Price();
						break;
						
						case GUILoca.GuiContent.PotionHeal2:
							ret = (int)gs.PotionHP2Price();
						break;
						
						case GUILoca.GuiContent.PotionHeal3:
							ret = (int)gs.PotionHP3Price();
						break;
						
						
						case GUILoca.GuiContent.PotionMana1:
							ret = (int)gs.PotionMana1Price();
						break;
						
						case GUILoca.GuiContent.PotionMana2:
							ret = (int)gs.PotionMana2Price();
						break;
						
						case GUILoca.GuiContent.PotionMana3:
							ret = (int)gs.PotionMana3Price();
						break;
						
						case GUILoca.GuiContent.PotionGod:
							ret = (int)gs.PotionGodPrice();
						break;	
						

					}
		return ret;
	}
}
