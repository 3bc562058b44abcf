/*
 * Checks registration. Success sets User.player with its car, and the server serves the car photo
 * as exactly the PNG held on the Car. The first step reports a missing field, then mismatched
 * passwords, then a taken username from the back end. Cancel and a failed second step are checked
 * as well.
 */
using System.Net.Http;
using UnityEngine;
using Xunit;

public class RegisterTests
{
	private const string General = "UIRoot/Registration/General/";

	[Fact]
	public void RegisteringMakesTheAccountAndItsCarWithThePhoto ()
	{
		Host.Start ();
		string name = Host.Register ();
		Assert.Equal (name, User.player.username);
		Car car = User.player.activeCar;
		Assert.Equal ("7ABC123", car.plate);
		// The served bytes must equal the PNG encoding of the car's picture texture, byte for
		// byte.
		byte[] served = new HttpClient ().GetByteArrayAsync (car.pictureURL).Result;
		Assert.Equal (car.picture.EncodeToPNG (), served);
		Host.Run ("wait 0.4");
		Assert.False (Host.Active ("UIRoot/Registration"));
		Assert.Equal ("Get Started!", Host.Text ("UIRoot/Registration/Next2/Label"));
		Assert.Contains ("marker: UserLoc", Host.Run ());
	}

	[Fact]
	public void TheFirstStepChecksItsFieldsAndATakenUsername ()
	{
		Host.Start ();
		string name = Host.Register ();
		Host.Fresh ();
		// Only the first name is typed, so the missing-information check fires before any other.
		Host.Run ("click UIRoot/Login/Register", "type " + General + "FirstName Bo", "click UIRoot/Registration/Next/Button");
		Assert.Equal ("Missing information", Host.Text ("UIRoot/Registration/Error"));
		Host.Run ("type " + General + "LastName Li", "type " + General + "Username " + name, "type " + General + "Email b@x", "type " + General + "Password a", "type " + General + "PasswordConfirm b", "click UIRoot/Registration/Next/Button");
		Assert.Equal ("Passwords do not match", Host.Text ("UIRoot/Registration/Error"));
		Host.Run ("type " + General + "PasswordConfirm a", "click UIRoot/Registration/Next/Button");
		Assert.Equal ("That username is already taken.", Host.Text ("UIRoot/Registration/Error"));
		// After the back end refuses, the Next button is shown and enabled again for another try.
		Assert.True (Host.Active ("UIRoot/Registration/Next/Button") && Host.Enabled ("UIRoot/Registration/Next/Button"));

		// Cancel tweens the registration panel back to factor 0.0 within the 0.4 s wait.
		Assert.Contains ("UIRoot/Registration: tween 0.0", Host.Run ("click UIRoot/Registration/Cancel/Button", "wait 0.4"));
		// Only the username is retyped, so passing the missing check means the fields typed before
		// Cancel were kept.
		Host.Run ("click UIRoot/Login/Register", "type " + General + "Username newname", "click UIRoot/Registration/Next/Button");
		Assert.True (Host.Active ("UIRoot/Registration/Next2"));
		Host.Run ("click UIRoot/Registration/Next2");
		Assert.Equal ("Missing information", Host.Text ("UIRoot/Registration/Error"));
		// A failed second step leaves the label at Next, not Get Started!.
		Assert.Equal ("Next", Host.Text ("UIRoot/Registration/Next2/Label"));
	}
}
