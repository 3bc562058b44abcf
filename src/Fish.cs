/*
 * Hides three assigned objects when the scene starts and shows them again when this object is
 * clicked.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

    public GameObject fish1;
    public GameObject fish2;
    public GameObject fish3;

    void Start()
    {
        fish1.SetActive(false);
        fish2.SetActive(false);
        fish3.SetActive(false);
    }
	void OnClick () {
        fish1.SetActive(true);
        fish2.SetActive(true);
        fish3.SetActive(true);
    }
}
