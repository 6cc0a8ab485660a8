/*
 * Keeps a selected stim index between 1 and 3, moves it down with Q and up with E, and each frame
 * shows only the matching stim object and highlight box. Every frame it also looks up the object
 * named MenuManager to read its Paused flag. While paused, the index can still change, but the
 * shown objects stay as they were. Missing highlight boxes are found by name among all objects,
 * inactive ones included.
 */
using System.Linq;
using TMPro;
using UnityEngine;

public class StimSwitcher : MonoBehaviour
{
    public GameObject MenuManagerOb;
    public MenuManager ms;

    public GameObject MoveStim;
    public GameObject TimeStim;
    public GameObject HealthStim;

    public GameObject S1HighlightBox;
    public GameObject S2HighlightBox;
    public GameObject S3HighlightBox;

    public int customValue = 1; // Default value within the range
    private int minValue = 1;   // Minimum value of the range
    private int maxValue = 3;   // Maximum value of the range

    void Start()
    {
    }

    void Update()
    {
        // Clamps a value set from outside before the keys move it, e.g. 0 from the Inspector
        // becomes 1 and 5 becomes 3.
        if (customValue < minValue)
        {
            customValue = minValue;
        }

        if (customValue > maxValue)
        {
            customValue = maxValue;
        }

        // The bound check keeps a press from leaving the range, so at 1 pressing Q does nothing.
        if (Input.GetKeyDown(KeyCode.Q) && customValue > minValue)
        {
            customValue--;
            Debug.Log("Custom Value Decreased: " + customValue);
        }

        if (Input.GetKeyDown(KeyCode.E) && customValue < maxValue)
        {
            customValue++;
            Debug.Log("Custom Value Increased: " + customValue);
        }


        //find GameObjects to then determine what is the current stim ability for the game
        MenuManagerOb = GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "MenuManager").ToArray()[0];
        // The lookup runs every frame and takes the first match, so an object named MenuManager
        // carrying this component must exist in the scene.
        ms = MenuManagerOb.GetComponent<MenuManager>();
        // A box is searched for only while its field is null, so an assigned box is kept.
        S1HighlightBox = S1HighlightBox != null ? S1HighlightBox : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "SelectorBox1").ToArray()[0];
        S2HighlightBox = S2HighlightBox != null ? S2HighlightBox : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "SelectorBox2").ToArray()[0];
        S3HighlightBox = S3HighlightBox != null ? S3HighlightBox : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "SelectorBox3").ToArray()[0];


        //take in input based on what is selected and set that as active, otherwise if not selected leave it not active
        if (!ms.Paused)
        {
            // Exactly one of the three branches runs, e.g. value 2 activates TimeStim and
            // SelectorBox2 and hides the other four objects.
            if (customValue == 1)
            {
                MoveStim.SetActive(true);
                TimeStim.SetActive(false);
                HealthStim.SetActive(false);

                S1HighlightBox.SetActive(true);
                S2HighlightBox.SetActive(false);
                S3HighlightBox.SetActive(false);
            }

            if (customValue == 2)
            {
                MoveStim.SetActive(false);
                TimeStim.SetActive(true);
                HealthStim.SetActive(false);

                S1HighlightBox.SetActive(false);
                S2HighlightBox.SetActive(true);
                S3HighlightBox.SetActive(false);
            }

            if (customValue == 3)
            {
                MoveStim.SetActive(false);
                TimeStim.SetActive(false);
                HealthStim.SetActive(true);

                S1HighlightBox.SetActive(false);
                S2HighlightBox.SetActive(false);
                S3HighlightBox.SetActive(true);
            }
        }
    }
}
