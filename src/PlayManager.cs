/*
 * Previews a list of Animator states on every Animator under the scene object named PlayerGroup.
 * OnGUI arrow buttons step through the list, and a label shows the current name. Start builds the
 * name list, finds the Animators and plays the first name on each. Both buttons replay the new
 * name on all of them at speed 1, and the index wraps in both directions.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour {

    /// <summary>
    /// Start overwrites this with the Find lookup, so any values set in the Inspector are replaced.
    /// </summary>
    public Animator[] playerGroup;

    string[] animClipNameGroup;

    int currentNumber;

    // Use this for initialization
    void Start () {

        animClipNameGroup = new string[] {
            "Social_Angry_01",
            "Social_Angry_02",
            "Social_Angry_03",
            "Social_Angry_04",
            "Social_Angry_05",


            "Social_Happy_01",
            "Social_Happy_02",
            "Social_Happy_03",
            "Social_Happy_04",
            "Social_Happy_05",
            "Social_Happy_06",
            "Social_Happy_07",
            "Social_Happy_08",
            "Social_Happy_09",


            "Social_Negative_01",
            "Social_Negative_02",
            "Social_Negative_03",
            "Social_Negative_04",
            "Social_Negative_05",
            "Social_Negative_06",


            "Social_Sorrow_01",
            "Social_Sorrow_02",
            "Social_Sorrow_03"
        };

        currentNumber = 0;

        // Find returns null when no active object has this name, and the next call then throws.
        playerGroup = GameObject.Find("PlayerGroup").transform.GetComponentsInChildren<Animator>();

        for(int i =0; i < playerGroup.Length; i++)
        {
            playerGroup[i].speed = 1.0f;
           
            // Play takes a state name, so each name must match a state in the Animator's
            // controller.
            playerGroup[i].Play(animClipNameGroup[currentNumber]);
        }
    }

    void OnGUI()
    {
        if(GUI.Button(new Rect(50, 50, 50, 50), "<"))
        {
            currentNumber--;

            // Stepping back from 0 wraps to the last index, which is 22 for the 23 names.
            if (currentNumber < 0)
            {
                currentNumber = animClipNameGroup.Length - 1;
            }

            for (int i = 0; i < playerGroup.Length; i++)
            {
                playerGroup[i].speed = 1.0f;

                playerGroup[i].Play(animClipNameGroup[currentNumber]);
            }
        }

        if(GUI.Button(new Rect(160, 50, 50, 50), ">"))
        {
            currentNumber++;

            // Stepping past the last index wraps back to 0.
            if (currentNumber == animClipNameGroup.Length)
            {
                currentNumber = 0;
            }

            for (int i = 0; i < playerGroup.Length; i++)
            {
                playerGroup[i].speed = 1.0f;

                playerGroup[i].Play(animClipNameGroup[currentNumber]);
            }
        }

        GUI.Label(new Rect(240, 50, 200, 100), animClipNameGroup[currentNumber].ToString());
    }
}
