using UnityEngine;

/// <summary>
/// A listing's marker: its label shows the end time and status; a tap opens Spot Details on it.
/// </summary>
public class ListingMarker : Marker
{
	public Listing listing;
	public UILabel label;

	private void Start ()
	{
		Refresh ();
	}

	private void Update ()
	{
		Reposition ();
	}

	public void Refresh ()
	{
		label.text = listing.end.ToString ("t") + " " + listing.status;
	}

	private void OnClick ()
	{
		MapManager.DisableControls ();
		SpotDetails.SetListing (listing);
		Menu.SetMenu (MenuEnum.SpotDetails, true);
	}
}
