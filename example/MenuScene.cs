/*
 * Builds the main menu scene object by object: a camera, the title screen's buttons and logo,
 * three store screens filled from ranges of the inventory enum, a store panel that slides in, its
 * dialogs, and the objects that route message strings. Screens are tied together only by message
 * names: buttons carry a message, UIMenuManager gets each screen with the message that activates
 * it, SceneManagerScript maps "MsgPlay" to GameLevel, and TriggeredSound and TimedMessageBroadcast
 * nodes react to or send those same names. Trigger, WidgetMessage, Menu and Sound just fill in one
 * settings record or node for MainMenu, and StoreItem chooses an item's parts from where its enum
 * value falls.
 */
using System;
using UnityEngine;

// "MainMenu": the title screen and the store (character, weapon and powerup screens), with the
// dialogs the store opens and the daily bonus.
public static partial class Scenes
{
	/// <summary>
	/// The scene that the "MsgPlay" CameraInfo set up near the end of MainMenu points
	/// SceneManagerScript at.
	/// </summary>
	public const string GameLevel = "Mall";

	static void MainMenu()
	{
		GameObject camera = MainCamera(new Vector3(0, 1, -10));
		camera.AddComponent<CameraNoise>();
		Node("GameManager", null, typeof(GameManager));
		Transform root = Node("UI Root", null).transform;

		GameObject main = Node("MainMenu", root, typeof(MainMenuManager));
		GameObject gameCenter = Button("GameCenterButton", main.transform, "Achievements");
		OnClick(gameCenter, gameCenter.AddComponent<GameCenter>(), "OnGameCenterPressed");
		Button("ParentButton", main.transform, "Parents").AddComponent<UIStringMessageScript>().message = "MsgParents";
		Button("MovieButton", main.transform, "Movie").AddComponent<PlayMovie>();
		Button("PlayButton", main.transform, "Play").AddComponent<UIMessageScript>().message = "MsgCharacterSelect";
		GameObject moreGames = Button("MoreGamesButton", main.transform, "More Games");
		GameObject logo = Node("Logo", main.transform, typeof(UISprite), typeof(Animator), typeof(UIAnimationTrigger));
		logo.GetComponent<Animator>().AddState("Idle", 1, true);
		logo.GetComponent<Animator>().AddState("Bounce", 0.5f, false);
		// The logo bounces both when the title timer fires and on every return to the main menu.
		logo.GetComponent<UIAnimationTrigger>().triggerMessages = new UIAnimationTrigger.TriggerInfo[] { Trigger("MsgTitle", "Bounce"), Trigger("MsgMainMenu", "Bounce") };

		// The screens chain by message: Play sends MsgCharacterSelect, each Next sends the
		// following screen's message, and the powerup screen passes null so it gets a Play button
		// sending MsgPlay instead of Next. The enum bounds must match the ones StoreItem uses to
		// pick an item's type; for example, INV_GUN_TURRET ends the character range and starts the
		// weapon range.
		GameObject characters = StoreScreen("CharacterScreen", root, "Choose your hero", "MsgWeaponSelect", eInventoryItem.INV_NATE, eInventoryItem.INV_GUN_TURRET);
		GameObject weapons = StoreScreen("WeaponScreen", root, "Choose your blaster", "MsgPowerupSelect", eInventoryItem.INV_GUN_TURRET, eInventoryItem.INV_POWERUP_BYE_BYE_BRAINLING);
		GameObject powerups = StoreScreen("PowerupScreen", root, "Pick up to three powerups", null, eInventoryItem.INV_POWERUP_BYE_BYE_BRAINLING, eInventoryItem.INV_NONE);
		Button("PlayButton", powerups.transform, "Play").AddComponent<UIStringMessageScript>().message = "MsgPlay";

		GameObject store = Node("Store", root, typeof(UIStoreScript), typeof(StoreGUIManager), typeof(TweenTransform), typeof(TriggeredTransformTween));
		store.GetComponent<StoreGUIManager>().homeMessage = "MsgMainMenu";
		UIStoreScript storeScript = store.GetComponent<UIStoreScript>();
		storeScript.confirmDialog = ConfirmDialog();
		storeScript.waitDialog = Engine.Asset(() => Label("WaitDialog", null, "Please wait...")).AddComponent<UIWaitDlg>();
		storeScript.messageDialog = MessageDialog("FailDialog", "Sorry, you don't have enough credits.");
		TweenTransform slide = store.GetComponent<TweenTransform>();
		slide.from = Node("StoreOut", root).transform;
		slide.to = Node("StoreIn", root).transform;
		// StoreOut sits 640 units below StoreIn, so the slide brings the store up. The tween is
		// disabled so UITweener.Update does not move it from the first frame; the
		// MsgCharacterSelect trigger set below is what starts it.
		slide.from.localPosition = new Vector3(0, -640, 0);
		slide.enabled = false;
		store.GetComponent<TriggeredTransformTween>().TriggerMessage = "MsgCharacterSelect";

		Banner(root);
		Node("DailyAward", root, typeof(DailyAward)).GetComponent<DailyAward>().messageDialog = MessageDialog("BonusDialog", "");

		UIManager ui = Node("UIManager", null, typeof(UIManager)).GetComponent<UIManager>();
		// Only More Games is routed through UIManager; the other buttons carry their own message
		// scripts.
		ui.widgetMessages = new UIManager.WidgetMessage[] { WidgetMessage(moreGames, "MsgMoreGames") };
		UIMenuManager menus = Node("UIMenuManager", null, typeof(UIMenuManager)).GetComponent<UIMenuManager>();
		// The main screen is the only one marked as default.
		menus.menuList = new UIMenuManager.MenuInfo[] { Menu(main, "MsgMainMenu", true), Menu(characters, "MsgCharacterSelect", false), Menu(weapons, "MsgWeaponSelect", false), Menu(powerups, "MsgPowerupSelect", false) };
		SceneManagerScript scenes = Node("SceneManager", null, typeof(SceneManagerScript)).GetComponent<SceneManagerScript>();
		scenes.msgStartup = "MsgMainMenu";
		SceneManagerScript.CameraInfo play = new SceneManagerScript.CameraInfo();
		play.msg = "MsgPlay";
		play.scene = GameLevel;
		play.useTransition = true;
		scenes.cameraSelector = new SceneManagerScript.CameraInfo[] { play };
		scenes.transition = "Transition";

		// With time 0.5, the timer sends MsgTitle, which bounces the logo and plays the popup
		// sound registered below.
		TimedMessageBroadcast title = Node("TitleTimer", null, typeof(TimedMessageBroadcast)).GetComponent<TimedMessageBroadcast>();
		title.message = "MsgTitle";
		title.time = 0.5f;
		Sound("MsgTitle", "Audio/SFX/sfxMenuPopup");
		Sound("MsgCharacterSelect", "Audio/SFX/sfxSwish");
	}

	static UIAnimationTrigger.TriggerInfo Trigger(string message, string trigger)
	{
		UIAnimationTrigger.TriggerInfo info = new UIAnimationTrigger.TriggerInfo();
		info.msg = message;
		info.triggerName = trigger;
		return info;
	}

	static UIManager.WidgetMessage WidgetMessage(GameObject button, string message)
	{
		UIManager.WidgetMessage widget = new UIManager.WidgetMessage();
		widget.widget = button.GetComponent<UIWidget>();
		widget.eventType = UIManager.eUICallback.OnClick;
		widget.message = message;
		return widget;
	}

	static UIMenuManager.MenuInfo Menu(GameObject screen, string message, bool isDefault)
	{
		UIMenuManager.MenuInfo menu = new UIMenuManager.MenuInfo();
		menu.sceneRoot = screen;
		menu.ActivateMsg = message;
		menu.bDefault = isDefault;
		return menu;
	}

	static void Sound(string message, string path)
	{
		TriggeredSound sound = Node("Sound " + message, null).AddComponent<TriggeredSound>();
		sound.TriggerMessage = message;
		sound.soundPath = path;
	}

	// A store screen with an item for each inventory entry from first up to (not including) last.
	static GameObject StoreScreen(string name, Transform root, string title, string next, eInventoryItem first, eInventoryItem last)
	{
		GameObject screen = Node(name, root);
		Label("Title", screen.transform, title);
		// This relies on the enum's declared order and its ++ step; if first is not below last,
		// the screen gets only its title and Next button.
		for (eInventoryItem item = first; item < last; item++)
		{
			StoreItem(item, screen.transform);
		}
		if (next != null)
		{
			Button("NextButton", screen.transform, "Next").AddComponent<UIMessageScript>().message = next;
		}
		return screen;
	}

	static void StoreItem(eInventoryItem name, Transform parent)
	{
		// The bounds here mirror the screen ranges in MainMenu. For example, INV_NATE is below
		// INV_GUN_TURRET, so it becomes a character and gets InventoryItemCharacter.
		eInventoryType type = name < eInventoryItem.INV_GUN_TURRET ? eInventoryType.TYPE_CHARACTER : name < eInventoryItem.INV_POWERUP_BYE_BYE_BRAINLING ? eInventoryType.TYPE_WEAPON : eInventoryType.TYPE_POWERUP;
		Type script = type == eInventoryType.TYPE_CHARACTER ? typeof(InventoryItemCharacter) : type == eInventoryType.TYPE_WEAPON ? typeof(InventoryItemWeapon) : typeof(InventoryItemPowerup);
		GameObject item = Node(name.ToString(), parent, typeof(UISprite), typeof(BoxCollider), script);
		// The script added as script above is looked up as InventoryItem and told which inventory
		// entry it shows.
		item.GetComponent<InventoryItem>().inventoryName = name;
		Node("Background", item.transform, typeof(UISprite));
		Node("Item", item.transform, typeof(UI2DSprite), typeof(StoreLockedItem));
		Label("Name", item.transform, "");
		Node("Selection", item.transform, typeof(UISprite), typeof(StoreSelection));
		// Characters and weapons get a Lock holding a Price label, plus a Lvl label. Weapons and
		// powerups get a spinning Model. Only weapons get an Upgrade button.
		if (type != eInventoryType.TYPE_POWERUP)
		{
			Label("Price", Node("Lock", item.transform, typeof(UISprite)).transform, "");
			Label("Lvl", item.transform, "");
		}
		if (type != eInventoryType.TYPE_CHARACTER)
		{
			Node("Model", item.transform, typeof(Spin), typeof(ParticleSystem));
		}
		if (type == eInventoryType.TYPE_WEAPON)
		{
			// The Upgrade button calls HandleUpgrade on this item's InventoryItemWeapon and starts
			// hidden.
			GameObject upgrade = Button("Upgrade", item.transform, "Upgrade");
			Label("Cost", upgrade.transform, "");
			OnClick(upgrade, item.GetComponent<InventoryItemWeapon>(), "HandleUpgrade");
			upgrade.SetActive(false);
		}
	}

	/// <summary>
	/// The dialog is built with no parent inside the lambda given to Engine.Asset, and the caller
	/// receives its UIConfirmDlg component; its OK and Cancel buttons are handed to that component.
	/// </summary>
	static UIConfirmDlg ConfirmDialog()
	{
		return Engine.Asset(() =>
		{
			GameObject dialog = Node("ConfirmDialog", null, typeof(UISprite), typeof(UIConfirmDlg), typeof(TweenScale));
			Label("purchase_text1", dialog.transform, "");
			Label("info_text", dialog.transform, "");
			UIConfirmDlg confirm = dialog.GetComponent<UIConfirmDlg>();
			confirm.ok = Button("OK", dialog.transform, "OK").GetComponent<UIButton>();
			confirm.cancel = Button("Cancel", dialog.transform, "Cancel").GetComponent<UIButton>();
			return dialog;
		}).GetComponent<UIConfirmDlg>();
	}

	/// <summary>
	/// Built the same way as ConfirmDialog, with a single OK button. The name and text let MainMenu
	/// make both the fail dialog and the bonus dialog from it; the bonus dialog is given empty
	/// text.
	/// </summary>
	static UIMessageDlg MessageDialog(string name, string text)
	{
		return Engine.Asset(() =>
		{
			GameObject dialog = Node(name, null, typeof(UISprite), typeof(UIMessageDlg));
			Label("Text", dialog.transform, text);
			dialog.GetComponent<UIMessageDlg>().ok = Button("OK", dialog.transform, "OK").GetComponent<UIButton>();
			return dialog;
		}).GetComponent<UIMessageDlg>();
	}
}
