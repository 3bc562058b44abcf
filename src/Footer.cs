/*
 * Switches the persistent footer between four states by toggling its buttons and labels through
 * NGUITools. SetNone offers to list a spot, and SetListed shows the listed spot. SetCountdown
 * shows exchange details with the countdown label, and SetExchange shows them with the exchange
 * label instead.
 */
using UnityEngine;

public class Footer : MonoBehaviour
{
#region Variables

	public UIButton listSpot;

	public UIButton spotListed;

	public UIButton exchangeDetails;

	public GameObject exchangeDetailsLabel;

	public GameObject countdownLabel;

	private static Footer _instance;

#endregion

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			// Kept across scene loads; a second Footer component is destroyed, so the static
			// methods reach the first one.
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(this);
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public static void SetNone()
	{
		// Each state method sets all five objects, so the result does not depend on the state that
		// came before.
		NGUITools.SetActive(_instance.spotListed.gameObject, false);
		NGUITools.SetActive(_instance.listSpot.gameObject, true);
		NGUITools.SetActive(_instance.exchangeDetails.gameObject, false);

		NGUITools.SetActive(_instance.exchangeDetailsLabel.gameObject, false);

		NGUITools.SetActive(_instance.countdownLabel, false);
	}

	public static void SetListed()
	{
		NGUITools.SetActive(_instance.spotListed.gameObject, true);
		NGUITools.SetActive(_instance.listSpot.gameObject, false);
		NGUITools.SetActive(_instance.exchangeDetails.gameObject, false);

		NGUITools.SetActive(_instance.exchangeDetailsLabel.gameObject, false);

		NGUITools.SetActive(_instance.countdownLabel, false);
	}

	public static void SetExchange()
	{
		NGUITools.SetActive(_instance.spotListed.gameObject, false);
		NGUITools.SetActive(_instance.listSpot.gameObject, false);
		// The exchange details button stays active in both SetCountdown and SetExchange; only the
		// label beside it changes.
		NGUITools.SetActive(_instance.exchangeDetails.gameObject, true);

		NGUITools.SetActive(_instance.exchangeDetailsLabel.gameObject, true);

		NGUITools.SetActive(_instance.countdownLabel, false);
	}

	public static void SetCountdown()
	{
		NGUITools.SetActive(_instance.spotListed.gameObject, false);
		NGUITools.SetActive(_instance.listSpot.gameObject, false);
		NGUITools.SetActive(_instance.exchangeDetails.gameObject, true);

		NGUITools.SetActive(_instance.exchangeDetailsLabel.gameObject, false);

		NGUITools.SetActive(_instance.countdownLabel, true);
	}
}
