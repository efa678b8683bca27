/*
 * Quits the application when pressed; on wake it turns on its own sprite renderer and those of its
 * children so the button is drawn, and otherwise defers to the shared button behaviour.
 */
using UnityEngine;

public class WindowsExitButtonScript : ButtonScript
{
    // Use this for initialization
    public override void Awake()
    {
        base.Awake(); 
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        SpriteRenderer[] childrenSpriteRenderers = gameObject.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer childSpriteRenderer in childrenSpriteRenderers)
        {
            childSpriteRenderer.enabled = true;
        }
    }
    // Use this for initialization
    public override void Start()
    {
        base.Start(); 
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update(); 
    }

    public override void pressButton()
    {
        base.pressButton(); 

        // The quit comes after base.pressButton, so the shared press handling runs first.
        Application.Quit(); 
    }
}
