/*
 * Flips the login's save-password flag each time this object is clicked.
 */
using UnityEngine;

public class RememberMeToggle : MonoBehaviour 
{
    void OnClick()
    {
        LoginButton.savePassword = !LoginButton.savePassword;
    }
}
