/*
 * Fills the end-of-dungeon screen's labels from GameManager state each time the object is enabled.
 * A retreat takes precedence over victory; otherwise the death text is shown with items secured or
 * lost depending on goblinEnsurance. GUILoca is added to this object lazily.
 */
using UnityEngine;

public class UIDungeonEndButton : MonoBehaviour {
  
  public UILabel mButtonLabel;
  public UILabel mDeadLabel;
  public UILabel mDescLabel;
  public GameManager mGameManager;
  private GUILoca loca;

  public void OnEnable(){
 	if(loca==null){
		loca = gameObject.AddComponent<GUILoca>();
	}	
	
	if(mGameManager== null){ 
      mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }
    
    if(mGameManager.PlayerRetreated) {
		mDeadLabel.text = loca.LocaGui(GUILoca.GuiContent.YouRetreated);
    	mDescLabel.text = loca.LocaGui(GUILoca.GuiContent.ItemsGot);
	}else if(mGameManager.PlayerVictorious) {
		mDeadLabel.text = loca.LocaGui(GUILoca.GuiContent.YouAreVictorious);
    	mDescLabel.text = loca.LocaGui(GUILoca.GuiContent.ItemsGot);
	}else{
		mDeadLabel.text = loca.LocaGui(GUILoca.GuiContent.YouAreDead);
		if (mGameManager.player.goblinEnsurance) {
			mDescLabel.text = loca.LocaGui(GUILoca.GuiContent.ItemsSecured);
		} else {
			mDescLabel.text = loca.LocaGui(GUILoca.GuiContent.ItemsLost);
		}
    }

    mButtonLabel.text = loca.LocaGui(GUILoca.GuiContent.LeaveDungeon);
	// With no pending items the description is cleared, overriding whichever text was chosen
	// above.
	if (mGameManager.player.GetNumPendingItems()<=0){
    	mDescLabel.text = string.Empty;
	}
  }
  
  private void ReDisplay(){
    OnEnable();
  }
}
