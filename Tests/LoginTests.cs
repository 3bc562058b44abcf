using Xunit;

public class LoginTests
{
	[Fact]
	public void LoginOpensTheMapWithTheProfile ()
	{
		Host.Fresh ();
		string name = Host.Register ();
		string screen = Host.Login (name);
		Assert.Contains ("menu: Map", screen);
		Assert.Equal (name, Host.Text ("UIRoot/Menus/Profile/Username"));
		Assert.Equal ("Honda Civic (7ABC123)", Host.Text ("UIRoot/Menus/Profile/Car"));
		Assert.Equal ("", Host.Text ("UIRoot/Login/Username"));
		Host.Run ("wait 0.4");
		Assert.False (Host.Active ("UIRoot/Login"));
	}
}
