/*
 * For mAttrib, returns mAmountPerCent/100 - 1 (150 gives 0.5) and mAmount; any other attribute
 * gets 1 and -1.
 */
using UnityEngine;

public class BuffOnAttribute : MonoBehaviour 
{
	
	public GuiList.Attrib mAttrib = GuiList.Attrib.Ruestung;
	public float mAmount;
	public float mAmountPerCent = 100;
	
	
	public float[] OnAttribute(GuiList.Attrib pAttrib)
	{ 
		float[] buffedAttrib = new float[2];
		buffedAttrib[0] = 1; //PERCENT CHANGE
		buffedAttrib[1] = -1; // VALUE CHANGE
		if(pAttrib == mAttrib)
		{
			buffedAttrib[0] = mAmountPerCent/100 -1;
			buffedAttrib[1] = mAmount;
		}
		return buffedAttrib;
	}
}
