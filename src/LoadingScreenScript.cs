using UnityEngine;

public class LoadingScreenScript : MonoBehaviour {

    public Texture loadingBackground;
    public Texture loadingTexture;
    public Font myFont;
    private bool loading = true;
    private string loadingLabel;
    private float textChangeInterval = 0.2f;
    private float textChangeTimer;

    void Awake ()
    {
        // Survives scene loads so the overlay can keep drawing while the next level loads.
        DontDestroyOnLoad(this.gameObject);
        loadingLabel = "Loading";
        // First dot appears one interval after start.
        textChangeTimer = textChangeInterval;
    }

    void Update()
    {
        //Loading text dots change over time
        textChangeTimer -= Time.deltaTime;
        if(textChangeTimer <= 0)
        {
            //Reset timer
            textChangeTimer = textChangeInterval;
            //Change the dots in the loading text, resetting after it reaches a certain length
            if (loadingLabel == "Loading" || loadingLabel == "Loading." || loadingLabel == "Loading..")
            {
                loadingLabel += ".";
            }
            else
            {
                loadingLabel = "Loading";
            }
        }

        //Loading screen
        if (Application.isLoadingLevel)
        {
            loading = true;
        }
        else
        {
            loading = false;
        }
    }

    void OnGUI()
    {
        //Display splash screen while loading
        if (loading)
        {
            //Whole screen black like a blanket
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingBackground);
            //Display loading texture in the center of the screen
            GUI.DrawTexture(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 100, 320, 200), loadingTexture);

            //Draw loading text over the graphic

            //Text settings
            GUI.contentColor = Color.black;
            GUIStyle style = new GUIStyle();
            style.font = myFont;
            style.fontSize = 36;
            // Rect has zero size, so the text starts near its left edge, about 50 pixels left of
            // centre.
            style.alignment = TextAnchor.MiddleLeft;
            
            //Final text near the center
            GUI.Label(new Rect((Screen.width / 2) - 50, (Screen.height / 2) - 10, 0.0f, 0.0f), loadingLabel, style);
        }
    }
}
