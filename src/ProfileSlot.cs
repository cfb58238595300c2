using UnityEngine;

/// <summary>
/// One slot of the profile selection: shows the race, level and save date SaveManager keeps for
/// its profile, or that the slot is empty.
/// </summary>
public class ProfileSlot : MonoBehaviour {

	public int mProfile;
	public UILabel mRace;
	public UILabel mLevel;
	public UILabel mSaveDate;

	void OnEnable() {
		SaveManager tSaver = GameManager.Instance().GetComponent<SaveManager>();
		string tRace = tSaver.GetProfileRace(mProfile);
		Debug.Log("Profile slot " + mProfile + ": " + tRace);
		if (tRace == string.Empty) {
			mRace.text = GUILoca.Text("Leer");
			mLevel.text = string.Empty;
			mSaveDate.text = string.Empty;
		} else {
			mRace.text = GUILoca.Text(tRace);
			mLevel.text = GUILoca.Text("Stufe") + " " + tSaver.GetProfileLevel(mProfile);
			mSaveDate.text = tSaver.GetProfileSaveDate(mProfile);
		}
	}
}
