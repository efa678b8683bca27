/*
 * A window that shows level text. Awake caches the first TextMesh on this object or its children,
 * and setLevelLabelText replaces that mesh's text.
 */
using UnityEngine;

public class StartLevelWindowScript : WindowScript {

	//TextMesh for Level
	private TextMesh myLevelLabel;

    public override void Awake()
    {
		base.Awake();
		
		//setup the level label reference
		myLevelLabel = gameObject.GetComponentInChildren<TextMesh>();
		if(!myLevelLabel)
		{
			Debug.LogError("StartLevelWindow:: Cannot find Level Label text mesh!");
		}
		
    }

    public override void Start()
    {
		base.Start();
    }

    public override void Update()
    {
		base.Update();
    }
	
	/// <summary>
	/// This depends on Awake having found a TextMesh.
	/// </summary>
	public void setLevelLabelText(string newLabel)
	{
		myLevelLabel.text = newLabel;
	}

}
