using UnityEngine;

public class SimpleActivatorMenu : MonoBehaviour
{
    // An extremely simple menu which shows a set of
    // objects and lets you toggle between activating them.
    // Used in the demo scene to turn on and off
    // that specific standard asset.

    public GUIText camSwitchButton; // reference to the text which displays the currently selected object.
    public GameObject[] objects; // An array of the objects to be toggled on and off.
    private int currentActiveObject;


    private void OnEnable()
    {
        // activate the first object, and 
        // display its name on the gui text.
        currentActiveObject = 0;
        // Requires at least one entry in objects; an empty array throws here. This only names the
        // first object and does not change which objects are active.
        camSwitchButton.text = objects[currentActiveObject].name;
    }


    private void Update()
    {
        // Toggle to the next object when the "NextCamera" button is pressed:
        if (CrossPlatformInput.GetButtonDown("NextCamera"))
        {
            // With 3 objects, index 2 wraps to 0, and index 0 moves to 1.
            int nextActiveObject = currentActiveObject + 1 >= objects.Length ? 0 : currentActiveObject + 1; // loops to the beginning if at the end of the array
            for (int i = 0; i < objects.Length; i++)
            {
                // Every other object is switched off, so only the selected one stays active.
                objects[i].SetActive(i == nextActiveObject);
            }
            currentActiveObject = nextActiveObject;
            camSwitchButton.text = objects[currentActiveObject].name;
        }
    }
}
