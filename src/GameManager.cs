using UnityEngine;

/// <summary>
/// Runs the game scene: holds a wreck prefab for each vehicle number and fails the level.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	
	/// <summary>
	/// Indexed by vehicle number, 1 to 5, as the menu's tables are; index 0 goes unused.
	/// </summary>
	public GameObject[] _vehicleDestructors;
	public GameObject levelFailedPanel;
	
	void Awake()
	{
		instance=this;
	}
	
	public void LevelFailedByCrash()
	{
		levelFailedPanel.SetActive(true);
		if(JAdController.instance)
		{
			JAdController.instance.ShowAd("levelfail");
		}
	}
}
