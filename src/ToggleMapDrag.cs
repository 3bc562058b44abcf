/*
 * Toggles map controls through the map manager whenever this object is clicked.
 */
using UnityEngine;

public class ToggleMapDrag : MonoBehaviour 
{
    void OnClick()
    {
        MapManager.ToggleControls();
    }
}
