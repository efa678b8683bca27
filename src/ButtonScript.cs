using UnityEngine;

/// <summary>
/// Base of every menu button: a tab index for its window's order, an enabled flag, a normal,
/// selected and disabled sprite, and a press from a click or from Return while it is selected.
/// </summary>
public class ButtonScript : MonoBehaviour {

	public int tabIndex;
	public bool buttonEnabled = true;
	public Sprite normalSprite;
	public Sprite selectedSprite;
	public Sprite disabledSprite;

	private bool selected;
	private WindowScript myWindow;

	public virtual void Awake()
	{
		// the window is the nearest parent holding a WindowScript
		for(Transform t = transform.parent; t != null && !myWindow; t = t.parent)
		{
			myWindow = t.GetComponent<WindowScript>();
		}
		if(!myWindow)
		{
			Debug.LogError("Button:: " + gameObject.name + " is not inside a window!");
		}
		refreshSprite();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if(selected && Input.GetKeyDown(KeyCode.Return))
		{
			tryPressButton();
		}
	}

	void OnMouseDown()
	{
		tryPressButton();
	}

	private void tryPressButton()
	{
		if(buttonEnabled && myWindow && myWindow.isWindowAlive())
		{
			pressButton();
		}
	}

	public virtual void pressButton()
	{
		AudioSource clickSound = gameObject.GetComponent<AudioSource>();
		if(clickSound)
		{
			clickSound.Play();
		}
	}

	public int getTabIndex()
	{
		return tabIndex;
	}

	public void selectButton()
	{
		selected = true;
		refreshSprite();
	}

	public void deselectButton()
	{
		selected = false;
		refreshSprite();
	}

	public bool isButtonEnabled()
	{
		return buttonEnabled;
	}

	protected void setButtonEnabled(bool isEnabled)
	{
		buttonEnabled = isEnabled;
		refreshSprite();
	}

	private void refreshSprite()
	{
		SpriteRenderer buttonRenderer = gameObject.GetComponent<SpriteRenderer>();
		if(buttonRenderer)
		{
			buttonRenderer.sprite = !buttonEnabled ? disabledSprite : (selected ? selectedSprite : normalSprite);
		}
	}
}
