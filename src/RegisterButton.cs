using UnityEngine;
using SimpleJSON;

public class RegisterButton : MonoBehaviour {

	public UIPanel loginPanel;
	public UIPanel registrationPanel;
	public UIButton nextButton1;
	public UILabel nextButton2;
	public UIButton cancelButton;
	public GameObject buttonDivider;
	public UIInput firstName;
	public UIInput lastName;
	public UIInput username;
	public UIInput email;
	public UIInput password;
	public UIInput passwordConfirm;
	public UILabel registerError;
	public UIInput make;
	public UIInput model;
	public UIInput plate;
	public UIInput description;
	public CameraButton picture;
	public UITweener registrationGeneral;
	public UITweener registrationCar;
	public UITweener registrationFinished;

	/// <summary>
	/// 1 means account details, 2 means car details and 3 means finished. Only the success
	/// callbacks advance it, and Cancel resets it.
	/// </summary>
	private int _state = 1;
	
	private void OnClick () {
		Next ();
	}
	
	/// <summary>
	/// Returns to step 1 and slides the registration panel back. The entered values are not
	/// cleared.
	/// </summary>
	public void Cancel () {
		_state = 1;
		registrationPanel.GetComponent<TweenAnchors>().PlayReverse ();
	}
	
	public void Next () {
		// Clears any earlier error so that only this attempt's message shows.
		registerError.text = string.Empty;
		switch (_state) {
		case 1:
			// The confirmation field may be empty at this check, but the mismatch test below then
			// catches it, because password is non-empty.
			if (string.IsNullOrEmpty(firstName.value) ||
			    string.IsNullOrEmpty(lastName.value) ||
			    string.IsNullOrEmpty(username.value) ||
			    string.IsNullOrEmpty(email.value) ||
			    string.IsNullOrEmpty(password.value)) {
				registerError.text = "Missing information";
				return;
			} else if (password.value != passwordConfirm.value) {
				registerError.text = "Passwords do not match";
				return;
			}
			SetEnabled(false);
			// Cancel stays disabled during the request; after a successful sign-up the account
			// exists and the cancel button is hidden, after a failure it comes back.
			cancelButton.enabled = false;
			DatabaseController.Register(RegisterCallback, firstName.value, lastName.value, username.value, email.value, password.value);
			break;
		case 2:
			// Description is optional, unlike make, model and plate.
			if (string.IsNullOrEmpty(make.value) || 
			    string.IsNullOrEmpty(model.value) || 
			    string.IsNullOrEmpty(plate.value)) {
				registerError.text = "Missing information";
				return;
			}
			SetEnabled(false);
			// The login panel closes without animation before the car request is sent; the
			// registration panel stays open.
			loginPanel.CloseImmediate();
			DatabaseController.AddCar (CarCallback, make.value, model.value, plate.value, description.value, picture.photo, true);
			break;
		case 3:
			registrationPanel.Close();
			break;
		}
	}
	
	private void RegisterCallback(DatabaseResponse response, JSONNode node) {
		switch (response) {
		case DatabaseResponse.SUCCESS:
			// The entered credentials become the active login, and the local player is built from
			// the returned id with zero numeric fields.
			Database.SetLogin(username.value, password.value);
			int id = node["id"].AsInt;
			User.SetPlayer(User.Add(id, username.value, 0, 0, null));
			registrationGeneral.PlayReverse();
			registrationCar.PlayForward();
			cancelButton.transform.parent.gameObject.SetActive(false);
			// Swaps the two-button row for the single second next label that the remaining steps
			// use.
			nextButton1.transform.parent.gameObject.SetActive(false);
			buttonDivider.SetActive (false);
			nextButton2.transform.parent.gameObject.SetActive(true);
			// Only a successful registration moves to step 2. Failures leave _state at 1, so Next
			// retries the registration.
			_state = 2;
			MapManager.CenterGPS();
			break;
		default:
			// Guards against a null node, as the other callbacks in this app do.
			if (node != null && node["error"] != null) {
				registerError.text = node["error"].Value;
			} else {
				registerError.text = "An unknown error has occurred.  Please wait a while and try again.";
			}
			cancelButton.enabled = true;
			break;
		}
		// Runs after both outcomes, so the inputs disabled in Next come back either way.
		SetEnabled ();
	}

	/// <summary>
	/// On failure, _state stays at 2 and the next click retries adding the car.
	/// </summary>
	private void CarCallback(DatabaseResponse response, JSONNode node) {
		switch (response) {
		case DatabaseResponse.SUCCESS:
			// Builds the local Car from the returned id and picture value, attaches it to the
			// player and makes it the active car.
			Car car = Car.Add(node["id"].AsInt, make.value, model.value, plate.value, description.value, node["picture"].Value, picture.photo);
			User.player.AddCar(car);
			User.player.SetActiveCar(car);
			registrationCar.PlayReverse();
			registrationFinished.PlayForward();
			// Relabels the second next control for step 3, whose click only closes the panel.
			nextButton2.text = "Get Started!";
			_state = 3;
			break;
		default:
			if (node != null && node["error"] != null) {
				registerError.text = node["error"].Value;
			} else {
				registerError.text = "An unknown error has occurred.  Please wait a while and try again.";
			}
			break;
		}
		SetEnabled ();
	}

	/// <summary>
	/// Toggles the account inputs, both next controls and the picture button. Car inputs and cancel
	/// are not touched here.
	/// </summary>
	private void SetEnabled (bool enable = true) {
		firstName.enabled = enable;
		lastName.enabled = enable;
		username.enabled = enable;
		email.enabled = enable;
		password.enabled = enable;
		passwordConfirm.enabled = enable;
		nextButton1.enabled = enable;
		nextButton2.enabled = enable;
		picture.enabled = enable;
	}
}
