// The scene Unity would load: the objects, their components and the fields set on them, as the
// inspector holds them. Build runs at start and again on Application.LoadLevel(0).
using System;
using System.Linq;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Builds the app's object tree in code. The private helpers each create a named GameObject under
/// an optional parent and attach NGUI or app components. Build calls them in order, then wires the
/// components' fields to one another, to click handlers and to urls derived from url. url is read
/// only inside Build, so it must be set before Build runs, and a later change has no effect until
/// the next Build.
/// </summary>
public static class Scene
{
	/// <summary>The stand-in services' address.</summary>
	public static string url;

	/// <summary>
	/// Parenting happens before SetActive, so an object created inactive is hidden on its own.
	/// Children made under an inactive parent such as ListSpotForm keep activeSelf true but stay
	/// out of the hierarchy until that parent is shown.
	/// </summary>
	private static GameObject Obj (string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Puts the component on a new child rather than on parent itself, so each call adds one level
	/// to the path, as in UIRoot/Menus/Map/Search. Callers reach the object through .gameObject.
	/// </summary>
	private static T Add<T> (string name, GameObject parent) where T : Component, new()
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	private static UILabel Label (string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel> (name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// A null onClick attaches nothing here; several callers pass null and add Submit after
	/// attaching their own component. A null text creates no child label, which is why Feedback,
	/// Next2 and the notification button make their own Label and keep a reference to it.
	/// </summary>
	private static UIButton Button (string name, GameObject parent, Action onClick = null, string text = null)
	{
		UIButton button = Add<UIButton> (name, parent);
		if (onClick != null)
			button.onClick.Add (onClick);
		if (text != null)
			Label ("Label", button.gameObject, text);
		return button;
	}

	/// <summary>
	/// Only the Y component moves. tweenFactor sets where the tween starts between from and to, and
	/// every caller passes 0 or 1. With Slide (form, 0, -600, 1) the List Spot form starts at the
	/// to end, -600, and playing it in reverse brings it to 0.
	/// </summary>
	private static TweenAnchors Slide (GameObject go, float fromY, float toY, float factor)
	{
		TweenAnchors tween = go.AddComponent<TweenAnchors> ();
		tween.from = new Vector3 (0, fromY, 0);
		tween.to = new Vector3 (0, toY, 0);
		tween.tweenFactor = factor;
		return tween;
	}

	/// <summary>
	/// Attaches the tween player to on, the object that triggers it, and aims it at target.
	/// EnableThenPlay activates an inactive target before playing, which the forms created inactive
	/// need. DisableAfterForward and DisableAfterReverse deactivate the target once it finishes in
	/// that direction, and DoNotDisable leaves it shown.
	/// </summary>
	private static UIPlayTween PlayTween (GameObject on, GameObject target, EnableCondition enable, DisableCondition disable)
	{
		UIPlayTween play = on.AddComponent<UIPlayTween> ();
		play.tweenTarget = target;
		play.ifDisabledOnPlay = enable;
		play.disableWhenFinished = disable;
		return play;
	}

	/// <summary>
	/// Builds a header panel with a title, a Home button that goes to the Map menu, a Menu button
	/// that goes to MainMenu, an empty Messages object and a Back object. Only the transition
	/// header gets a slide, from 100 to 0, starting at factor 1.
	/// </summary>
	private static Header Header (string name, GameObject parent, bool isTransition)
	{
		GameObject go = Obj (name, parent);
		Header header = go.AddComponent<Header> ();
		header.panel = go.AddComponent<UIPanel> ();
		header.label = Label ("Title", go);
		header.home = Button ("Home", go, () => Menu.SetMenu (MenuEnum.Map, true)).gameObject;
		header.messages = Obj ("Messages", go);
		header.menu = Button ("Menu", go, () => Menu.SetMenu (MenuEnum.MainMenu, true)).gameObject;
		// Back gets BackButton but no UIButton or label, unlike Home and Menu.
		header.back = Obj ("Back", go);
		header.back.AddComponent<BackButton> ();
		header.isTransition = isTransition;
		if (isTransition)
			header.tweener = Slide (go, 100, 0, 1);
		return header;
	}

	/// <summary>
	/// The FeedbackButton sits on the menu panel itself, and the form holding the text input starts
	/// hidden at -300. The Submit button both calls Submit and carries the UIPlayTween stored as
	/// tween, which activates the form before playing and hides it after playing back. Its label is
	/// created separately so it can be kept as buttonLabel.
	/// </summary>
	private static FeedbackButton Feedback (GameObject panel, bool listing)
	{
		FeedbackButton feedback = panel.AddComponent<FeedbackButton> ();
		feedback.listing = listing;
		GameObject form = Obj ("Form", panel, false);
		Slide (form, -300, 0, 0);
		feedback.feedback = Add<UIInput> ("Text", form);
		feedback.message = Label ("Message", panel);
		UIButton submit = Button ("Submit", panel, feedback.Submit);
		feedback.buttonLabel = Label ("Label", submit.gameObject, "Give Feedback");
		feedback.buttons = new[] { submit };
		feedback.tween = PlayTween (submit.gameObject, form, EnableCondition.EnableThenPlay, DisableCondition.DisableAfterReverse);
		return feedback;
	}

	/// <summary>
	/// Each run creates a fresh set of objects and reassigns static settings such as the directions
	/// url, so a reload picks up a changed url. The order matters: the menu panels exist before
	/// anything is placed on them, deviceCamera before the camera buttons, the login panel before
	/// Registration and Logout reference it, and the headers before MessageScreen is attached to
	/// them.
	/// </summary>
	public static void Build ()
	{
		// The map camera looks down on the tiles; the NGUI camera, the second, shows the markers.
		Camera mapCamera = Obj ("MapCamera").AddComponent<Camera> ();
		// Tagging it MainCamera makes Camera.main return this camera rather than the UI one.
		mapCamera.gameObject.tag = "MainCamera";
		// A 90-degree pitch points the camera straight down the Y axis from half a unit above the
		// map plane. orthographicSize 0.25 is the half-height of its view in world units.
		mapCamera.transform.rotation = Quaternion.Euler (90, 0, 0);
		mapCamera.transform.position = new Vector3 (0, 0.5f, 0);
		mapCamera.orthographicSize = 0.25f;
		Obj ("UICamera").AddComponent<Camera> ().orthographicSize = 1;

		GameObject databaseObject = Obj ("Database");
		// All service urls share one base: Database uses url + "/api", Geocode url + "/geocode",
		// directions url + "/directions", and the map tiles below url + "/staticmap". A null url
		// leaves only the suffix.
		databaseObject.AddComponent<Database> ().url = url + "/api";
		databaseObject.AddComponent<Geocode> ().url = url + "/geocode";
		OnlineMapsGoogleAPIQuery.url = url + "/directions";

		GameObject root = Obj ("UIRoot");
		PanelManager panels = Obj ("PanelManager").AddComponent<PanelManager> ();
		// There are two headers: the plain one, which holds the clock label, and the transition
		// one, which slides in. Both get the same message screen at the end of Build.
		panels.header = Header ("Header", root, false);
		panels.transitionHeader = Header ("TransitionHeader", root, true);
		// Clock sits on UIRoot, but its one label lives under the plain header.
		var clock = root.AddComponent<Clock> ();
		clock.timeLabel = new[] { Label ("Clock", panels.header.gameObject) };

		// One panel per menu, indexed by MenuEnum's number; screens that set themselves up start active.
		GameObject menus = Obj ("Menus", root);
		// The array is sized by the largest enum number plus one, so (int)menu is always a valid
		// index even if the numbers skip values. For example, members numbered 0, 1 and 5 give an
		// array of six, with slots 2 to 4 left null.
		panels.menus = new UIPanel[Enum.GetValues (typeof(MenuEnum)).Cast<int> ().Max () + 1];
		// Each panel is a child of Menus, named by ToString, which gives paths such as
		// UIRoot/Menus/SpotDetails that the tests use.
		foreach (MenuEnum menu in Enum.GetValues (typeof(MenuEnum)))
			panels.menus[(int)menu] = Add<UIPanel> (menu.ToString (), menus);
		Func<MenuEnum, GameObject> panel = menu => panels.menus[(int)menu].gameObject;
		// This runs only after every panel exists. The four panels listed stay active, and every
		// other menu panel starts hidden.
		foreach (MenuEnum menu in Enum.GetValues (typeof(MenuEnum)))
			panel (menu).SetActive (menu == MenuEnum.Map || menu == MenuEnum.SpotDetails || menu == MenuEnum.Exchange || menu == MenuEnum.Karma);

		// The map: tiles and marker anchors under World/Map, marker widgets on MapMarkers behind the menus.
		GameObject map = panel (MenuEnum.Map);
		// The map manager lives on World/Map, outside UIRoot, while its controls go on the Map
		// menu panel.
		MapManager manager = Obj ("Map", Obj ("World")).AddComponent<MapManager> ();
		manager.search = Add<UIInput> ("Search", map);
		Button ("Go", map, manager.Submit);
		// Zoom and centering are static MapManager methods passed directly as click actions, while
		// Go calls the instance's Submit.
		Button ("ZoomIn", map, MapManager.ZoomIn);
		Button ("ZoomOut", map, MapManager.ZoomOut);
		Button ("CenterUser", map, MapManager.CenterOnUser);
		Add<ToggleMapDrag> ("ToggleDrag", map);
		// The drag component is pointed at mapCamera rather than the UI camera.
		manager.drag = Add<UIDragCamera> ("Drag", map);
		manager.drag.target = mapCamera;
		// MapMarkers is a panel directly under UIRoot and a sibling of Menus; tests click markers
		// under it, such as UIRoot/MapMarkers/Spot/Marker.
		manager.map = Add<UIPanel> ("MapMarkers", root);
		// The tile template carries the tile component with url + "/staticmap" and a Renderer.
		// mapPrefab and spotPrefab are stored as Transforms.
		GameObject tile = Engine.Prefab (Obj ("Tile"));
		tile.AddComponent<GoogleMap> ().url = url + "/staticmap";
		tile.AddComponent<Renderer> ();
		manager.mapPrefab = tile.transform;
		manager.spotPrefab = Engine.Prefab (Obj ("MapPos")).transform;
		// Builds one marker template. A listing marker gets a Marker child with ListingMarker,
		// whose label is a UILabel on GetChild (0). That child is the same Marker object, since
		// the template had no other children. A user-location marker gets UserLocMarker and no
		// label.
		Func<string, bool, Transform> marker = (name, listing) => {
			GameObject prefab = Engine.Prefab (Obj (name));
			if (listing)
				Add<ListingMarker> ("Marker", prefab).label = prefab.transform.GetChild (0).gameObject.AddComponent<UILabel> ();
			else
				Add<UserLocMarker> ("Marker", prefab);
			return prefab.transform;
		};
		manager.spotNGUIPrefab = marker ("Spot", true);
		manager.claimNGUIPrefab = marker ("Claim", true);
		manager.sellNGUIPrefab = marker ("Sell", true);
		manager.userLocPrefab = marker ("UserLoc", false);
		manager.otherUserLocPrefab = marker ("OtherUserLoc", false);

		// One device camera preview, hidden until used, is shared by both camera buttons that
		// cameraButton makes.
		DeviceCamera deviceCamera = Obj ("CameraPreview", root, false).AddComponent<DeviceCamera> ();
		deviceCamera.preview = Add<UITexture> ("Preview", deviceCamera.gameObject);
		// Makes a Camera child on parent, with a Photo texture for the picture taken. Each button
		// points at the single deviceCamera; one is used on the List Spot form and one on the
		// registration Car step.
		Func<GameObject, CameraButton> cameraButton = parent => {
			CameraButton button = Add<CameraButton> ("Camera", parent);
			button.cam = deviceCamera;
			button.texture = Add<UITexture> ("Photo", button.gameObject);
			return button;
		};

		// The footer and the List Spot form it opens.
		GameObject footerObject = Obj ("Footer", root);
		Footer footer = footerObject.AddComponent<Footer> ();
		GameObject form = Obj ("ListSpotForm", root, false);
		Slide (form, 0, -600, 1);
		footer.listSpot = Button ("ListSpot", footerObject, null, "List Spot");
		PlayTween (footer.listSpot.gameObject, form, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
		// Plays in reverse, from factor 1 toward 0, which moves the form from -600 to 0.
		footer.listSpot.onClick.Add (() => footer.listSpot.GetComponent<UIPlayTween> ().Play (false));
		// Spot Listed and Exchange Details both carry SpotDetailsButton and are hidden below, so
		// List Spot is the only footer button visible at start.
		footer.spotListed = Button ("SpotListed", footerObject, null, "Spot Listed");
		footer.spotListed.gameObject.AddComponent<SpotDetailsButton> ();
		footer.exchangeDetails = Button ("ExchangeDetails", footerObject);
		footer.exchangeDetails.gameObject.AddComponent<SpotDetailsButton> ();
		footer.exchangeDetailsLabel = Label ("Label", footer.exchangeDetails.gameObject, "Exchange Details").gameObject;
		// The countdown is its own child, with Countdown and its UILabel on the same object, so it
		// can be hidden apart from the Exchange Details label.
		footer.countdownLabel = Obj ("Countdown", footer.exchangeDetails.gameObject);
		footer.countdownLabel.AddComponent<Countdown> ().countdownLabel = footer.countdownLabel.AddComponent<UILabel> ();
		footer.spotListed.gameObject.SetActive (false);
		footer.exchangeDetails.gameObject.SetActive (false);

		// The End input shares its object with SetTime, and ListSpotButton gets a reference to
		// that SetTime.
		SetTime end = Add<SetTime> ("End", form);
		end.timeInput = end.gameObject.AddComponent<UIInput> ();
		footer.listSpot.gameObject.AddComponent<ListSpotButton> ().end = end;
		CurrentLocationButton location = Button ("CurrentLocation", form, null, "Current Location").gameObject.AddComponent<CurrentLocationButton> ();
		location.street = Add<UIInput> ("Street", form);
		location.city = Add<UIInput> ("City", form);
		location.state = Add<UIInput> ("State", form);
		location.zip = Add<UIInput> ("Zip", form);
		// Post calls Submit on click and is handed the end input, the location button with its
		// four address fields, the details input, the picture button and the message label.
		PostSpotButton post = Button ("Post", form, null, "Post").gameObject.AddComponent<PostSpotButton> ();
		post.GetComponent<UIButton> ().onClick.Add (post.Submit);
		post.postSpotButton = post.GetComponent<UIButton> ();
		post.end = end.timeInput;
		post.location = location;
		post.details = Add<UIInput> ("Details", form);
		post.picture = cameraButton (form);
		post.message = Label ("Message", form);
		// Playing this forward slides the form from 0 back to -600 and then hides it. DoNothing
		// means the tween never re-shows an already hidden form.
		PlayTween (post.gameObject, form, EnableCondition.DoNothing, DisableCondition.DisableAfterForward);
		ImParkedButton parked = Button ("ImParked", form, null, "I'm Parked").gameObject.AddComponent<ImParkedButton> ();
		parked.imParkedButton = parked.GetComponent<UIButton> ();
		parked.message = post.message;
		PlayTween (parked.gameObject, form, EnableCondition.DoNothing, DisableCondition.DisableAfterForward);

		// Login, over everything until it slides out.
		GameObject login = Obj ("Login", root);
		UIPanel loginPanel = login.AddComponent<UIPanel> ();
		// The panel starts at factor 0, in place; playing forward lifts it 1200 up, and the tween
		// in tweenOut hides it afterwards.
		Slide (login, 0, 1200, 0);
		GameObject logo = Obj ("Logo", login);
		logo.AddComponent<Animation> ().clips["Intro"] = 1;
		LogoAnimation logoAnimation = logo.AddComponent<LogoAnimation> ();
		logoAnimation.clipName = "Intro";
		logo.AddComponent<UIButton> ().onClick.Add (logoAnimation.Play);
		LoginButton loginButton = Button ("Login", login, null, "Log In").gameObject.AddComponent<LoginButton> ();
		loginButton.loginButton = loginButton.GetComponent<UIButton> ();
		loginButton.username = Add<UIInput> ("Username", login);
		loginButton.password = Add<UIInput> ("Password", login);
		loginButton.message = Label ("Message", login);
		GameObject remember = Button ("RememberMe", login, null, "Remember Me").gameObject;
		remember.AddComponent<RememberMeToggle> ();
		GameObject check = Obj ("Check", remember);
		// The check mark starts at -50, the from end. rememberPassword plays it toward 0 or back
		// and never disables it.
		Slide (check, -50, 0, 0);
		loginButton.rememberPassword = PlayTween (remember, check, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
		// NGUI plays it on each click; this runs before RememberMeToggle flips the flag, so it plays toward the new value.
		remember.GetComponent<UIButton> ().onClick.Add (() => loginButton.rememberPassword.Play (!LoginButton.savePassword));
		// tweenOut is a one-element array whose tween slides the login panel out and hides it
		// after the forward play.
		loginButton.tweenOut = new[] { PlayTween (loginButton.gameObject, login, EnableCondition.DoNothing, DisableCondition.DisableAfterForward) };

		// The registration wizard, sliding in over the login panel.
		GameObject registration = Obj ("Registration", root, false);
		registration.AddComponent<UIPanel> ();
		// Registration starts hidden at -1200. The Register button on the login panel activates it
		// and plays it forward to 0.
		Slide (registration, -1200, 0, 0);
		UIPlayTween openRegistration = PlayTween (Button ("Register", login, null, "Register").gameObject, registration, EnableCondition.EnableThenPlay, DisableCondition.DoNotDisable);
		openRegistration.GetComponent<UIButton> ().onClick.Add (() => openRegistration.Play (true));
		// Next is an object holding a Button child, which gives the path
		// UIRoot/Registration/Next/Button. The RegisterButton on that child also receives both
		// panels.
		RegisterButton register = Button ("Button", Obj ("Next", registration), null, "Next").gameObject.AddComponent<RegisterButton> ();
		register.loginPanel = loginPanel;
		register.registrationPanel = registration.GetComponent<UIPanel> ();
		register.nextButton1 = register.GetComponent<UIButton> ();
		register.cancelButton = Button ("Button", Obj ("Cancel", registration), register.Cancel, "Cancel");
		register.buttonDivider = Obj ("Divider", registration);
		// The second Next button calls register.Next and starts hidden. nextButton2 holds its
		// label rather than the button.
		GameObject next2 = Button ("Next2", registration, register.Next).gameObject;
		register.nextButton2 = Label ("Label", next2, "Next");
		next2.SetActive (false);
		GameObject general = Obj ("General", registration);
		// General starts at factor 1, at offset 0 and in view, while Car and Finished start at
		// factor 0, offset 600 on Y.
		register.registrationGeneral = Slide (general, -600, 0, 1);
		register.firstName = Add<UIInput> ("FirstName", general);
		register.lastName = Add<UIInput> ("LastName", general);
		register.username = Add<UIInput> ("Username", general);
		register.email = Add<UIInput> ("Email", general);
		register.password = Add<UIInput> ("Password", general);
		register.passwordConfirm = Add<UIInput> ("PasswordConfirm", general);
		GameObject car = Obj ("Car", registration);
		register.registrationCar = Slide (car, 600, 0, 0);
		register.make = Add<UIInput> ("Make", car);
		register.model = Add<UIInput> ("Model", car);
		register.plate = Add<UIInput> ("Plate", car);
		register.description = Add<UIInput> ("Description", car);
		register.picture = cameraButton (car);
		register.registrationFinished = Slide (Obj ("Finished", registration), 600, 0, 0);
		Label ("Label", register.registrationFinished.gameObject, "All set!");
		register.registerError = Label ("Error", registration);

		// Spot Details, with the claim (or cancel) and Return to Car buttons.
		GameObject details = panel (MenuEnum.SpotDetails);
		SpotDetails spot = details.AddComponent<SpotDetails> ();
		spot.username = Label ("Username", details);
		spot.karma = Label ("Karma", details);
		spot.vehicle = Label ("Vehicle", details);
		spot.address = Label ("Address", details);
		spot.time = Label ("Time", details);
		spot.details = Label ("Details", details);
		spot.message = Label ("Message", details);
		spot.picture = Add<UITexture> ("Picture", details);
		// One button serves to claim and to cancel; ClaimTests have the owner use it to cancel
		// their own listing.
		ClaimSpotButton claim = Button ("Claim", details, null, "Claim / Cancel").gameObject.AddComponent<ClaimSpotButton> ();
		claim.claimSpotButton = claim.GetComponent<UIButton> ();
		claim.claimSpotButton.onClick.Add (claim.Submit);
		ReturnToCarButton returnToCar = Button ("ReturnToCar", details, null, "Return to Car").gameObject.AddComponent<ReturnToCarButton> ();
		returnToCar.returnToCarButton = returnToCar.GetComponent<UIButton> ();
		returnToCar.returnToCarButton.onClick.Add (returnToCar.Submit);

		// The exchange screen; its finish button is a ClaimSpotButton with claimed set.
		GameObject exchange = panel (MenuEnum.Exchange);
		ExchangeDetails exchangeDetails = exchange.AddComponent<ExchangeDetails> ();
		exchangeDetails.panel = exchange.GetComponent<UIPanel> ();
		exchangeDetails.username = Label ("Username", exchange);
		exchangeDetails.karma = Label ("Karma", exchange);
		exchangeDetails.vehicle = Label ("Vehicle", exchange);
		exchangeDetails.address = Label ("Address", exchange);
		exchangeDetails.location = Label ("Location", exchange);
		exchangeDetails.time = Label ("Time", exchange);
		exchangeDetails.picture = Add<UITexture> ("Picture", exchange);
		exchangeDetails.exchangeLabel = Label ("FinishLabel", exchange);
		// Finish has no label of its own, since FinishLabel is on the panel. Its object is stored
		// as exchangeButton, and the tests expect it to stay inactive until near the end time.
		ClaimSpotButton finish = Button ("Finish", exchange).gameObject.AddComponent<ClaimSpotButton> ();
		finish.claimed = true;
		finish.claimSpotButton = finish.GetComponent<UIButton> ();
		finish.claimSpotButton.onClick.Add (finish.Submit);
		exchangeDetails.exchangeButton = finish.gameObject;

		// These two panels have the same layout and differ in listing: true for feedback after an
		// exchange, false for general feedback.
		Feedback (panel (MenuEnum.MarkTransaction), true);
		Feedback (panel (MenuEnum.Feedback), false);

		GameObject karmaPanel = panel (MenuEnum.Karma);
		Karma karma = karmaPanel.AddComponent<Karma> ();
		karma.karma = Label ("Value", karmaPanel);
		// Up and Down are plain objects carrying KarmaUp and KarmaDown, with no UIButton. Positive
		// and Negative are buttons that call Karma's methods.
		Add<KarmaUp> ("Up", karmaPanel);
		Add<KarmaDown> ("Down", karmaPanel);
		Button ("Positive", karmaPanel, karma.Positive);
		Button ("Negative", karmaPanel, karma.Negative);
		CompleteTransactionButton complete = Button ("Complete", karmaPanel, null, "Complete").gameObject.AddComponent<CompleteTransactionButton> ();
		// buttons is a one-element array holding Complete's own UIButton.
		complete.buttons = new[] { complete.GetComponent<UIButton> () };
		complete.buttons[0].onClick.Add (complete.Submit);
		complete.message = Label ("Message", karmaPanel);
		Label ("Label", panel (MenuEnum.TransactionFinish), "Thank you for the exchange!");

		GameObject profile = panel (MenuEnum.Profile);
		// UserInfo is on UIRoot rather than on the Profile panel, but its labels are under
		// Profile.
		UserInfo info = root.AddComponent<UserInfo> ();
		info.username = Label ("Username", profile);
		info.karma = Label ("Karma", profile);
		info.car = Label ("Car", profile);

		GameObject mainMenu = panel (MenuEnum.MainMenu);
		// Profile, Feedback and Fish switch menus directly, while Logout and Reset rely on their
		// own components; Logout is handed the login panel.
		Button ("Profile", mainMenu, () => Menu.SetMenu (MenuEnum.Profile, true), "Profile");
		Button ("Feedback", mainMenu, () => Menu.SetMenu (MenuEnum.Feedback, true), "Feedback");
		Button ("Fish", mainMenu, () => Menu.SetMenu (MenuEnum.CollectFish, true), "Collect Fish");
		Button ("Logout", mainMenu, null, "Log Out").gameObject.AddComponent<LogoutButton> ().loginPanel = loginPanel;
		Button ("Reset", mainMenu, null, "Reset").gameObject.AddComponent<ResetApp> ();

		GameObject pond = panel (MenuEnum.CollectFish);
		Fish fish = Obj ("Pond", pond).AddComponent<Fish> ();
		// Each fish is a child of the pond panel and slides from -100 to 100. This is the only
		// tween Build enables itself, and FishMovement gets a reference to it.
		Func<string, GameObject> swimmer = name => {
			GameObject one = Obj (name, pond);
			TweenAnchors swim = Slide (one, -100, 100, 0);
			swim.enabled = true;
			one.AddComponent<FishMovement> ().tween = swim;
			return one;
		};
		fish.fish1 = swimmer ("Fish1");
		fish.fish2 = swimmer ("Fish2");
		fish.fish3 = swimmer ("Fish3");

		// Both headers' Messages objects get a MessageScreen pointing at the one MessageScreen
		// object under UIRoot, which starts active with its "No messages" label.
		MessageScreen messages = panels.header.messages.AddComponent<MessageScreen> ();
		messages.messageScreen = Obj ("MessageScreen", root);
		Label ("Label", messages.messageScreen, "No messages");
		panels.transitionHeader.messages.AddComponent<MessageScreen> ().messageScreen = messages.messageScreen;

		// The notification panel starts hidden. button holds the label of the button whose click
		// calls Click, not the button itself.
		NotificationManager notifications = Obj ("NotificationManager").AddComponent<NotificationManager> ();
		notifications.panel = Obj ("Notification", root, false);
		notifications.title = Label ("Title", notifications.panel);
		notifications.message = Label ("Message", notifications.panel);
		notifications.button = Label ("Label", Button ("Button", notifications.panel, notifications.Click).gameObject);
	}
}
