using UnityEngine;

/// <summary>
/// Shows one icon for each bullet the gun has left and hides the rest.
/// </summary>
public class BulletIconGUIScript : MonoBehaviour {

	public GameObject[] bulletIcons;

	public void setBulletCount(int bullets)
	{
		for(int i = 0; i < bulletIcons.Length; i++)
		{
			bulletIcons[i].renderer.enabled = i < bullets;
		}
	}
}
