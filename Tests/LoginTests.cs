/*
 * Drives the login screen end to end. Each test starts the host and registers or seeds a driver,
 * then sends command strings through Host.Run and checks the screen text, widget text and active
 * state, PlayerPrefs and User.player. The first test follows remembered credentials through a
 * reset and a logout. The second covers the empty-field check and the back end's wrong-password
 * message. The third shows that saved credentials the back end rejects are deleted.
 */
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void LoginRemembersTheDriverLogsInAgainAfterAResetAndLogsOut ()
	{
		Host.Start ();
		string name = Host.Register ();
		Host.Fresh ();
		string screen = Host.Run ("type UIRoot/Login/Username " + name, "type UIRoot/Login/Password secret", "click UIRoot/Login/RememberMe", "click UIRoot/Login/Login", "wait 0.4");
		Assert.Contains ("menu: Map", screen);
		Assert.Contains ("marker: UserLoc", screen);
		Assert.False (Host.Active ("UIRoot/Login"));
		// A tween factor of 1 means the check mark's tweener sits at its end state, so Remember Me
		// shows as ticked.
		Assert.Equal (1, Program.Find ("UIRoot/Login/RememberMe/Check").GetComponent<UITweener> ().tweenFactor);
		Assert.Equal ("", Host.Text ("UIRoot/Login/Username"));
		Assert.Equal (name, Host.Text ("UIRoot/Menus/Profile/Username"));
		Assert.Equal ("Honda Civic (7ABC123)", Host.Text ("UIRoot/Menus/Profile/Car"));
		Assert.Equal (name, PlayerPrefs.GetString ("username"));
		// The saved password is not the plain text; the third test seeds it in its
		// SimpleAES-encrypted form.
		Assert.NotEqual ("secret", PlayerPrefs.GetString ("password"));

		// Clearing the player first means the player asserted after Reset must have been set
		// again, not left over from this login.
		User.UnsetPlayer ();
		Host.Run ("click UIRoot/Header/Menu", "click UIRoot/Menus/MainMenu/Reset", "wait 0.4");
		Assert.Equal (name, User.player.username);
		Assert.False (Host.Active ("UIRoot/Login"));

		Host.Run ("click UIRoot/Header/Menu", "wait 0.4", "click UIRoot/Menus/MainMenu/Logout");
		Assert.True (Host.Active ("UIRoot/Login"));
		// Logout must delete the remembered username as well as clear User.player.
		Assert.False (PlayerPrefs.HasKey ("username"));
		Assert.Null (User.player);
		Assert.True (Host.Active ("UIRoot/Footer/ListSpot"));
	}

	[Fact]
	public void EmptyFieldsSendNothingAndAWrongPasswordShowsTheBackEndsError ()
	{
		Host.Start ();
		string name = Host.Register ();
		Host.Fresh ();
		Host.Run ("type UIRoot/Login/Username " + name, "click UIRoot/Login/Login");
		Assert.Equal ("Missing login information", Host.Text ("UIRoot/Login/Message"));
		Host.Run ("type UIRoot/Login/Password wrong", "click UIRoot/Login/Login");
		Assert.Equal ("Incorrect username or password.", Host.Text ("UIRoot/Login/Message"));
		Assert.True (Host.Enabled ("UIRoot/Login/Login") && Host.Enabled ("UIRoot/Login/Password"));
		Assert.Null (User.player);
	}

	[Fact]
	public void SavedCredentialsTheBackEndRejectsAreDeleted ()
	{
		Host.Start ();
		PlayerPrefs.SetString ("username", "nobody");
		PlayerPrefs.SetString ("password", new SimpleAES ().EncryptToString ("secret"));
		// Reloading scene 0 with the prefs already written is what triggers the saved-credential
		// login asserted below.
		Application.LoadLevel (0);
		Host.Run ("wait 0.1");
		Assert.Equal ("Incorrect username or password.", Host.Text ("UIRoot/Login/Message"));
		Assert.False (PlayerPrefs.HasKey ("username"));
	}
}
