using System;
using UnityEngine;

[System.Serializable]
public partial class MessageScreen : MonoBehaviour
{
    public GameObject messageScreen;

    /// <summary>
    /// Hides the panel when the scene loads, before any click can show it.
    /// </summary>
    public virtual void Start()
    {
        messageScreen.SetActive(false);
    }

    public virtual void OnClick()
    {
        messageScreen.SetActive(true);
    }
}
