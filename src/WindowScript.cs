using UnityEngine;

//This class describes the scipt for a window that holds interactable things, usually of the shape of a box with a background
public class WindowScript : MonoBehaviour
{
    /// <summary>
    /// Holds the window's buttons sorted by tab index, so position 0 is the lowest tab index.
    /// </summary>
    private GameObject[] buttonSet;
    /// <summary>
    /// This is a position in buttonSet rather than a raw tab index, and it starts at 0.
    /// </summary>
    private int currentlySelectedTabIndex;
    private bool windowAlive = true;

    // Use this for initialization
    public virtual void Awake()
    {
        // Buttons are gathered in Awake so the ordered list exists before any Start or selection
        // call uses it.
        findButtons();
    }

    // Use this for initialization
    public virtual void Start()
    {
        
    }

    // Update is called once per frame
    public virtual void Update()
    {
        
    }

    //This function should be called whenever buttons are spawned or killed so the window can grab the new buttons its children
    public void refreshButtons()
    {
        findButtons();
    }

    //Finds all the button child's of this window and orders them in their array with respect to their tab order
    private void findButtons()
    {
        //get tranform so all components can be recieved
        Transform[] allTransform = gameObject.GetComponentsInChildren<Transform>();

        int highestTabIndex = 0;
        int buttonNumber = 0;

        //The following loop finds the highest tab index number and the number of buttons there exists in the group
        for (int i = 0; i < allTransform.Length; i++)
        {
            if (allTransform[i].gameObject.CompareTag("Button"))
            {
                buttonNumber++;
                // Every object tagged "Button" must carry a ButtonScript, or this lookup fails.
                int currentTabindex = allTransform[i].gameObject.GetComponent<ButtonScript>().getTabIndex();
                if (currentTabindex > highestTabIndex)
                {
                    highestTabIndex = currentTabindex;
                }
            }
        }

        buttonSet = new GameObject[buttonNumber];
        for (int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i] = null;
        }

        //The following loop initilizes everything in the buttonList array to ensure there will be no errors later on
        GameObject[] buttonsWithBadOrder = new GameObject[buttonNumber];
        for (int i = 0; i < buttonsWithBadOrder.Length; i++)
        {
            buttonsWithBadOrder[i] = null;
        }

        //The following loop finds all the buttons and stores them in the buttonList array
        int currentIndex = 0;
        for (int i = 0; i < allTransform.Length; i++)
        {
            if (allTransform[i].gameObject.CompareTag("Button"))
            {
                buttonsWithBadOrder[currentIndex] = allTransform[i].gameObject;
                currentIndex++;
            }
        }

        
        //The following loop preforms a simple error correction to ensure no duplicate tab indexes were created
        for (int i = 0; i < buttonsWithBadOrder.Length - 1; i++)
        {
            if (buttonsWithBadOrder[i].gameObject.CompareTag("Button") &&
                buttonsWithBadOrder[i + 1].gameObject.CompareTag("Button") &&
                (buttonsWithBadOrder[i].gameObject.GetComponent<ButtonScript>().getTabIndex() == buttonsWithBadOrder[i + 1].gameObject.GetComponent<ButtonScript>().getTabIndex()))
            {
                Debug.LogError("WindowScript:: ERROR! Duplicate tab index found with index " + buttonsWithBadOrder[i].gameObject.GetComponent<ButtonScript>().getTabIndex() + ". Exiting!");
                Application.Quit();
            }
        }

        //The following loop rearanges the buttons in bottonSet array to ensure the array is sorted with respect to their tab indexes
        int orderedArrayIndex = 0;
        int orderIndex = 0;
        // For each tab index value from 0 upward, buttons with that value are copied in. Example:
        // tab indexes 2, 0, 1 fill the array as 0, 1, 2. A gap such as 0, 2 just skips the missing
        // value. Any negative tab index is never reached, so the loop would not end.
        while (orderedArrayIndex < buttonsWithBadOrder.Length)
        {
            for (int j = 0; j < buttonsWithBadOrder.Length; j++)
            {
                if (buttonsWithBadOrder[j].gameObject.CompareTag("Button") && buttonsWithBadOrder[j].gameObject.GetComponent<ButtonScript>().getTabIndex() == orderIndex)
                {
                    buttonSet[orderedArrayIndex] = buttonsWithBadOrder[j].gameObject;
                    orderedArrayIndex++;
                }
            }
            orderIndex++;
        }
    }

    //This function selects the next button, if any
    public void selectNextButton()
    {
        for (int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i].GetComponent<ButtonScript>().deselectButton();
        }

        //The following loop sets the currently selected button to the next button with a higher tab index, as long as that next button is enabled and actually exists
        bool stillSearching = true;
        int tempTabIndex = 0;
        while (stillSearching && tempTabIndex < buttonSet.Length)
        {
            // Moving past the last button clamps to it instead of wrapping, so repeated presses
            // stop at the end.
            currentlySelectedTabIndex += 1;

            if (currentlySelectedTabIndex >= buttonSet.Length)
            {
                currentlySelectedTabIndex = buttonSet.Length - 1;
            }

            if (buttonSet[currentlySelectedTabIndex].GetComponent<ButtonScript>().isButtonEnabled())
            {
                stillSearching = false;
                buttonSet[currentlySelectedTabIndex].GetComponent<ButtonScript>().selectButton();
            }
            else
            {
                tempTabIndex += 1;
                // If every try lands on a disabled button, the first button is selected anyway,
                // even if it is disabled.
                if (tempTabIndex == buttonSet.Length)
                {
                    buttonSet[0].GetComponent<ButtonScript>().selectButton();
                    stillSearching = false;
                }
            }
        }
    }

    //This function selects the previous button, if any
    public void selectPreviousButton()
    {
        for (int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i].GetComponent<ButtonScript>().deselectButton();
        }

        //The following loop sets the currently selected button to the next button with a lower tab index, as long as that next button is enabled and actually exists
        bool stillSearching = true;
        int tempTabIndex = 0;
        while (stillSearching && tempTabIndex < buttonSet.Length)
        {
            // Moving below zero clamps to the first button, so there is no wrap to the end.
            currentlySelectedTabIndex -= 1;

            if (currentlySelectedTabIndex < 0)
            {
                currentlySelectedTabIndex = 0;
            }

            if (buttonSet[currentlySelectedTabIndex].GetComponent<ButtonScript>().isButtonEnabled())
            {
                stillSearching = false;
                buttonSet[currentlySelectedTabIndex].GetComponent<ButtonScript>().selectButton();
            }
            else
            {
                tempTabIndex += 1;
                if (tempTabIndex == buttonSet.Length)
                {
                    buttonSet[0].GetComponent<ButtonScript>().selectButton();
                    stillSearching = false;
                }
            }
        }
    }

    //This function selects the lowest button index in the window, a.ka. the first button
    public void selectFirstButton()
    {
        selectButton(0);
    }

    //This function selects a button of specified index in the window
    private void selectButton(int buttonToSelect)
    {
        //deselect all other buttons in case there's a multi-select error and make sure that buttonToSelect isn't out of bounds
        for (int i = 0; i < buttonSet.Length; i++)
        {
            buttonSet[i].GetComponent<ButtonScript>().deselectButton();
        }

        // An out-of-range index falls back to the first button. With an empty window, indexing
        // buttonSet[0] would throw.
        if (buttonToSelect < 0 || buttonToSelect >= buttonSet.Length)
        {
            buttonSet[0].GetComponent<ButtonScript>().selectButton();
            currentlySelectedTabIndex = 0;
        }
        else
        {
            buttonSet[buttonToSelect].GetComponent<ButtonScript>().selectButton();
            currentlySelectedTabIndex = buttonToSelect;
        }
    }

    /// <summary>
    /// This only sets the flag that callers check through isWindowAlive. It does not destroy
    /// anything.
    /// </summary>
    public void killWindow()
    {
        windowAlive = false;
    }

    public bool isWindowAlive()
    {
        return windowAlive;
    }
}
