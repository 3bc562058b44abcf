/*
 * Fills a persistent details panel for one listing. SetListing stores the listing in a static
 * property, puts the footer into countdown mode and starts the Countdown timer, then fills the
 * labels. When the player owns the listing, the buyer and the buyer's car are shown; otherwise the
 * listing's owner and car are shown. Pictures come from a texture already on the model when there
 * is one, else they are fetched by URL, and the callbacks hand the download to SaveImage before
 * showing it. DisableFinish and EnableFinish toggle the finish button and its label, and Countdown
 * calls them.
 */
using UnityEngine;

public class ExchangeDetails : MonoBehaviour
{
#region Properties

	public static Listing listing { get; private set; }

#endregion

#region Variables

	public UIPanel panel;
	public UILabel username;
	public UILabel karma;
	public UILabel vehicle;
	public UILabel address;
	public UILabel location;
	public UILabel time;
	public UILabel exchangeLabel;
	public GameObject exchangeButton;
	public UITexture picture;

	private static ExchangeDetails _instance;

#endregion

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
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

	private void Start()
	{
		// Starts hidden; Awake has already registered the instance by now, so the static methods
		// can still reach its fields.
		gameObject.SetActive(false);
	}

	private static void SetSellerCarImage(WWW resource)
	{
		listing.car.SaveImage(resource.texture);
		_instance.picture.mainTexture = resource.texture;
	}

	private static void SetBuyerCarImage(WWW resource)
	{
		listing.buyerCar.SaveImage(resource.texture);
		_instance.picture.mainTexture = resource.texture;
	}

	private static void SetListingImage(WWW resource)
	{
		listing.SaveImage(resource.texture);
		_instance.picture.mainTexture = resource.texture;
	}

	public static void SetListing(Listing value)
	{
		Footer.SetCountdown();

		listing = value;
		Countdown.BeginCountdown(listing);

		// Cleared first so the previous listing's picture does not stay visible while a download
		// is pending, or when this listing has no picture at all.
		_instance.picture.mainTexture = null;

		User user;
		Car car;

		if (listing.user == User.player)
		{
			user = listing.buyer;
			car = listing.buyerCar;

			if (car != null)
			{
				if (car.picture != null)
				{
					_instance.picture.mainTexture = car.picture;
				}
				else if (!string.IsNullOrEmpty(car.pictureURL))
				{
					Database.GetResource(SetBuyerCarImage, car.pictureURL);
				}
			}
		}
		else
		{
			user = listing.user;
			car = listing.car;

			// For other users' listings the order is: the listing's picture, then its URL, then
			// the car's picture, then the car's URL.
			if (listing.picture != null)
			{
				_instance.picture.mainTexture = listing.picture;
			}
			else
			{
				if (!string.IsNullOrEmpty(listing.pictureURL))
				{
					Database.GetResource(SetListingImage, listing.pictureURL);
				}
				else if (car != null)
				{
					if (car.picture != null)
					{
						_instance.picture.mainTexture = car.picture;
					}
					else if(!string.IsNullOrEmpty(car.pictureURL))
					{
						Database.GetResource(SetSellerCarImage, car.pictureURL);
					}
				}
			}
		}

		_instance.username.text = user.username;
		_instance.karma.text = user.karma.ToString();

		if (car != null)
		{
			_instance.vehicle.text = car.ToString();
			if (!string.IsNullOrEmpty(car.description))
			{
				_instance.vehicle.text += "\n" + car.description;
			}
		}
		else
		{
			_instance.vehicle.text = "None";
		}

		_instance.address.text = listing.location.address + "\n" + listing.location.city + ", " + listing.location.state + " " + listing.location.zip;
		_instance.location.text = listing.details;
		_instance.time.text = listing.end.ToString("t");
	}

	public static void DisableFinish()
	{
		_instance.exchangeButton.SetActive(false);
		_instance.exchangeLabel.text = "Waiting for Exchange Time";
	}

	public static void EnableFinish()
	{
		_instance.exchangeLabel.text = "Finish Exchange";
		_instance.exchangeButton.SetActive(true);
	}
}
