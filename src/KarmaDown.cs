/*
 * Lowers Karma.value by one unless it is 1, 0, or -3 and below.
 */
using UnityEngine;

public class KarmaDown : MonoBehaviour
{
	private void OnClick() {
        if((Karma.value < 0 && Karma.value > -3) || Karma.value > 1)
		    Karma.value--;
	}
}
