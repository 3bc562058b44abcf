/*
 * Fills the spot-details labels from a listing through static calls that write to one live
 * instance. Awake keeps the first instance and destroys later duplicate components, and OnDestroy
 * clears the instance. SetListing fills the fields and, when the listing has a picture URL but no
 * picture yet, asks Database.GetResource for it. SetListingImage then stores the texture on the
 * listing and shows it.
 */
using UnityEngine;

/// <summary>
/// The spot-details screen: the listing's driver, car, address, end time, details and picture.
/// </summary>
public class SpotDetails : MonoBehaviour
{
#region Properties

	/// <summary>
	/// Set only by SetListing; the picture callback reads it back when the download completes.
	/// </summary>
	public static Listing listing { get; private set; }

#endregion

#region Variables

	public UILabel username;
	public UILabel karma;
	public UILabel vehicle;
	public UILabel address;
	public UILabel time;
	public UILabel details;
	public UILabel message;
	public UITexture picture;

	private static SpotDetails _instance;

#endregion

	private void Awake ()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			// This removes only this component, not its GameObject.
			DestroyImmediate (this);
		}
	}

	private void OnDestroy ()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	private void Start ()
	{
		// The instance is registered in Awake before this hides the screen, so the static calls
		// still reach it while hidden.
		gameObject.SetActive (false);
	}

	/// <summary>
	/// The listing's picture is downloaded once, then kept on the listing.
	/// </summary>
	private static void SetListingImage (WWW resource)
	{
		// Keeping the texture on the listing lets the next SetListing for it skip the download.
		listing.SaveImage (resource.texture);
		_instance.picture.mainTexture = listing.picture;
	}

	public static void SetListing (Listing value)
	{
		listing = value;
		// Clears any message left over from the previous listing.
		_instance.message.text = "";
		_instance.picture.mainTexture = listing.picture;
		if (listing.picture == null && !string.IsNullOrEmpty (listing.pictureURL))
			Database.GetResource (SetListingImage, listing.pictureURL);

		_instance.username.text = listing.user.username;
		_instance.karma.text = listing.user.karma.ToString ();
		// Car.Load gives null for a car id of 0, and that case shows "None".
		_instance.vehicle.text = listing.car != null ? listing.car.ToString () : "None";
		// For example, the RulesTests location gives "1 Main St" on one line and "X, OK 12345"
		// below it, using the State enum's name.
		_instance.address.text = listing.location.address + "\n" + listing.location.city + ", " + listing.location.state + " " + listing.location.zip;
		_instance.details.text = listing.details;
		_instance.time.text = listing.end.ToString ("t");
	}

	public static void SetMessage (string text)
	{
		_instance.message.text = text;
	}
}
