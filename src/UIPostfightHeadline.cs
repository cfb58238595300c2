/*
 * Fills in the post-fight headline: the localized dungeon name and a victory or treasure label,
 * chosen by the UIPostfightState on the root object. After a battle, OnEnable enlarges and lowers
 * the victory label. Update then shrinks it back step by step and raises it as it goes, so the
 * label pops in. Awake stores the starting scale that Update shrinks back to.
 */
using UnityEngine;
using System;

public class UIPostfightHeadline : MonoBehaviour
{
	public UILabel mDungeonName;
	public UILabel mDungeonLevel;
	public UILabel mVictory;
	public GameManager mGameManager;
	public GUILoca mLoca;
	
	private Vector3 orig;
	private Vector3 origPos;
	
	private void Awake()
	{
		// Taken once in Awake, so every later enable shrinks back to the label's first scale
		// rather than to a scale left by an earlier run.
		orig = mVictory.transform.localScale;
		origPos = mVictory.transform.localPosition;
		Debug.Log("Saving orig transforms");
	}
	
	private void OnEnable()
	{		
		if(mGameManager == null)
		{
			mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}

		String lDungeonName = mGameManager.dungeon.dungeonName;

		if(mDungeonName != null)
		{
			// DungeonLoca is added on the first enable only; later enables reuse the same
			// component.
			if(GetComponent<DungeonLoca>() == null)
				gameObject.AddComponent<DungeonLoca>();
				
			mDungeonName.text = GetComponent<DungeonLoca>().Loca(lDungeonName);
		}
		
		if(mVictory != null)
		{
			//Sets Special text
			var lState = transform.root.GetComponent<UIPostfightState>();
			if(lState.state == UIPostfightState.PostFightState.AfterBattle)
			{
				mVictory.text = mLoca.LocaGui(GUILoca.GuiContent.Victorious);
				// If the stored x scale is 1, x becomes 3 here. Update removes 0.2 per frame, so
				// about ten frames bring it back and raise the label 2 per frame, undoing this
				// 20-unit drop.
				mVictory.transform.localScale = mVictory.transform.localScale + new Vector3(2, 2, 0);
				mVictory.transform.localPosition = mVictory.transform.localPosition - new Vector3(0, 20, 0);
			}
			else
			{
				mVictory.text = mLoca.LocaGui(GUILoca.GuiContent.Treasure);
			}
		}
	}

	private void Update()
	{
		// Shrinking stops once the x scale is no longer above the stored x scale.
		if (mVictory.transform.localScale.x > orig.x)
		{
			mVictory.transform.localScale = mVictory.transform.localScale - new Vector3(0.2f, 0.2f, 0);
			// Each shrink step moves the label up 2 units, which matches the 0.2 scale step to the
			// 2 and 20 offsets set in OnEnable.
			mVictory.transform.localPosition = mVictory.transform.localPosition + new Vector3(0, 2, 0);
		}
	}
}
