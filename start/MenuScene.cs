/*
 * Builds the main menu scene in code, placing objects the menu scripts would otherwise get from
 * scene data. BuildMainMenu sets up the audio and the MenuManager's hand-built parts, such as the
 * two checkpoint grids and an audio listener that follows the Player tag. Fill then creates every
 * field still empty, and SetAction gives each button its action. Button and UiChild make the UI
 * children that both the builders and Fill use.
 */
using System.Reflection;
using Synobex;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The main menu scene: MenuManager with its canvases, groups, texts and buttons (each
	/// button's action the one its name implies), the replay and checkpoint grids with their
	/// templates, the audio-log panel, the screens of UI_Manager, GameManager and the audio.
	/// </summary>
	static void BuildMainMenu()
	{
		BuildAudio();

		var menu = new GameObject("MenuManager").AddComponent<MenuManager>();
		// Both layouts are set before Fill(menu), so Fill sees the fields as set and does not
		// replace them with empty children.
		menu.layoutReplay = BuildReplayLayout(menu.gameObject);
		menu.layoutSelectCheckpoint = BuildCheckpointLayout(menu.gameObject);
		// Both fields hold the same layout instance, so a change through either one shows in the
		// other.
		menu.layoutCheckpoints = menu.layoutSelectCheckpoint;
		menu.audioSourceTracking = Child(menu.gameObject, "AudioSourceTracking").AddComponent<TrackTarget_AudioSource>();
		menu.audioSourceTracking.targetTag = RegisterUniqueTag.Player;
		menu.audioSourceTracking.gameObject.AddComponent<AudioListener>();
		Fill(menu);

		// The buttons exist only after Fill(menu), which creates them with ButtonActions.None;
		// these calls must follow it, or button would be null.
		SetAction(menu.button_NewGame, ButtonActions.GoMenu_ConfirmNewGame);
		SetAction(menu.button_NewGame_NoSave, ButtonActions.NewGame);
		SetAction(menu.button_NewGameConfirm, ButtonActions.NewGame);
		SetAction(menu.button_NewGameCancel, ButtonActions.GoMainMenuFromSubMenu);
		SetAction(menu.button_Continue, ButtonActions.ContinuePreviousGameSession);
		SetAction(menu.button_Replay, ButtonActions.GoMenu_SelectChapter);
		SetAction(menu.button_SelectChapter, ButtonActions.GoMenu_SelectCheckpoint);
		SetAction(menu.button_Settings, ButtonActions.GoMenu_Settings);
		SetAction(menu.button_Settings_NoSave, ButtonActions.GoMenu_Settings);
		SetAction(menu.button_Exit, ButtonActions.ExitGame);
		SetAction(menu.button_Exit_NoSave, ButtonActions.ExitGame);
		SetAction(menu.button_ResumeGame, ButtonActions.ResumeGame);
		SetAction(menu.button_Respawn, ButtonActions.Respawn);
		SetAction(menu.button_MainMenu, ButtonActions.GoMenu_MainMenu);
		SetAction(menu.button_AudioLogs, ButtonActions.GoMenu_AudioLogs);

		var logs = new GameObject("AudioLogManager").AddComponent<AudioLogManager>();
		Fill(logs);

		var ui = new GameObject("UI_Manager").AddComponent<UI_Manager>();
		Fill(ui);
		// creditRollPlayer must already be set here, by Fill(ui) or otherwise, since Fill reads
		// the object's type and game object.
		Fill(ui.creditRollPlayer);
		// The end screens are hidden until a cutscene shows them.
		foreach (var screen in new[] { ui.blackBackground, ui.theEnd, ui.toBeContinued }) screen.SetActive(false);

		var debug = new GameObject("GameManager").AddComponent<GameManager>();
		debug.logCheckPoints = true;
	}

	static AutoLayout_Buttons_Replay BuildReplayLayout(GameObject parent)
	{
		var layout = UiChild(parent, "Layout_Replay").AddComponent<AutoLayout_Buttons_Replay>();
		layout.button_template = Button(layout.gameObject, "Button_Replay_Template", ButtonActions.LoadCheckpoint);
		layout.button_template.imageField = UiChild(layout.button_template.gameObject, "Thumbnail").AddComponent<Image>();
		// The template starts inactive, so it is never shown as a live button of its own.
		layout.button_template.gameObject.SetActive(false);
		// Fill runs after button_template is set, so only the layout's other empty fields get new
		// children.
		Fill(layout);
		return layout;
	}

	static AutoLayout_Buttons_AllCheckpoints BuildCheckpointLayout(GameObject parent)
	{
		var layout = UiChild(parent, "Layout_SelectCheckpoint").AddComponent<AutoLayout_Buttons_AllCheckpoints>();
		layout.button_template = Button(layout.gameObject, "Button_Checkpoint_Template", ButtonActions.LoadCheckpoint);
		layout.button_template.gameObject.AddComponent<Button_Checkpoint>();
		layout.button_template.gameObject.SetActive(false);
		Fill(layout);
		return layout;
	}

	/// <summary>
	/// A menu button: an Image, a label, its sprites and its action.
	/// </summary>
	static MyButton Button(GameObject parent, string name, ButtonActions action)
	{
		var go = UiChild(parent, name);
		go.AddComponent<Image>();
		var button = go.AddComponent<MyButton>();
		button.buttonAction = action;
		button.displayText = name;
		button.textField = UiChild(go, "Text").AddComponent<Text>();
		button.textField.text = name;
		// Each state's sprite is named after the button plus a suffix, e.g.
		// "Button_Replay_Template_Default".
		button.defaultSprite = new Sprite { name = name + "_Default" };
		button.selectedSprite = new Sprite { name = name + "_Selected" };
		button.pressedSprite = new Sprite { name = name + "_Pressed" };
		button.disabledSprite = new Sprite { name = name + "_Disabled" };
		return button;
	}

	static void SetAction(MyButton button, ButtonActions action)
	{
		// This replaces the action the button already has, such as None from Fill.
		button.buttonAction = action;
	}

	/// <summary>
	/// Gives each unset public GameObject or component field of the component a new child object
	/// named after the field, as scene data would; UI components get a RectTransform.
	/// </summary>
	public static void Fill(Component component)
	{
		// DeclaredOnly limits this to fields the component's own class declares, so fields it
		// inherits stay as they are.
		foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			// The value is cast to UnityEngine.Object, so arrays and plain values come out null
			// and fall through the checks below, while Unity objects that are already set are
			// skipped.
			if (field.GetValue(component) as Object != null) {
				continue;
			}
			if (field.FieldType == typeof(GameObject)) {
				field.SetValue(component, Child(component.gameObject, field.Name));
			} else if (field.FieldType == typeof(MyButton)) {
				field.SetValue(component, Button(component.gameObject, field.Name, ButtonActions.None));
			} else if (field.FieldType == typeof(RectTransform)) {
				field.SetValue(component, UiChild(component.gameObject, field.Name).transform);
			} else if (typeof(Graphic).IsAssignableFrom(field.FieldType)) {
				field.SetValue(component, UiChild(component.gameObject, field.Name).AddComponent(field.FieldType));
			} else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract) {
				field.SetValue(component, Child(component.gameObject, field.Name).AddComponent(field.FieldType));
			}
		}
	}

	static GameObject UiChild(GameObject parent, string name)
	{
		// Creating the object with a RectTransform gives it a UI transform in place of the plain
		// one.
		var child = new GameObject(name, typeof(RectTransform));
		// Passing false keeps the child's local position, rotation and scale relative to its new
		// parent.
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
