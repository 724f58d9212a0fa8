/*
 * Each test builds a stage with Scene.Stage from a scene name, a stage number and a
 * space-separated list of objects, optionally wiring fields in a setup callback. It then drives
 * the public handlers and advances time with Engine.Run. Scene.Item and Scene.PickAndDrop model
 * dragging inventory items, and Scene.Cleared checks a clear panel against a stage number. Waits
 * bracket each delay, for example 5.4 s still running and 5.6 s failed, so the exact coroutine
 * timings are part of what is checked. Several later stages reuse earlier scripts, such as
 * Stage4Play for stage 16 and Stage22Play for stage 25.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Stages 16 to 30: each stage's clear path, then the fail paths and rules it rests on.
public class LaterStageTests
{
	[Fact]
	public void Stage16SavesSixteenAndALaterStage4ClearKeepsIt()
	{
		// Stage 16 reuses Stage4Play with its own number. After that clear, clearing stage 4 must
		// leave the saved value at 16, since progress is only ever raised.
		Stage4Play play = Scene.Stage<Stage4Play>("Stage16", 16, "Knife PosterNormal CD");
		Item knife = Scene.Item(play.ItemKnife, i => i.stage4Play = play);
		Scene.PickAndDrop(knife, play.ClickKnife);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 16);

		SceneManager.LoadScene("Stage4");
		Stage4Play stage4 = Scene.Add<Stage4Play>("CD");
		stage4.ClickCD();
		Scene.Cleared(stage4.ClearPanel, 16);
	}

	[Fact]
	public void Stage17CDInTimeAfterTheDoorClears()
	{
		Stage17Play play = Scene.Stage<Stage17Play>("Stage17", 17, "Body1 Sister1");
		play.ClickDoor();
		// The CD is tapped 3 s after the door, well before the fail that would land between 5.4
		// and 5.6 s, and that fail must then never fire.
		Engine.Run(3f);
		play.ClickCD();
		Engine.Run(2.1f);
		Scene.Cleared(play.ClearPanel, 17);
		Engine.Run(3f);
		Assert.False(play.FailPanel.activeSelf || play.Sister2.activeSelf);
	}

	[Fact]
	public void Stage17TooLateAfterTheDoorOrTheRockerHeadTapsFail()
	{
		Stage17Play play = Scene.Stage<Stage17Play>("Stage17", 17, "Body1 Sister1");
		play.ClickDoor();
		Engine.Run(5.4f);
		Assert.False(play.FailPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.FailPanel.activeSelf && play.Sister2.activeSelf);

		// The rocker head starts at a 1 s rotation, and nine taps shorten it to between 0.1 and
		// 0.2 s. The puppy then appears, and the fail follows within about 3 s.
		play = Scene.Stage<Stage17Play>("Stage17", 17, "", p => p.RockerHeadRotation.duration = 1f);
		for (int taps = 0; taps < 9; taps++)
		{
			play.ClickRockerHead();
		}
		Assert.InRange(play.RockerHeadRotation.duration, 0.1f, 0.2f);
		Engine.Run(0.6f);
		Assert.True(play.Puppy.activeSelf);
		Engine.Run(2.5f);
		Assert.True(play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage18ItemThroughTheOpenWindowSendsTheDogAway()
	{
		// stageManager must be wired to the manager that Scene.Stage creates, because the throw
		// calls SwitchMap on it.
		Stage18Play play = Scene.Stage<Stage18Play>("Stage18", 18, "Window Item Dog1", p => p.stageManager = Scene.Manager);
		Item item = Scene.Item(play.SlotItem, i => i.stage18Play = play);
		// Opening the window before the drop selects the ThrowItem branch of UseItem.
		play.ClickWindow();
		Scene.PickAndDrop(item, play.ClickItem);
		// At 0.8 s, the first SwitchMap (at 0.75 s) has moved to map 2. By 3.3 s, the second call
		// at 2.75 s has brought it back to map 1 at x 0.
		Engine.Run(0.8f);
		Assert.Equal(2, Scene.Manager.map);
		Engine.Run(2.5f);
		Assert.Equal((1, 0f), (Scene.Manager.map, Scene.Manager.GamePanel.transform.localPosition.x));
		Assert.True(play.Dog3.activeSelf && !play.Dog1.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 18);
	}

	[Fact]
	public void Stage18ItemAtTheClosedWindowFails()
	{
		Stage18Play play = Scene.Stage<Stage18Play>("Stage18", 18, "Window Item", p => p.stageManager = Scene.Manager);
		Item item = Scene.Item(play.SlotItem, i => i.stage18Play = play);
		Scene.PickAndDrop(item, play.ClickItem);
		// Without ClickWindow the drop takes the BreakWindow branch, and 3.3 s covers its 3.25 s
		// of waits.
		Engine.Run(3.3f);
		Assert.True(play.CrushWindow.activeSelf && play.Mom.activeSelf && play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage19HandLightFollowsThePointerAndTheCDClears()
	{
		Stage19Play play = Scene.Stage<Stage19Play>("Stage19", 19, "HandLight");
		play.ClickHandLight();
		Assert.Equal(0f, play.Back.color.r);
		Input.mousePosition = new Vector3(900f, 1200f, 0f);
		// A single frame is enough for the clip region to track the pointer.
		Engine.Frame(Engine.Step);
		Assert.Equal((240f, 160f, 300f), (play.Clip.baseClipRegion.x, play.Clip.baseClipRegion.y, play.Clip.baseClipRegion.z));
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 19);
	}

	[Fact]
	public void Stage19LightOnTheOpenDoorFails()
	{
		Stage19Play play = Scene.Stage<Stage19Play>("Stage19", 19, "HandLight Body Sister1");
		play.ClickHandLight();
		// Pointing at the door before ClickBody and then away keeps the stage alive for 2.1 s.
		// Pointing back at the door then fails it.
		Input.mousePosition = new Vector3(540f, 1155f, 0f);
		Engine.Run(0.5f);
		Input.mousePosition = new Vector3(0f, 0f, 0f);
		play.ClickBody();
		Engine.Run(2.1f);
		Assert.False(play.FailPanel.activeSelf);
		Input.mousePosition = new Vector3(540f, 1155f, 0f);
		Engine.Run(2.1f);
		Assert.True(play.Sister2.activeSelf && play.FailPanel.activeSelf && !play.CD.activeSelf);
	}

	[Fact]
	public void Stage20CDHidesMenuAndHintAndClearsAndTheDogFails()
	{
		Stage20Play play = Scene.Stage<Stage20Play>("Stage20", 20, "MenuPanel HintPanel Dog1 Hero");
		play.ClickCD();
		Assert.False(play.MenuPanel.activeSelf || play.HintPanel.activeSelf);
		Scene.Cleared(play.ClearPanel, 20);

		play.ClickDog1();
		// The dog's fail lands between 1.9 and 2.1 s after the tap.
		Engine.Run(1.9f);
		Assert.False(play.FailPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.FailPanel.activeSelf && play.Dog2.activeSelf);
	}

	[Fact]
	public void Stage21CDWithinFiveSecondsClearsAndStopsTheTimer()
	{
		Stage21Play play = Scene.Stage<Stage21Play>("Stage21", 21, "Ball Back1");
		play.ClickJimBall();
		// At 4 s the CD beats the timer. Three more seconds confirm that clearing stopped the
		// timer.
		Engine.Run(4f);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 21);
		Engine.Run(3f);
		Assert.False(play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage21TimeOutFails()
	{
		Stage21Play play = Scene.Stage<Stage21Play>("Stage21", 21, "Ball Back1");
		play.ClickJimBall();
		// The fail lands between 4.8 and 6 s after the ball tap.
		Engine.Run(4.8f);
		Assert.False(play.FailPanel.activeSelf);
		Engine.Run(1.2f);
		Assert.True(play.FailPanel.activeSelf && play.Back1.activeSelf && play.Hero2.activeSelf);
	}

	[Fact]
	public void Stage22TailThenBodyShowsTheCDAndBodyFirstFails()
	{
		Stage22Play play = Scene.Stage<Stage22Play>("Stage22", 22, "STail1 CDCover");
		// Order matters here. Tail then body brings water and the CD, while body first shows
		// STail3 and blocks input for about a second before failing.
		play.ClickTail1();
		play.ClickSBody();
		Assert.True(play.Water.activeSelf && play.CD.activeSelf && !play.CDCover.activeSelf);
		play.ClickCD();
		Engine.Frame(Engine.Step);
		Scene.Cleared(play.ClearPanel, 22);

		play = Scene.Stage<Stage22Play>("Stage22", 22, "STail1");
		play.ClickSBody();
		Assert.True(play.STail3.activeSelf && play.ControlBlocker.activeSelf);
		Engine.Run(1.1f);
		Assert.True(play.FailPanel.activeSelf);
		Assert.False(play.ControlBlocker.activeSelf);
	}

	[Fact]
	public void Stage23FourBallsAndTheFathersBallShowTheCD()
	{
		Stage23Play play = Scene.Stage<Stage23Play>("Stage23", 23, "Ball1 Ball2 Ball3 Ball4 Father1");
		GameObject[] slots = { play.SlotBall1, play.SlotBall2, play.SlotBall3, play.SlotBall4 };
		Item[] balls = slots.Select((slot, i) =>
		{
			// Each slot is renamed SlotItem1 to SlotItem4 before its Item is built.
			slot.name = "SlotItem" + (i + 1);
			return Scene.Item(slot, item => item.stage23Play = play);
		}).ToArray();
		// The first father sequence of about 4 s yields Ball5, and a second run follows before the
		// four balls are taken.
		play.ClickFather();
		Engine.Run(4.1f);
		Assert.True(play.Ball5.activeSelf);
		play.ClickFather();
		Engine.Run(4.1f);
		play.ClickBall1();
		play.ClickBall2();
		play.ClickBall3();
		play.ClickBall4();
		Engine.Frame(Engine.Step);
		// Balls 2 to 4 leave the CD hidden, and only ball 1 reveals it.
		foreach (Item ball in balls.Skip(1))
		{
			Scene.Drop(ball);
		}
		Assert.False(play.CD.activeSelf);
		Scene.Drop(balls[0]);
		Assert.True(play.UBall1.activeSelf && play.CD.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 23);
	}

	/// <summary>
	/// Builds stage 24 with six each of Item, GetItem, SlotItem and UseItem, with the scene items
	/// starting active and stageManager wired for the map switch when the load sinks.
	/// </summary>
	static Stage24Play Stage24()
	{
		return Scene.Stage<Stage24Play>("Stage24", 24, "B Line", p =>
		{
			p.stageManager = Scene.Manager;
			p.Items = Scene.Objs("Item", 6, true);
			p.GetItems = Scene.Objs("GetItem", 6);
			p.SlotItems = Scene.Objs("SlotItem", 6);
			p.UseItems = Scene.Objs("UseItem", 6);
		});
	}

	/// <summary>
	/// Takes the numbered items by invoking ClickItemN through reflection, one frame each, then
	/// drops them all. The slots fill left to right at -390, -240 and -90, 150 units apart,
	/// whichever numbers are used.
	/// </summary>
	static void Use(Stage24Play play, params int[] numbers)
	{
		Item[] items = numbers.Select(n => Scene.Item(play.SlotItems[n - 1], i => i.stage24Play = play)).ToArray();
		foreach (int n in numbers)
		{
			play.GetType().GetMethod("ClickItem" + n).Invoke(play, null);
			Engine.Frame(Engine.Step);
		}
		Assert.Equal(new[] { -390f, -240f, -90f }, items.Select(i => i.transform.localPosition.x));
		foreach (Item item in items)
		{
			Scene.Drop(item);
		}
	}

	[Fact]
	public void Stage24LightLoadShowsTheCDAndAHeavyOneSinks()
	{
		Stage24Play play = Stage24();
		// Items 3, 4 and 5 make a light load and show the CD. Items 1, 3 and 5 sink, reaching map
		// 2 by 1.1 s and failing by 3.1 s.
		Use(play, 3, 4, 5);
		Assert.True(play.CD.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 24);

		play = Stage24();
		Use(play, 1, 3, 5);
		Assert.False(play.CD.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal(2, Scene.Manager.map);
		Engine.Run(2f);
		Assert.True(play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage25WaterForThreeSecondsBringsTheRainbowThenTheCDClears()
	{
		Stage22Play play = Scene.Stage<Stage22Play>("Stage25", 25, "STail1 CD");
		play.ClickTail1();
		// Tapping the CD before the rainbow only shows Stage25Hero2 for about 2 s and does not
		// clear.
		play.Stage25ClickCD();
		Assert.True(play.Stage25Hero2.activeSelf);
		Engine.Run(2.1f);
		Assert.False(play.Stage25Hero2.activeSelf || play.ClearPanel.activeSelf);

		play.Stage25ClickSBody();
		// The rainbow needs about three seconds of water: it is absent at 2.9 s and present at 3.1
		// s.
		Engine.Run(2.9f);
		Assert.False(play.Stage25Rainbow.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.Stage25Rainbow.activeSelf && play.Water.activeSelf);
		play.Stage25ClickCD();
		Engine.Run(1.6f);
		Assert.False(play.CD.activeSelf);
		Scene.Cleared(play.ClearPanel, 25);
	}

	[Fact]
	public void Stage26KeyLadderAndCameraLeadToTheCD()
	{
		Stage26Play play = Scene.Stage<Stage26Play>("Stage26", 26, "Item CloseDoor Locker SwitchMapBtn CD");
		Item key = Scene.Item(play.SlotItem, i => i.stage26Play = play);
		Scene.PickAndDrop(key, play.ClickKey);
		Assert.True(play.OpenDoor.activeSelf && play.Ladder.activeSelf);
		play.ClickLadder();
		play.ClickUILadder();
		Engine.Run(2.1f);
		// The camera sits at y -600 after the ladder. It returns to 0 between 1.9 and 2.1 s after
		// the CD tap, as the clear panel appears.
		Assert.Equal(-600f, play.UICamera.transform.localPosition.y);
		play.ClickCD();
		Engine.Run(1.9f);
		Assert.False(play.ClearPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.Equal(0f, play.UICamera.transform.localPosition.y);
		Scene.Cleared(play.ClearPanel, 26);
	}

	[Fact]
	public void Stage27TableSceneGivesTheSpecialCupAndSisterChoiceTwoFails()
	{
		Stage27Play play = Scene.Stage<Stage27Play>("Stage27", 27, "Table1 Sister1 Cup");
		// The table sequence takes about 4 s and yields SpecialCup. Sister option two fails within
		// 1.6 s.
		play.ClickTable();
		Engine.Run(4.1f);
		Assert.True(play.SpecialCup.activeSelf && play.Sister2.activeSelf);
		play.ClickSpecialCup();
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 27);

		play = Scene.Stage<Stage27Play>("Stage27", 27, "Sister1 Cup");
		play.ClickSister();
		play.ClickS2();
		Engine.Run(1.6f);
		Assert.True(play.FailSister.activeSelf && play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage28LocksOpenOnlyInTheirOrder()
	{
		Stage28Play play = Scene.Stage<Stage28Play>("Stage28", 28, "Door");
		// The order 3, 4, 2, 1 is wrong: S4 plays and no CD appears. The order 3, 1, 4, 2 then
		// opens the door and shows the CD.
		foreach (Action tap in new Action[] { play.ClickLock3, play.ClickLock4, play.ClickLock2, play.ClickLock1 })
		{
			tap();
			Engine.Run(0.6f);
		}
		Assert.True(play.S4.isPlaying);
		Assert.False(play.CD.activeSelf);
		foreach (Action tap in new Action[] { play.ClickLock3, play.ClickLock1, play.ClickLock4, play.ClickLock2 })
		{
			tap();
			Engine.Run(0.6f);
		}
		Assert.True(play.CD.activeSelf && play.Open.activeSelf && !play.Door.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 28);
	}

	/// <summary>
	/// stage29NextMap gets its own component pointing at the manager's GamePanel, so both move the
	/// same panel.
	/// </summary>
	static Stage29Play Stage29()
	{
		return Scene.Stage<Stage29Play>("Stage29", 29, "Hero1 Robber1 Poster Button Dog", p =>
			p.stage29NextMap = Scene.Add<Stage29NextMap>(setup: m => m.GamePanel = Scene.Manager.GamePanel));
	}

	[Fact]
	public void Stage29Hero3MovesTheMapAndPrevMapBringsItBack()
	{
		Stage29Play play = Stage29();
		// With stage29NextMap's object inactive, ClickHero3 still shifts the panel to -600, and a
		// direct PrevMap call brings it back.
		play.stage29NextMap.gameObject.SetActive(false);
		play.ClickHero3();
		Engine.Run(0.6f);
		Assert.Equal(-600f, Scene.Manager.GamePanel.transform.localPosition.x);
		play.stage29NextMap.PrevMap();
		Engine.Run(0.6f);
		Assert.Equal(0f, Scene.Manager.GamePanel.transform.localPosition.x);
	}

	[Fact]
	public void Stage29ItemsPostersAndTheButtonClear()
	{
		Stage29Play play = Stage29();
		GameObject panel = Scene.Manager.GamePanel;
		Item poster = Scene.Item(play.SlotItem1, i => { i.stage29Play = play; i.GamePanel = panel; });
		Item ball = Scene.Item(play.SlotItem2, i => { i.stage29Play = play; i.GamePanel = panel; });
		play.ClickHero1Foot();
		Engine.Run(3.1f);
		Assert.True(play.Hero3.activeSelf && play.Item1.activeSelf);
		play.ClickHero3();
		Engine.Run(1.6f);
		play.ClickItem1();
		play.ClickItem2();
		Engine.Frame(Engine.Step);
		// Both items are dropped at 540 - 900 in pointer terms.
		Scene.Drop(poster, 540f - 900f);
		Assert.True(play.SuccessPoster.activeSelf);
		Scene.Drop(ball, 540f - 900f);
		// The ball starts a sequence of about 10 s that ends with Hero9, Dog4 gone and the panel
		// at -1200.
		Engine.Run(10.1f);
		Assert.True(play.Hero9.activeSelf && !play.Dog4.activeSelf);
		Assert.Equal(-1200f, panel.transform.localPosition.x);
		play.ClickButton();
		// The clear lands between 2.9 and 3.1 s after the button, with AlbumSet shown.
		Engine.Run(2.9f);
		Assert.False(play.ClearPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.AlbumSet.activeSelf);
		Scene.Cleared(play.ClearPanel, 29);
	}

	[Fact]
	public void Stage29PosterFails()
	{
		Stage29Play play = Stage29();
		play.ClickPoster();
		Engine.Run(1.1f);
		Assert.True(play.FailPoster.activeSelf && play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage30OpeningThenTheSistersEndingClears()
	{
		Stage30Play play = Scene.Stage<Stage30Play>("Stage30", 30, "Sister1");
		// The opening keeps input blocked for about 5 s. After the sister tap, the ending takes
		// about 22 s before the clear.
		Engine.Run(4.9f);
		Assert.True(play.ControlBlocker.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.Chat1.activeSelf && play.Sister2.activeSelf && !play.ControlBlocker.activeSelf);
		play.ClickSister();
		Engine.Run(21.9f);
		Assert.True(new[] { play.Label1, play.Label2, play.Label3, play.Label4, play.Label5 }.All(label => label.activeSelf));
		Assert.False(play.ClearPanel.activeSelf);
		Engine.Run(0.2f);
		Scene.Cleared(play.ClearPanel, 30);
	}

	[Fact]
	public void Stage30ViewMomZoomsAndFails()
	{
		Stage30Play play = Scene.Stage<Stage30Play>("Stage30", 30, "Sister1");
		play.ViewMom();
		Engine.Run(3.1f);
		// After 3.1 s the panel is scaled 3x and moved to -3300. The fail follows by 8.5 s in
		// total.
		Assert.Equal((3f, -3300f), (play.GamePanel.transform.localScale.x, play.GamePanel.transform.localPosition.x));
		Engine.Run(5.4f);
		Assert.True(play.FailSister.activeSelf && play.FailPanel.activeSelf);
	}
}
