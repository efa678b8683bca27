using UnityEngine;

public class LiveGUIScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        //X icon
        gameObject.transform.FindChild("LabelX").renderer.sortingLayerName = "Foreground";
        gameObject.transform.FindChild("LabelX").renderer.sortingOrder = 2;

        //Lives count
        gameObject.transform.FindChild("LabelLives").renderer.sortingLayerName = "Foreground";
        gameObject.transform.FindChild("LabelLives").renderer.sortingOrder = 2;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Rewrites the colour on every call, so a count rising back above 1 turns black again.
    /// </summary>
    public void setLivesCount(int lives)
    {
        //Set amount of lives
        gameObject.transform.FindChild("LabelLives").GetComponent<TextMesh>().text = lives.ToString();
        //Display different color when close to dying
        if(lives <= 1)
        {
            gameObject.transform.FindChild("LabelLives").GetComponent<TextMesh>().color = Color.red;
        }
        else
        {
            gameObject.transform.FindChild("LabelLives").GetComponent<TextMesh>().color = Color.black;
        }
    }
}
