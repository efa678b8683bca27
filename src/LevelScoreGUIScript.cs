using UnityEngine;

public class LevelScoreGUIScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        //Level label
        gameObject.transform.FindChild("LabelLevel").renderer.sortingLayerName = "Foreground";
        // Same layer and order as the score label so both draw above other Foreground sprites at
        // lower orders.
        gameObject.transform.FindChild("LabelLevel").renderer.sortingOrder = 2;

        //Score label
        gameObject.transform.FindChild("LabelScore").renderer.sortingLayerName = "Foreground";
        gameObject.transform.FindChild("LabelScore").renderer.sortingOrder = 2;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Overwrites both labels each call, so pass the full current values rather than changes.
    /// </summary>
    public void setLevelAndScore(int currentLevel, int currentScore)
    {
        //Set level and score
        gameObject.transform.FindChild("LabelLevel").GetComponent<TextMesh>().text = currentLevel.ToString();
        gameObject.transform.FindChild("LabelScore").GetComponent<TextMesh>().text = currentScore.ToString();
    }
}
