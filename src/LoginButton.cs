/*
 * Logs the player in. Submit stores the credentials with Database.SetLogin and requests the user's
 * details. LoginCallback then builds the player and its listings from the reply, moves to the map
 * and plays the tweens that hide the login UI. When savePassword is set, a successful login saves
 * the username and the SimpleAES-encrypted password to PlayerPrefs. Start replays saved values to
 * log in automatically, and a rejected login removes them.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class LoginButton : MonoBehaviour 
{
	public UIInput username;
	public UIInput password;
	public UIButton loginButton;
	public UILabel message;
    public static bool savePassword;
	public UIPlayTween rememberPassword;
	public UIPlayTween[] tweenOut;

    private void Start()
    {
        // A saved username means saved credentials, so the remember toggle is shown as on and the
        // static savePassword flag is set before submitting.
        if (PlayerPrefs.HasKey("username"))
        {
            savePassword = true;
			rememberPassword.Play(forward: true);
            username.value = PlayerPrefs.GetString("username");
            password.value = new SimpleAES().DecryptString(PlayerPrefs.GetString("password"));
            Submit();
        }
    }

    private void OnClick() 
    {
        Submit();
	}

    private void Submit()
    {
        // Empty fields stop here, before any control is disabled or any request is sent.
        if (String.IsNullOrEmpty(username.value) || String.IsNullOrEmpty(password.value))
        {
            message.text = "Missing login information";
            return;
        }

        SetEnabled(false);
        Database.SetLogin(username.value, password.value);
        DatabaseController.UserDetails(LoginCallback, username.value);
    }

	public void LoginCallback(DatabaseResponse response, JSONNode node) 
    {
		switch(response) 
        {
			case DatabaseResponse.SUCCESS:
				User.SetPlayer (User.Load (node));

				foreach (var listing in node["listings"].Childs) 
                {
                    Listing.Load(listing);
                }

                Menu.SetMenu(MenuEnum.Map, false);
                MapManager.CenterGPS();

				foreach (var tween in tweenOut) 
                {
					tween.Play (true);
				}

                Database.SetLogin(username.value, password.value);
	
	            if (savePassword)
	            {
                    PlayerPrefs.SetString("username", username.value);
                    PlayerPrefs.SetString("password", new SimpleAES().EncryptToString(password.value));
	                PlayerPrefs.Save();
	            }

                UserInfo.Refresh();

                // Clearing the inputs after saving keeps the credentials out of the form once
                // logged in.
                username.value = null;
                password.value = null;
				break;
			default:
				
				if(node != null && node["error"] != null) 
                {
					message.text = node["error"].Value;

                    // Saved credentials are deleted only for an invalid-credentials response that
                    // also carries error text.
                    if (response == DatabaseResponse.INVALID_CREDENTIALS && PlayerPrefs.HasKey("username"))
                    {
                        PlayerPrefs.DeleteKey("username");
                        PlayerPrefs.DeleteKey("password");
	                    PlayerPrefs.Save();
                    }
				} 
				else 
				{
					message.text = "An unknown error has occurred.  Please wait a while and try again.";
				}
				break;
		}

		SetEnabled();
	}

    private void SetEnabled(bool enable = true)
    {
		username.enabled = enable;
		password.enabled = enable;
        loginButton.enabled = enable;
	}
}
