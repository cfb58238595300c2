/*
 * Tracks achievement progress per player profile in PlayerPrefs, under keys built from "Profile",
 * the profile, a prefix and the achievement id. Progress is stored under the "Achievement" key,
 * and a granted flag under the "AchievementAchieved" key, where 1 means granted. The Achievement
 * components mirror these values as scoreValue and achieved. Callers reach the manager through
 * Instance(), which is set in Awake. They mostly drive it through IncrementAchievement, which
 * updates the stored value, pushes it to Steam when an interface exists, and triggers granting
 * once progress reaches maxValue. Lookups by id are linear scans over the achievements array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;




/// <summary>
/// Orders achievements by comparing their title entries, so equal titles compare as 0.
/// </summary>
public class Achievement : MonoBehaviour , IComparable<Achievement>
{
    public string id;
    public string[] requirements;
    /// <summary>
    /// Progress threshold: the achievement counts as reached once stored progress is greater than
    /// or equal to this value.
    /// </summary>
    public int maxValue;

    /// <summary>
    /// In-memory copy of progress; IncrementAchievement only ever raises it, while LoadAchievements
    /// overwrites it from the stored key.
    /// </summary>
    public int score;
    public int scoreValue
    {
        get { return score; }
        set { score = value; }
    }

    public AchievementLoca.LocaEntries title;

    public AchievementLoca.LocaEntries descr;

    public int giveXP;

    public int giveGold;

    public int giveDiamond;


    /// <summary>
    /// Set when granted or reached; CountAchievements counts these flags to get the leaderboard
    /// score.
    /// </summary>
    public bool achieved = false;

    /// <summary>
    /// Passed to SteamLink.SetStat together with the progress and maxValue.
    /// </summary>
    public int steps = 2;


    public int CompareTo(Achievement other)
    {
        if (this.title < other.title)
        {
            return -1;
        }
        else
        {
            return this.title > other.title ? 1 : 0;
        }
    }
}


public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Set by the last Awake to run; Instance() returns null before any Awake.
    /// </summary>
    static AchievementManager instance;

    public Achievement[] achievements;

    public static AchievementManager Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Deletes both stored keys for every id in the current profile, but leaves the in-memory
    /// scoreValue and achieved fields unchanged.
    /// </summary>
    public void ResetAchievements()
    { 
        foreach (Achievement a in achievements)
        {
            Debug.LogWarning("Deleting Profile" + GameManager.profile + "Achievement" + a.id);
            PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "Achievement" + a.id);
            PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "AchievementAchieved" + a.id);
        }
    }

    /// <summary>
    /// Writes the granted key only when achieved is true, so a false flag leaves any existing
    /// stored grant in place.
    /// </summary>
    public void SaveAchievements()
    {
        foreach (Achievement a in achievements)
        {
            PlayerPrefs.SetInt("Profile" + GameManager.profile + "Achievement" + a.id, a.scoreValue);
            if (a.achieved)
            {
                PlayerPrefs.SetInt("Profile" + GameManager.profile + "AchievementAchieved" + a.id, 1);
            }
        }
    }

    /// <summary>
    /// Fields are overwritten only when their key exists, so achievements with nothing stored keep
    /// their current values.
    /// </summary>
    public void LoadAchievements()
    {
        foreach (Achievement a in achievements)
        {
            if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "Achievement" + a.id))
            {
                a.scoreValue = PlayerPrefs.GetInt("Profile" + GameManager.profile + "Achievement" + a.id);
            }
            if ((PlayerPrefs.HasKey("Profile" + GameManager.profile + "AchievementAchieved" + a.id)) &&
                 (PlayerPrefs.GetInt("Profile" + GameManager.profile + "AchievementAchieved" + a.id) == 1))
                a.achieved = true;
        }
    }

    public List<Achievement> GetSortedList()
    {
        return new List<Achievement>(achievements);
    }

    public string[] GetIdList()
    {
        List<string> ids = new List<string>();
        foreach (Achievement a in achievements)
            ids.Add(a.id);

        return ids.ToArray();
    }

    public int GetAchievementNumber(string id)
    {
        Achievement tmp = GetAchievementFromList(id);
        for (int i = 0; i < achievements.Length; i++)
        {
            if (achievements[i] == tmp)
                return i;
        }
        return -1;
    }


	public Achievement GetAchievementFromList(string id)
	{
	    foreach (Achievement a in achievements)
	    {
	        if (a.id == id)
	        {
	            return a;
	        }
	    }
	    Debug.Log("Achievement: " + id + " doesn't exist in the list!");
        return null;
	}

    

    /// <summary>
    /// GetAchievementProgress returns -1 when nothing is stored, so with maxValue 5 an untouched
    /// achievement gives -1 &gt;= 5, which is false.
    /// </summary>
    public bool IsAchievementAchieved(string id)
    {
        if (GetAchievementProgress(id) >= GetAchievementFromList(id).maxValue)
            return true;

        return false;
    }

    /// <summary>
    /// True when progress has reached maxValue but the stored granted flag is not yet set.
    /// </summary>
    public bool IsAchievementRecentlyAchieved(string id)
    {
        return IsAchievementAchieved(id) && !HasPlayerAchieved(id);
    }

    public bool HasPlayerAchieved(string id)
    {
        if ((PlayerPrefs.HasKey("Profile" + GameManager.profile + "AchievementAchieved" + id)) &&
             (PlayerPrefs.GetInt("Profile" + GameManager.profile + "AchievementAchieved" + id) == 1))
            return true;

        return false;
    }
    /// <summary>
    /// Reads stored progress, not scoreValue, and returns -1 both for an unknown id and for a known
    /// id with no stored key.
    /// </summary>
    public int GetAchievementProgress(string id)
	{		
        if ( AchievementExists(id))
		{
            if ( PlayerPrefs.HasKey("Profile" + GameManager.profile + "Achievement" + id) )
                return PlayerPrefs.GetInt("Profile" + GameManager.profile + "Achievement" + id);
		}
        else
            Debug.Log("Achievement: " + id + " doesn't exist in the list!");
        return -1;
	}

    /// <summary>
    /// Steam calls happen only when SteamLink.SteamInterface is set; the uploaded leaderboard score
    /// is the count of achieved flags after this one is set.
    /// </summary>
    public void GivePlayerAchievement(string id)
    {
        PlayerPrefs.SetInt("Profile" + GameManager.profile + "AchievementAchieved" + id, 1);
        Achievement a = GetAchievementFromList(id);
        a.achieved = true;
        if (SteamLink.SteamInterface != null)
        {
            Debug.LogWarning("Setting Achievement: " + id + " !");
            SteamLink.SteamInterface.Stats.SetAchievement(id);
            SteamLink.SteamInterface.Stats.StoreStats();
            SteamLink.LeaderBoard.UploadScore(CountAchievements(), "Scores");
        }
    }
    

    /// <summary>
    /// Overwrites stored progress only; scoreValue, achieved and Steam are left as they are.
    /// </summary>
    public void UpdateAchievementProgress(string id, int value)
    {
        if (AchievementExists(id))
        {
            PlayerPrefs.SetInt("Profile" + GameManager.profile + "Achievement" + id, value);
        }
        else
            Debug.Log("Achievement: " + id + " doesn't exist in the list!");
    }

    /// <summary>
    /// fixedValue other than -1 replaces progress instead of adding increase. The first call for an
    /// id only sets the key and scoreValue to 1 and returns 1, with no Steam update or achieved check.
    /// </summary>
    public int IncrementAchievement(string id, int increase = 1, int fixedValue = -1)
	{
		if (AchievementExists(id))
        {
            if (PlayerPrefs.HasKey("Profile" + GameManager.profile +  "Achievement" + id))
            {
                // Example: stored 3 with increase 2 gives 5; with fixedValue 7 it gives 7 whatever
                // was stored.
                int value = PlayerPrefs.GetInt("Profile" + GameManager.profile + "Achievement" + id);
                if (fixedValue!=-1)
                    value = fixedValue;
                else
                    value += increase;

                Achievement a = GetAchievementFromList(id);
                // scoreValue only grows, so a lower fixedValue changes the stored key but not the
                // in-memory field.
                if (a.scoreValue< value )
                    a.scoreValue = value;
                Debug.Log("Value:" + value);
                PlayerPrefs.SetInt("Profile" + GameManager.profile +  "Achievement" + id , value);
                if (SteamLink.SteamInterface != null)
                {
                    SteamLink.Instance.SetStat(id,value,a.maxValue,a.steps);
                }
                // The check reads the value just written, so reaching maxValue here triggers
                // granting on this same call.
                if (IsAchievementAchieved(id))
                {
                    // Reached and not granted yet: the GameManager grants it and queues its popup.
                    if (!HasPlayerAchieved(id))
                        SendMessage("GiveAchievement", id);
                    // Set even when already granted, so the Steam achievement and leaderboard are
                    // pushed again on every increment at or above maxValue.
                    a.achieved = true;
                    if (SteamLink.SteamInterface != null)
                    {
                        SteamLink.SteamInterface.Stats.SetAchievement(id);
                        SteamLink.SteamInterface.Stats.StoreStats();
                        SteamLink.LeaderBoard.UploadScore(CountAchievements(), "Scores");
                    }
                    return value;
                }
                // Below maxValue the flag is cleared, for example after a fixedValue lowers
                // progress.
                a.achieved = false;
                return value;

            }
            else
            {
                int value = 0;
                PlayerPrefs.SetInt("Profile" + GameManager.profile + "Achievement" + id, ++value);
                GetAchievementFromList(id).scoreValue = value;
				return value;
            }
        }
        else
            Debug.Log("Achievement: " + id + " doesn't exist in the list!");
		return -1;
    }

    public bool AchievementExists(string id)
    {
        return (GetAchievementFromList(id) != null);
    }

    /// <summary>
    /// Deletes the same keys as ResetAchievements but without logging, and also leaves in-memory
    /// fields untouched.
    /// </summary>
    public void ClearAchievements()
    {
        string[] ids = GetIdList();
        foreach (string s in ids)
        {
            PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "Achievement" + s);
            PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "AchievementAchieved" + s);
        }    
    }

    public int CountAchievements()
    {
        int count = 0;
        foreach (Achievement a in achievements)
            if (a.achieved)
                count++;
        return count;
    }
}
