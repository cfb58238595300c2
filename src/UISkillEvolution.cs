/*
 * Maps a skill name string to one of the SkillName fields assigned in the inspector. When that
 * skill lists evolutions, each evolution's prefab is instantiated as a SkillMin and given the
 * SkillGlobalInfo found on the GameManager object. Every call builds a new array of new instances.
 * The result is null when the name does not match, the matched field is unset, or the skill lists
 * no evolutions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Hier werden alle studien gesaved, die noch nicht integriert wurden. 
/// </summary>
public class UISkillEvolution : MonoBehaviour 
{
	#region AllSkills
	//the skills and his Evolution
	public SkillName mElementargeschoss;
	public SkillName mErdschild;
	
	public SkillName mBlitzangriff;
	public SkillName mFlammenhieb;
	public SkillName mVerderben;
	public SkillName mZermalmen;
	public SkillName mWindschlag;
	public SkillName mFeuerbombe;
	public SkillName mAtmosphärentausch;
	public SkillName mBlizzard;
	public SkillName mGranitfaust;
	public SkillName mLavaschwert;
	public SkillName mRegeneration;
	public SkillName mBrennenderZorn;
	public SkillName mDiamantklinge;
	public SkillName mFestfrieren;
	public SkillName mFlammentornado;
	public SkillName mLuftspiegelung;
	public SkillName mMeteorregen;
	public SkillName mVakuum;
	public SkillName mWasserklon;
	#endregion
	
	//static values - since they are needed everytime the skill perks are requested, its comfortable
	private static Dictionary<string,int>evolutionsToInt; 	//workaround for diya...int is always first
	
	/// <summary>
	/// it will return all studies, that needs to be implemented
	/// </summary>
	public SkillMin[] SkillEvolutions(string pSkillName)
	{
		SkillName tSkillTmp = null;
		SkillMin[] tStudies = null;
		
		// Matching is exact and case-sensitive. The key "Blitzangriff2" selects mBlitzangriff, and
		// "Atmosphaerentausch" spelled with "ae" selects mAtmosphärentausch. Any other string
		// leaves tSkillTmp null.
		switch (pSkillName)
		{
		case "Elementargeschoss" : 	tSkillTmp = mElementargeschoss; 	break;	
		case "Verderben" : 			tSkillTmp = mVerderben;				break;	
		case "Windschlag" :			tSkillTmp = mWindschlag;			break;
		case "Erdschild" : 			tSkillTmp = mErdschild;				break;	
		case "Blizzard" :			tSkillTmp = mBlizzard;				break;
		case "Regeneration" :		tSkillTmp = mRegeneration;			break;
		case "Atmosphaerentausch"	: tSkillTmp = mAtmosphärentausch;	break;		
		case "Blitzangriff2" : 		tSkillTmp = mBlitzangriff;			break;
		case "Zermalmen" :			tSkillTmp = mZermalmen;				break;
		case "Meteorregen" : 		tSkillTmp = mMeteorregen;			break;
		case "Lavaschwert" :		tSkillTmp = mLavaschwert;			break;
		case "Luftspiegelung" :		tSkillTmp = mLuftspiegelung;		break;
		case "BrennenderZorn": 		tSkillTmp = mBrennenderZorn;		break;
		case "Diamantklinge" :  	tSkillTmp = mDiamantklinge;			break;
 		case "Festfrieren" : 		tSkillTmp = mFestfrieren;			break;
		
 		case "Feuerbombe" :			tSkillTmp = mFeuerbombe;			break;
		case "Flammenhieb" : 		tSkillTmp = mFlammenhieb;			break;
		case "Flammentornado" :		tSkillTmp = mFlammentornado;		break;
		case "Granitfaust" :		tSkillTmp = mGranitfaust;			break;
		case "Vakuum" :				tSkillTmp = mVakuum;				break;
		case "Wasserklon" :			tSkillTmp = mWasserklon;			break;
		}
		
		// The null check comes first, so an unmatched name never reaches mSkillEvolutions. An
		// empty evolution array also returns null rather than an empty array.
		if(tSkillTmp != null && tSkillTmp.mSkillEvolutions.Length > 0)
		{

			tStudies = new SkillMin[tSkillTmp.mSkillEvolutions.Length];
			
			// This lookup runs once per call, before the loop. GameObject.Find only finds an
			// active object named GameManager, and that object must carry a SkillGlobalInfo
			// component.
			SkillGlobalInfo tGlobalInfo = GameObject.Find("GameManager").GetComponent<SkillGlobalInfo>();
			
			//copy all perks of the skills thru instanciating. Remove them later again
			for(int i = 0; i < tStudies.Length; i++)
			{
				// Each copy spawns at its prefab's own position with no rotation. The "as" cast
				// gives null when the clone is not a SkillMin.
				tStudies[i] = Instantiate(tSkillTmp.mSkillEvolutions[i].mSkillPrefab, 
				                  	     tSkillTmp.mSkillEvolutions[i].mSkillPrefab.transform.position, 
	            	                     Quaternion.identity) as SkillMin;
				
				tStudies[i].SetGlobalInfo(tGlobalInfo);
			}
		}
		
		// Callers get null in every no-match case and must check for it before indexing.
		return tStudies;
	}
}
