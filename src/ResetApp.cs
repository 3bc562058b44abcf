using System;
using UnityEngine;

[System.Serializable]
public class ResetApp : MonoBehaviour
{
    public virtual void OnClick()
    {
        // Reloads build index zero, so this scene's objects are destroyed.
        Application.LoadLevel(0);
    }
}
