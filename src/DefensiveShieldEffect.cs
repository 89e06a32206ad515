/*
 * Follows its target's position each frame and keeps its own copy of a shield's group IDs.
 * SetDefensiveGroups must run before ContainGroups, which scans the copy for a match.
 */
using UnityEngine;

public class DefensiveShieldEffect : MonoBehaviour {
	
	[HideInInspector]
	public Transform target;
	
	int[] i_DefensiveGroups;
	void Awake () 
	{
		audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
	}
	
	void Update()
	{
		
		if(target)
		{
			transform.position = target.position;
		}
	}
	
	public void SetDefensiveGroups(int[] groups)
	{
		i_DefensiveGroups = new int[groups.Length];
		for(int i=0;i<groups.Length;i++)
		{
			i_DefensiveGroups[i] = groups[i];
		}
	}
	
	public  bool ContainGroups(int g)
	{
		for(int i=0;i<i_DefensiveGroups.Length;i++)
		{
			if(g == i_DefensiveGroups[i])
				return true;
		}
		return false;
	}
	
}
