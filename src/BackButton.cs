/*
 * When clicked, passes its animate flag to Menu.Back.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
    public bool animate = true;

    void OnClick()
    {
        Menu.Back(animate);
    }
}
