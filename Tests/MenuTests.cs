/*
 * Checks that Menu shows one panel under UIRoot/Menus at a time and that Back walks the history
 * one step per click. It also checks the two headers' titles and buttons around an animated
 * change. The second test covers the clock, the logo animation, the message screen, the fish menu
 * and Reset rebuilding UIRoot.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Lists every MenuEnum whose panel is active, in enum order, so a one-element result means
	/// exactly one menu is showing.
	/// </summary>
	private static MenuEnum[] Open ()
	{
		return Enum.GetValues<MenuEnum> ().Where (m => Program.Find ("UIRoot/Menus/" + m).activeSelf).ToArray ();
	}

	[Fact]
	public void MenusShowOneAtATimeWithTheirHeaderAndGoBackStepByStep ()
	{
		Host.Start ();
		Host.Login (Host.Register ());
		Assert.Equal (new[] { MenuEnum.Map }, Open ());
		Assert.Equal ("Map", Host.Text ("UIRoot/Header/Title"));
		Assert.True (Host.Active ("UIRoot/Header/Menu") && !Host.Active ("UIRoot/Header/Back") && !Host.Active ("UIRoot/Header/Home"));

		Host.Run ("click UIRoot/Header/Menu");
		Assert.Equal ("Map", Host.Text ("UIRoot/Header/Title"));
		// After an animated change, the main header keeps the old title. The transition header
		// carries the new one, "MainMenu" split at capitals by Menu's regex.
		Assert.Equal ("Main Menu", Host.Text ("UIRoot/TransitionHeader/Title"));
		Assert.True (Host.Active ("UIRoot/TransitionHeader/Back") && Host.Active ("UIRoot/TransitionHeader/Home") && !Host.Active ("UIRoot/TransitionHeader/Menu"));
		Host.Run ("click UIRoot/Menus/MainMenu/Profile");
		Assert.Equal (new[] { MenuEnum.Profile }, Open ());
		Assert.Equal ("Main Menu", Host.Text ("UIRoot/Header/Title"));
		Host.Run ("click UIRoot/TransitionHeader/Back");
		// SetMenu pushed Map and then MainMenu, so two Backs pop them in reverse order.
		Assert.Equal (new[] { MenuEnum.MainMenu }, Open ());
		Host.Run ("click UIRoot/TransitionHeader/Back");
		Assert.Equal (new[] { MenuEnum.Map }, Open ());
	}

	[Fact]
	public void TheClockLogoFishMessageScreenAndReset ()
	{
		Host.Start ();
		Assert.Equal (DateTime.Now.ToString ("t"), Host.Text ("UIRoot/Header/Clock"));
		Assert.Contains ("UIRoot/Login/Logo: animation Intro", Host.Run ("click UIRoot/Login/Logo"));
		Assert.False (Host.Active ("UIRoot/MessageScreen"));
		Host.Run ("click UIRoot/TransitionHeader/Messages");
		Assert.True (Host.Active ("UIRoot/MessageScreen"));

		// With animate false the panel changes at once, with no tween to wait for.
		Menu.SetMenu (MenuEnum.CollectFish, false);
		Host.Run ("wait 0.05");
		Assert.False (Host.Active ("UIRoot/Menus/CollectFish/Fish1"));
		Host.Run ("click UIRoot/Menus/CollectFish/Pond");
		UITweener swim = Program.Find ("UIRoot/Menus/CollectFish/Fish2").GetComponent<UITweener> ();
		Assert.True (Host.Active ("UIRoot/Menus/CollectFish/Fish3") && swim.enabled);
		Host.Run ("press UIRoot/Menus/CollectFish/Fish2");
		Assert.False (swim.enabled);

		GameObject before = Program.Find ("UIRoot");
		Menu.SetMenu (MenuEnum.MainMenu, false);
		Host.Run ("click UIRoot/Menus/MainMenu/Reset");
		// Reset must build a new UIRoot object, not reuse the old one.
		Assert.NotSame (before, Program.Find ("UIRoot"));
		Assert.True (Host.Active ("UIRoot/Login") && !Host.Active ("UIRoot/MessageScreen"));
	}
}
