/*
 * Restarts the app on click by reloading build scene index zero.
 */
using UnityEngine;

public class ResetApp : MonoBehaviour
{
    public void OnClick()
    {
        Application.LoadLevel(0);
    }
}
