/*
 * Hides the message screen at startup and shows it when clicked.
 */
using UnityEngine;

public class MessageScreen : MonoBehaviour
{
    public GameObject messageScreen;

    public void Start()
    {
        messageScreen.SetActive(false);
    }

    public void OnClick()
    {
        messageScreen.SetActive(true);
    }
}
