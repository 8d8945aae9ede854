using UnityEngine;

/// <summary>
/// The vehicle camera; one of its views is on at a time.
/// </summary>
public class cam : MonoBehaviour
{
	public GameObject[] views;
	
	public void ChangeTo(int view)
	{
		for(int i=0;i<views.Length;i++)
		{
			views[i].SetActive(i==view);
		}
	}
}
