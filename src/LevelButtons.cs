using UnityEngine;

/// <summary>
/// A level button on the level selection page; its lock shows while the level is locked.
/// </summary>
public class LevelButtons : MonoBehaviour
{
	public int levelNo;
	public GameObject lockObj;
	
	void Start()
	{
		CheckLock();
	}
	
	public void CheckLock()
	{
		lockObj.SetActive(!GameData.IsLevelUnlock(levelNo));
	}
}
