/*
 * Drives the scene flow outside the puzzles: launch routing, the intro, the title screen and
 * volume, the stage-choice grid, the shared stage frame with its two-map panel, the in-stage menu
 * and item dragging. Each test loads a scene through Scene, attaches components, then advances
 * time with Engine.Run or single frames with Engine.Frame. It asserts on activeSelf, transforms,
 * PlayerPrefs and the active scene name. Delays are checked just either side of their end, so
 * changing a wait or tween length shows up here.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests
{
	/// <summary>
	/// Read fresh on every access, so asserts see scene loads made by the code under test.
	/// </summary>
	static string ActiveScene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	[Fact]
	public void FirstLaunchLoadsIntroAndLaterOnesTitle()
	{
		Scene.Load("Launch");
		Scene.Obj("Initalizer").AddComponent<Initalizer>();
		Assert.Equal("Intro", ActiveScene);
		// The second component, added with nothing reset, stands for a later launch and must route
		// to Title instead of Intro.
		Scene.Obj("Initalizer").AddComponent<Initalizer>();
		Assert.Equal("Title", ActiveScene);
	}

	[Fact]
	public void IntroFlipsHandsOverShowsCaptionsAndLoadsTitle()
	{
		Scene.Load("Intro");
		IntroObject2 sprite = Scene.Add<IntroObject2>();
		IntroObject41 captions = Scene.Add<IntroObject41>("Obejct42");
		Label1 labels = Scene.Add<Label1>();
		// At 0.6 s the sprite has flipped to 180°. After another 2.5 s it sits at 90° and has
		// handed over to Object3 and Object4.
		Engine.Run(0.6f);
		Assert.Equal(180f, sprite.transform.localEulerAngles.y);
		Engine.Run(2.5f);
		Assert.Equal(90f, sprite.transform.localEulerAngles.y);
		Assert.True(sprite.Object3.activeSelf && sprite.Object4.activeSelf);
		Assert.False(sprite.gameObject.activeSelf);
		Assert.True(captions.c1.activeSelf);
		// The captions advance every 1.5 s: c1, then c2, then c3, which also hides Obejct42.
		Engine.Run(1.5f);
		Assert.True(captions.c2.activeSelf && !captions.c1.activeSelf);
		Engine.Run(1.5f);
		Assert.True(captions.c3.activeSelf && !captions.c2.activeSelf && !captions.Obejct42.activeSelf);

		labels.OnLabel2();
		// At 6.4 s Label5 is showing and the scene is still Intro. The Title load lands within the
		// next 0.2 s, so it is due between 6.4 and 6.6 s after OnLabel2.
		Engine.Run(6.4f);
		Assert.True(labels.Label5.activeSelf);
		Assert.Equal("Intro", ActiveScene);
		Engine.Run(0.2f);
		Assert.Equal("Title", ActiveScene);
	}

	[Fact]
	public void DancingSisterTurnsEveryHalfSecond()
	{
		Scene.Load("Title");
		DancingSister sister = Scene.Add<DancingSister>();
		// At 0.55 s the sister is just past the first half-second turn, at 180°. Another 0.5 s
		// brings the second turn back to 0°.
		Engine.Run(0.55f);
		Assert.Equal(180f, sister.transform.localRotation.eulerAngles.y);
		Engine.Run(0.5f);
		Assert.Equal(0f, sister.transform.localRotation.eulerAngles.y);
	}

	[Fact]
	public void TitleSetsTheVolumeAndItsButtonsWork()
	{
		Scene.Load("Title");
		AudioSource song = Scene.Obj("Song").AddComponent<AudioSource>();
		TitleEvents title = Scene.Add<TitleEvents>();
		// With nothing saved, the volume starts at 0.5. A second TitleEvents, added after 0.2 is
		// saved, must apply the stored bgm_volume.
		Assert.Equal(0.5f, song.volume);
		PlayerPrefs.SetFloat("bgm_volume", 0.2f);
		Scene.Add<TitleEvents>();
		Assert.Equal(0.2f, song.volume);

		title.OnSettingButton();
		Assert.True(title.SettingPanel.activeSelf);
		title.CloseSettingPanel();
		Assert.False(title.SettingPanel.activeSelf);

		// Console output is redirected so the OpenURL lines that the link buttons write can be
		// matched.
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		title.OnTwitterButton();
		title.OnMoreAppsButton();
		Assert.Contains("OpenURL https://twitter.com/example_studio", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", output.ToString());

		title.OnGameStartButton();
		Assert.Equal("StageChoice", ActiveScene);
	}

	[Fact]
	public void VolumeSliderStartsAtTheSavedVolumeAndSavesANewOne()
	{
		Scene.Load("Title");
		AudioSource song = Scene.Obj("Song").AddComponent<AudioSource>();
		PlayerPrefs.SetFloat("bgm_volume", 0.3f);
		// The slider is added during setup, so it exists when UpdateSettingInfo reads bgm_volume.
		// One frame after the slider moves, both the saved value and the song volume follow it.
		UISlider slider = Scene.Add<UpdateSettingInfo>(setup: s => s.gameObject.AddComponent<UISlider>()).GetComponent<UISlider>();
		Assert.Equal(0.3f, slider.value);
		slider.value = 0.8f;
		Engine.Frame(Engine.Step);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("bgm_volume", 0.5f));
		Assert.Equal(0.8f, song.volume);
	}

	[Fact]
	public void StageChoiceLaysOutUnlocksSelectsAndLoads()
	{
		Scene.Load("StageChoice");
		// With 3 saved, buttons for stages 1 to 4 (indices 0 to 3) are fully opaque and stage 5
		// onward is at 0.5 alpha. One stage past the last clear is therefore playable.
		PlayerPrefs.SetInt("clear_stage", 3);
		// The template sits under its own holder, apart from the Panel whose children are counted.
		GameObject prefabs = Scene.Obj("Prefabs", false);
		StageButtonInfo prefab = Scene.Add<StageButtonInfo>(setup: b =>
		{
			b.transform.parent = prefabs.transform;
			b.gameObject.AddComponent<UI2DSprite>();
			b.gameObject.AddComponent<UIButton>();
			Scene.Obj("Label", true, b.gameObject).AddComponent<UILabel>();
		});
		StageButtonCreator creator = Scene.Add<StageButtonCreator>("Panel", c =>
		{
			c.gameObject.name = "UI Root";
			c.gameObject.AddComponent<SelectInfo>();
			c.StageButton = prefab.gameObject;
		});
		StageChoiceEvent choice = creator.gameObject.AddComponent<StageChoiceEvent>();
		// One frame lets StageButtonCreator build the 30 buttons before they are read.
		Engine.Frame(Engine.Step);

		Transform[] buttons = Enumerable.Range(0, 30).Select(creator.Panel.transform.GetChild).ToArray();
		Assert.Equal(Enumerable.Range(1, 30).Select(n => n.ToString()), buttons.Select(b => b.Find("Label").GetComponent<UILabel>().text));
		// Index 6 is the seventh button, and its position at (-170, 268.5) pins the grid spacing.
		Assert.Equal((-170f, 268.5f), (buttons[6].localPosition.x, buttons[6].localPosition.y));
		Assert.Equal(1f, buttons[3].GetComponent<UI2DSprite>().color.a);
		Assert.Equal(0.5f, buttons[4].GetComponent<UI2DSprite>().color.a);

		// Choosing with nothing selected, or with the locked stage 9 (index 8), must leave the
		// scene unchanged. Only the unlocked stage 4 then loads.
		choice.OnSelectStage();
		buttons[8].GetComponent<StageButtonInfo>().SelectThis();
		choice.OnSelectStage();
		Assert.Equal("StageChoice", ActiveScene);
		buttons[3].GetComponent<StageButtonInfo>().SelectThis();
		Engine.Frame(Engine.Step);
		Assert.Same(prefab.SelectedSprite, buttons[3].GetComponent<UI2DSprite>().sprite2D);
		Assert.Same(prefab.NormalSprite, buttons[2].GetComponent<UI2DSprite>().sprite2D);
		choice.OnSelectStage();
		Assert.Equal("Stage4", ActiveScene);
		choice.OnBackButton();
		Assert.Equal("Title", ActiveScene);
	}

	[Fact]
	public void StageFrameRestartsTheSongLoadsScenesAndSwitchesMaps()
	{
		Scene.Stage<Stage5Play>("Stage5", 5);
		StageManager frame = Scene.Manager;
		Assert.True(GameObject.Find("Song").GetComponent<AudioSource>().isPlaying);
		frame.OnMenuOpen();
		Assert.True(frame.ManuPanel.activeSelf);

		// Two calls in the same instant end on map 2, with the previous-map sprite and left-edge
		// anchors (72 to 226). After 0.6 s the panel has settled at -940.
		frame.SwitchMap();
		frame.SwitchMap();
		Assert.Equal(2, frame.map);
		Assert.Same(frame.PrevMapSprite, frame.SwitchMapObject.sprite2D);
		Assert.Same(frame.PrevMapSprite, frame.transform.GetChild(4).GetComponent<UIButton>().normalSprite2D);
		Assert.Equal((72, 0f, 226, 0f), (frame.SwitchMapObject.leftAnchor.absolute, frame.SwitchMapObject.leftAnchor.relative, frame.SwitchMapObject.rightAnchor.absolute, frame.SwitchMapObject.rightAnchor.relative));
		Engine.Run(0.6f);
		Assert.Equal(-940f, frame.GamePanel.transform.localPosition.x);
		frame.SwitchMap();
		Engine.Run(0.6f);
		Assert.Equal(0f, frame.GamePanel.transform.localPosition.x);
		Assert.Same(frame.NextMapSprite, frame.SwitchMapObject.sprite2D);
		Assert.Equal((-226, 1f, -72, 1f), (frame.SwitchMapObject.leftAnchor.absolute, frame.SwitchMapObject.leftAnchor.relative, frame.SwitchMapObject.rightAnchor.absolute, frame.SwitchMapObject.rightAnchor.relative));

		frame.OnNextStage();
		Assert.Equal("Stage6", ActiveScene);
		// Stage 12's second map is only 600 units over, so the shift depends on the stage.
		Scene.Stage<Stage12Play>("Stage12", 12);
		Scene.Manager.SwitchMap();
		Engine.Run(0.6f);
		Assert.Equal(-600f, Scene.Manager.GamePanel.transform.localPosition.x);
		// A retry reloads the same scene and leaves no UI Root behind. The frame held from stage 5
		// still routes to StageChoice.
		Scene.Manager.OnRetryStage();
		Assert.Equal("Stage12", ActiveScene);
		Assert.Null(GameObject.Find("UI Root"));
		frame.OnChoiceStage();
		Assert.Equal("StageChoice", ActiveScene);
	}

	[Fact]
	public void MapArrowsSwitchOnlyTowardTheOtherMap()
	{
		Scene.Stage<Stage3Play>("Stage3", 3);
		StageManager frame = Scene.Manager;
		// PrevMap on map 1 and NextMap on map 2 are ignored. NextMap followed at once by PrevMap
		// ends back on map 1 at x 0.
		frame.PrevMap();
		Engine.Run(0.6f);
		Assert.Equal((1, 0f), (frame.map, frame.GamePanel.transform.localPosition.x));
		frame.NextMap();
		Engine.Run(0.6f);
		Assert.Equal((2, -940f), (frame.map, frame.GamePanel.transform.localPosition.x));
		frame.NextMap();
		frame.PrevMap();
		Engine.Run(0.6f);
		Assert.Equal((1, 0f), (frame.map, frame.GamePanel.transform.localPosition.x));
	}

	[Fact]
	public void MenuAdShowsTheHintAndTheMenuCloses()
	{
		Scene.Load("Stage20");
		UnityAdsHelper ads = Scene.Add<UnityAdsHelper>();
		Menu menu = Scene.Add<Menu>(setup: m => m.unityAdsHelper = ads);
		// OnAds shows the hint panel held by the helper, and Hint.CloseHint on that panel hides it
		// again.
		menu.OnAds();
		Assert.True(ads.HintPanel.activeSelf);
		ads.HintPanel.AddComponent<Hint>().CloseHint();
		Assert.False(ads.HintPanel.activeSelf);
		menu.CloseMenu();
		Assert.False(menu.gameObject.activeSelf);
		menu.StageBack();
		Assert.Equal("StageChoice", ActiveScene);
	}

	[Fact]
	public void HideThisHidesAndBooksShowTheirClearBooks()
	{
		Scene.Load("Stage2");
		// Only Books3 has a ClearBooks counterpart here, so Pillow just hides.
		GameObject clearBooks3 = Scene.Obj("ClearBooks3", false, Scene.Obj("ClearBooksSet"));
		HideThis books = Scene.Obj("Books3").AddComponent<HideThis>();
		HideThis pillow = Scene.Obj("Pillow").AddComponent<HideThis>();
		books.OnHideThis();
		pillow.OnHideThis();
		Assert.True(clearBooks3.activeSelf);
		Assert.False(books.gameObject.activeSelf || pillow.gameObject.activeSelf);
	}

	[Fact]
	public void EndPanelsPlayTheirSoundAndTheStartPanelHides()
	{
		Scene.Load("Stage1");
		AudioSource clear = Scene.Obj("Sound_ClearGame").AddComponent<AudioSource>();
		AudioSource fail = Scene.Obj("Sound_FailGame").AddComponent<AudioSource>();
		StageStart start = Scene.Add<StageStart>("StageStartPanel");
		// StageStart plays the clear sound when it sits on ClearPanel and the fail sound when it
		// sits on FailPanel. The sound therefore follows the object the component is on.
		Scene.Obj("ClearPanel").AddComponent<StageStart>();
		Engine.Frame(Engine.Step);
		Assert.True(clear.isPlaying && !fail.isPlaying);
		Scene.Obj("FailPanel").AddComponent<StageStart>();
		Engine.Frame(Engine.Step);
		Assert.True(fail.isPlaying);
		start.OnAnimationFinish();
		Assert.False(start.StageStartPanel.activeSelf);
	}

	[Fact]
	public void ItemsTakeSlotsFollowThePointerAndAreUsedOnTheirTarget()
	{
		// The ruler takes the first slot at (-319, -850), and the tool takes the next, 200 units
		// over at -119. Once the ruler is used, the tool slides back to -319.
		Stage2Play play = Scene.Stage<Stage2Play>("Stage2", 2, "Ruler");
		Item ruler = Scene.Item(play.ItemRuler, i => i.stage2Play = play);
		Item tool = Scene.Item(play.ItemTool1, i => i.stage2Play = play);
		play.ClickRuler();
		Engine.Frame(Engine.Step);
		play.ItemTool1.SetActive(true);
		Engine.Frame(Engine.Step);
		Assert.True(GameObject.Find("Sound_GetItem").GetComponent<AudioSource>().isPlaying);
		Assert.Equal((-319f, -850f), (ruler.transform.localPosition.x, ruler.transform.localPosition.y));
		Assert.Equal(-119f, tool.transform.localPosition.x);

		ruler.OnDrag();
		// A pointer at (100, 200) puts the item at (-440, -760), which is the pointer less 540 and
		// 960.
		Input.mousePosition = new Vector3(100f, 200f, 0f);
		Engine.Frame(Engine.Step);
		Assert.Equal((-440f, -760f), (ruler.transform.localPosition.x, ruler.transform.localPosition.y));
		ruler.CancelDrag();
		Assert.Equal(-319f, ruler.transform.localPosition.x);
		Assert.False(play.Hero1.activeSelf);

		Scene.Drop(ruler);
		Assert.True(play.Hero1.activeSelf);
		Assert.False(ruler.gameObject.activeSelf);
		Assert.Equal(-319f, tool.transform.localPosition.x);

		Scene.Manager.SwitchMap();
		// A drop at the default point after the switch misses, so the tool stays in its slot.
		Scene.Drop(tool);
		Assert.True(tool.gameObject.activeSelf);
		// Near the box's left edge, which only the full 940 shift reaches.
		Scene.Drop(tool, 540f - 940f - 45f);
		Assert.False(tool.gameObject.activeSelf);
	}
}
