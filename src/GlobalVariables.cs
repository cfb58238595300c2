using System.Text;
using UnityEngine;

/// <summary>
/// A name-value store for story flags in parallel arrays; only the first editorLength slots count
/// as in use.
/// </summary>
public class GlobalVariables : MonoBehaviour 
{
	[SerializeField]
	private string[] globalName;
	[SerializeField]
	private string[] globalValue;
	[SerializeField]
	private int editorLength;
	
	public string[] GlobalName
	{
		get{return globalName;}
		set{globalName = value;}
	}
	
	public string[] GlobalValue
	{
		get{return globalValue;}
		set{globalValue = value;}
	}
	public int EditorLength
	{
		get{return editorLength;}
		set{editorLength = value;}
	}
	#region Immediates
	//METHODS
	//Save 	sets globals as profilized playerpref strings, uinsg the index of the array that holds them, according to their used length
	public void SaveGlobals()
	{
		
		int storedReal = 0;
		// Empty names are skipped and their keys deleted, so saved indices can have gaps while
		// NumberOfGlobals counts only stored pairs.
		for (int i = 0; i < editorLength; i++)
		{
		
		if (!string.IsNullOrEmpty(globalName[i]))
		{
			PlayerPrefs.SetString("Profile" + GameManager.profile + "GlobalName" + i, globalName[i]);
			PlayerPrefs.SetString("Profile" + GameManager.profile + "GlobalValue" + i, globalValue[i]);
			storedReal++;
		}
		else
		{
			PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "GlobalName" + i);
			PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "GlobalValue" + i);
		}
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "NumberOfGlobals", storedReal);
	}
	
	//Load 	gets globals according to previously saved index in amount from a PlayerPrefs
	public void LoadGlobals()
	{
		if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "NumberOfGlobals"))
			editorLength = PlayerPrefs.GetInt("Profile" + GameManager.profile + "NumberOfGlobals");
		else 
			editorLength = 0;
		
		// Adds 100 spare slots for CreateNewGlobal, which grows the arrays when they are full.
		globalName = new string[editorLength + 100];
		globalValue = new string[editorLength + 100];
		
		// Scans every slot because saved indices can be gappy, e.g. 3 stored over indices 0, 2 and
		// 5; editorLength then ends after the last one found, here 6.
		for (int i = 0; i <  globalName.Length; i++)
		{
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "GlobalName" + i))
			{
					editorLength = i + 1;
					globalName[i] = (PlayerPrefs.GetString("Profile" + GameManager.profile + "GlobalName" + i));
					if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "GlobalValue" + i))
					globalValue[i] = PlayerPrefs.GetString("Profile" + GameManager.profile + "GlobalValue" + i);
					else globalValue[i] = string.Empty;
			}
		}
	}
	//Reset globals. Uses the current length
	public void ResetGlobals()
	{
		// Deletes the keys below editorLength, which LoadGlobals sets past the last saved index.
		for (int i = 0; i < editorLength; i++)
		{
		PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "GlobalName" + i);
		PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "GlobalValue" + i);
		}
		PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "NumberOfGlobals");
		globalName = new string[100];
		globalValue = new string[100];
		editorLength = 0;
	}
	#endregion
	#region Getters & Setters & Appenders
	
	public string GetGlobal(string pName)
	{
		
		// Unknown names return an empty string, which matches a conditionValue of "".
		for (int i = 0; i < editorLength; i++)
		{
			if(pName == globalName[i])
			return globalValue[i];
			
		}
		return string.Empty;
	}
	
	//explicit set value
	public void SetGlobal(string pName, string pValue)
	{
		
		bool found = false;
		// Updates every match, so duplicate names all receive the value.
		for (int i = 0; i < editorLength; i++)
		{
			if (pName == globalName[i])
			{
				globalValue[i] = pValue;
				found = true;
			}
		}
		if (!found)
			CreateNewGlobal(pName, pValue);
			
			
	}
	
	public bool HasGlobal(string pName)
	{
		bool found = false;
		for (int i = 0; i < editorLength; i++)
		{
			if (globalName[i] == pName)
			{
				found = true;
			}
		}
		return found;
	}
	
	//wrapper for new ones
	public void CreateNewGlobal(string pName, string pValue)
	{
		// Appends without checking for an existing name; full arrays get 100 more slots.
		if (editorLength >= globalName.Length)
		{
			System.Array.Resize(ref globalName, editorLength + 100);
			System.Array.Resize(ref globalValue, editorLength + 100);
		}
		globalName[editorLength] = pName;
		globalValue[editorLength] = pValue;
		editorLength++;
	}
	
	//erase value
	public void RemoveGlobal(string pName)
	{
		// Clears the slot in place without shrinking editorLength; SaveGlobals later drops it.
		for (int i = 0; i < editorLength; i++)
		{
		if (globalName[i] == pName)
			 {
				 globalName[i] = string.Empty;
				 globalValue[i] = string.Empty;
			 }
		}
	}
	#endregion
}
