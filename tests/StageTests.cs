/*
 * Plays stages 1 to 15 through their handlers. Some scripts serve several scenes: Stage2Play runs
 * stages 2 and 7, and Stage3Play runs stages 3 and 6, so a change to one is checked against both.
 * Timed results are bracketed from both sides. Rules such as counters, tap limits and one-shot
 * actions are pinned by repeating the action and checking that nothing more happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Stages 1 to 15: each stage's clear path, then the fail paths and rules it rests on.
public class StageTests
{
	[Fact]
	public void Stage1HeroChainClearsAfterOneSecond()
	{
		Stage1Play play = Scene.Stage<Stage1Play>("Stage1", 1, "Hero1 Box");
		play.ClickBox();
		Assert.True(play.Hero2.activeSelf);
		play.HideHero2();
		Assert.True(play.Hero3.activeSelf && !play.Hero2.activeSelf && !play.Box.activeSelf);
		// ClearStage here is delayed: the panel is absent at 0.9 s and shown by 1.1 s.
		play.ClearStage();
		Engine.Run(0.9f);
		Assert.False(play.ClearPanel.activeSelf);
		Engine.Run(0.2f);
		Scene.Cleared(play.ClearPanel, 1);
	}

	[Fact]
	public void Stage1ThreeDollsWakeTheSister()
	{
		Stage1Play play = Scene.Stage<Stage1Play>("Stage1", 1, "Doll1 Doll2 Doll3 Sister1");
		// Two dolls stay harmless even after 2 s, and the third wakes the sister within 1.1 s.
		play.ClickDoll2();
		play.ClickDoll3();
		Engine.Run(2f);
		Assert.False(play.FailPanel.activeSelf);
		play.ClickDoll1();
		Engine.Run(1.1f);
		Assert.True(play.FailPanel.activeSelf && play.Sister2.activeSelf && !play.Sister1.activeSelf);
	}

	[Fact]
	public void Stage2LadderReachesTheBooksAndFiveAlbumsClear()
	{
		Stage2Play play = Scene.Stage<Stage2Play>("Stage2", 2, "Ruler BooksOnTop1 Albums2 Albums3");
		Item ruler = Scene.Item(play.ItemRuler, i => i.stage2Play = play);
		// Without the ruler the books stay out of reach: Hero4 shows for about 2 s and BooksOnTop1
		// stays.
		play.ClickBooksOnTop1();
		Assert.True(play.Hero4.activeSelf);
		Engine.Run(2.1f);
		Assert.True(play.BooksOnTop1.activeSelf && !play.Hero4.activeSelf);

		Scene.PickAndDrop(ruler, play.ClickRuler);
		Assert.True(play.Hero1.activeSelf);
		play.ClickBooksOnTop1();
		Assert.True(play.ClearBook2.activeSelf && !play.BooksOnTop1.activeSelf);
		play.HideHero1();
		play.HideHero2();
		// The count is 1/5 after the books and 4/5 after the two albums. The next HideHero2
		// completes five and clears.
		Assert.Equal("(1/5)", play.NGetCDPanelLabel.text);
		play.ClickAlbum2();
		play.ClickAlbum3();
		play.HideHero2();
		Assert.Equal("(4/5)", play.NGetCDPanelLabel.text);
		Assert.False(play.ClearPanel.activeSelf);
		play.HideHero2();
		Scene.Cleared(play.ClearPanel, 2);
	}

	[Fact]
	public void Stage3ToolClearsAfterThreeSecondsAndTheRobberOrTheBlanketFails()
	{
		Stage3Play play = Scene.Stage<Stage3Play>("Stage3", 3, "Tool");
		Item tool = Scene.Item(play.ItemTool, i => i.stage3Play = play);
		Scene.PickAndDrop(tool, play.ClickTool);
		// The clear lands 3 s after the tool: absent at 2.9 s and shown at 3.1 s.
		Engine.Run(2.9f);
		Assert.False(play.ClearPanel.activeSelf);
		Engine.Run(0.2f);
		Scene.Cleared(play.ClearPanel, 3);

		// On the same instance, after the clear, the robber tap fails at 2 s.
		play.ClickRobber();
		Engine.Run(1.9f);
		Assert.False(play.FailPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.FailPanel.activeSelf);

		play = Scene.Stage<Stage3Play>("Stage3", 3, "Blanket_N Sister1");
		play.ClickBlanket();
		// The blanket fails at 3 s, and input stays blocked until the fail panel appears.
		Engine.Run(2.9f);
		Assert.True(play.Blanket_Y.activeSelf && play.Sister2.activeSelf && !play.Sister1.activeSelf && play.ControlBlocker.activeSelf);
		Assert.False(play.FailPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.FailPanel.activeSelf);
		Assert.False(play.ControlBlocker.activeSelf);
	}

	[Fact]
	public void Stage4KnifeOnThePosterClearsAndTheBigKnifeFails()
	{
		Stage4Play play = Scene.Stage<Stage4Play>("Stage4", 4, "Knife BigKnife PosterNormal CD");
		Item knife = Scene.Item(play.ItemKnife, i => i.stage4Play = play);
		Item bigKnife = Scene.Item(play.ItemBigKnife, i => i.stage4Play = play);
		Scene.PickAndDrop(knife, play.ClickKnife);
		Assert.True(play.PosterNormal2.activeSelf && !play.PosterNormal.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 4);

		// The big knife fails 3 s after the drop and shows PosterKnife.
		Scene.PickAndDrop(bigKnife, play.ClickBigKnife);
		Engine.Run(2.9f);
		Assert.False(play.FailPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(play.FailPanel.activeSelf && play.PosterKnife.activeSelf);
	}

	[Fact]
	public void Stage5BirdsSeedAndGourdClear()
	{
		Stage5Play play = Scene.Stage<Stage5Play>("Stage5", 5, "Window1 Box");
		Item box = Scene.Item(play.ItemBox, i => i.stage5Play = play);
		play.ClickWindow1();
		Scene.PickAndDrop(box, play.ClickBox);
		Assert.True(play.Bird3.activeSelf && play.Bird4.activeSelf && !play.Bird2.activeSelf);
		play.Bird3.SetActive(false);
		play.UseBox();
		Assert.False(play.Bird3.activeSelf);

		// The Finish and Grow handlers are called directly, in the order the scene reaches them,
		// and the bak tap then shows the CD.
		play.FinishBirdExit1();
		play.FinishBirdDrop();
		Assert.True(play.Seed.activeSelf && play.Bird6.activeSelf);
		play.GrowSeed();
		play.ClickBak();
		Assert.True(play.CD.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 5);
	}

	[Fact]
	public void Stage6SocksOnTheRobberClearAndTheKnifeOnThePillowFails()
	{
		// Stage 6 reuses Stage3Play. The socks trap the robber and drop the knife to the floor,
		// and using that knife fails about 3 s later.
		Stage3Play play = Scene.Stage<Stage3Play>("Stage6", 6, "Socks Robber KnifeOnRobber Pillow");
		Item socks = Scene.Item(play.ItemSocks, i => i.stage3Play = play);
		Item knife = Scene.Item(play.ItemKnife, i => i.stage3Play = play);
		Scene.PickAndDrop(socks, play.ClickSocks);
		Assert.True(play.RobberOnSocks.activeSelf && play.KnifeOnFloor.activeSelf && !play.Robber.activeSelf);
		play.ClickBox();
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 6);

		Scene.PickAndDrop(knife, play.ClickKnifeOnFloor);
		Engine.Run(3.1f);
		Assert.True(play.Mother.activeSelf && play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage7ToolReachesTheBooksAndTheAlbumClears()
	{
		Stage2Play play = Scene.Stage<Stage2Play>("Stage7", 7, "Tool1 Books5");
		Item tool = Scene.Item(play.ItemTool1, i => i.stage2Play = play);
		// A books tap without the tool leaves Books5 in place.
		play.ClickBooks5_();
		Assert.True(play.Books5.activeSelf);
		Scene.PickAndDrop(tool, play.ClickTool1);
		play.ClickBooks5_();
		Assert.True(play.Books5Clear.activeSelf && !play.Books5.activeSelf);
		play.ClickAlbum1();
		Scene.Cleared(play.ClearPanel, 7);
	}

	[Fact]
	public void Stage8RockerTapsShowTheCDWhichFliesAndClears()
	{
		// The tween starts at 1 s, and nine taps shorten it to 0.1 s or less. The tenth tap shows
		// the CD, and FinishRocker after that does not bring Mother.
		Stage8Play play = Scene.Stage<Stage8Play>("Stage8", 8, "Guitar", p => p.RockerHeadTween.duration = 1f);
		play.ClickGuitar();
		play.SwitchHero();
		for (int taps = 0; taps < 9; taps++)
		{
			play.ClickRocker();
		}
		Assert.InRange(play.RockerHeadTween.duration, 0f, 0.1f);
		Assert.False(play.CD.activeSelf);
		play.ClickRocker();
		Assert.True(play.CD.activeSelf);
		play.FinishRocker();
		Assert.False(play.Mother.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 8);

		Stage8CD cd = Scene.Add<Stage8CD>();
		// Stage8CD moves the CD on its own. After 1.1 s it is within 8 units of (-97, -412) on
		// each axis.
		Engine.Run(1.1f);
		Assert.InRange(cd.transform.localPosition.x, -105f, -89f);
		Assert.InRange(cd.transform.localPosition.y, -420f, -404f);

		// Starting at 0.1 s, one tap is enough. Tapping the CD before FinishRocker avoids the
		// fail.
		play = Scene.Stage<Stage8Play>("Stage8", 8, "Guitar", p => p.RockerHeadTween.duration = 0.1f);
		play.ClickGuitar();
		play.SwitchHero();
		play.ClickRocker();
		play.ClickCD();
		play.FinishRocker();
		Assert.False(play.Mother.activeSelf || play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage8RockerEndingFirstBringsMotherAndFails()
	{
		// Ending the rocker without taps brings Mother, and FinishMother then fails.
		Stage8Play play = Scene.Stage<Stage8Play>("Stage8", 8, "Guitar");
		play.ClickGuitar();
		play.SwitchHero();
		play.FinishRocker();
		Assert.True(play.Mother.activeSelf);
		play.FinishMother();
		Assert.True(play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage9ButtonSlidesTheBackgroundOnceAndTheCDClears()
	{
		Stage9Play play = Scene.Stage<Stage9Play>("Stage9", 9, "CD");
		play.ClickObject();
		Assert.True(play.Button.activeSelf);
		// The background slides to y 302 over about 2 s, and a second press moves it no further.
		play.ClickButton();
		Engine.Run(1.9f);
		Assert.True(play.Back.transform.localPosition.y < 302f);
		Engine.Run(0.2f);
		Assert.Equal(302f, play.Back.transform.localPosition.y);
		play.ClickButton();
		Engine.Run(0.1f);
		Assert.Equal(302f, play.Back.transform.localPosition.y);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 9);
	}

	[Fact]
	public void Stage10ThreeItemsUsedShowTheCDWhichClears()
	{
		Stage10Play play = Scene.Stage<Stage10Play>("Stage10", 10, "", p =>
		{
			p.Items = Scene.Objs("Item", 3, true);
			p.GetItems = Scene.Objs("GetItem", 3);
			p.SlotItems = Scene.Objs("SlotItem", 3);
			p.UseItems = Scene.Objs("UseItem", 3);
		});
		Item[] items = play.SlotItems.Select(slot => Scene.Item(slot, i => i.stage10Play = play)).ToArray();
		play.ClickItem1();
		play.ClickItem2();
		play.ClickItem3();
		Engine.Frame(Engine.Step);
		Assert.True(play.GetItems.All(g => g.activeSelf) && !play.Items.Any(g => g.activeSelf));
		// The order of use doesn't matter: the CD appears only when the third item is used.
		Scene.Drop(items[1]);
		Scene.Drop(items[0]);
		Assert.False(play.CD.activeSelf);
		Scene.Drop(items[2]);
		Assert.True(play.UseItems.All(g => g.activeSelf) && play.CD.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 10);
	}

	[Fact]
	public void Stage11SisterLeavesLateAfterMomIsTappedThenMomClears()
	{
		Stage11Play play = Scene.Stage<Stage11Play>("Stage11", 11, "Sister1 Mom1 Door1 CD");
		// Tapping Mom at 3 s delays the sister, who is still there at 8.5 s and gone by 10.1 s.
		// The door follows by 13.2 s, and the second Mom tap then clears.
		Engine.Run(3f);
		play.ClickMom();
		Engine.Run(5.5f);
		Assert.True(play.Sister1.activeSelf && play.Mom1.activeSelf);
		Engine.Run(1.6f);
		Assert.True(play.Sister2.activeSelf);
		Engine.Run(3.1f);
		Assert.True(play.Door2.activeSelf);
		play.ClickMom();
		Engine.Run(2.1f);
		Assert.True(play.Hero.activeSelf && !play.CD.activeSelf);
		Scene.Cleared(play.ClearPanel, 11);
	}

	[Fact]
	public void Stage11RemoteFails()
	{
		Stage11Play play = Scene.Stage<Stage11Play>("Stage11", 11, "Remocon Mom1 Sister1");
		Item remote = Scene.Item(play.SlotRemocon, i => i.stage11Play = play);
		// The remote fails within 3.1 s while Sister1 stays.
		Scene.PickAndDrop(remote, play.ClickRemoteCon);
		Engine.Run(3.1f);
		Assert.True(play.TV2.activeSelf && play.Mom4.activeSelf && play.FailPanel.activeSelf);
		Assert.True(play.Sister1.activeSelf);
	}

	[Fact]
	public void Stage12OneDollIsAllowedASecondFails()
	{
		Stage12Play play = Scene.Stage<Stage12Play>("Stage12", 12, "Doll1 Doll2 Switch Sister1");
		// One doll is allowed. After the clear, a second doll fails within 3.1 s.
		play.ClickDoll1();
		Engine.Run(3.1f);
		Assert.False(play.FailPanel.activeSelf);
		play.ClickSwitch();
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 12);
		play.ClickDoll2();
		Engine.Run(3.1f);
		Assert.True(play.FailPanel.activeSelf && play.Sister2.activeSelf);
	}

	[Fact]
	public void Stage13CountsToThreeAndTheCDClears()
	{
		Stage13Play play = Scene.Stage<Stage13Play>("Stage13", 13, "Click1 Click2");
		// Click2 counts first without bringing Father. Click1 brings him, and tapping him makes
		// 3/3.
		play.Click2Click();
		Assert.Equal("1/3", play.Label.text);
		Assert.False(play.Father.activeSelf);
		play.Click1Click();
		Assert.Equal("2/3", play.Label.text);
		Assert.True(play.Father.activeSelf);
		play.ClickFather();
		Assert.Equal("3/3", play.Label.text);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 13);
	}

	[Fact]
	public void Stage14JumpWithTheHelmetOnBlock2GivesTheCD()
	{
		Stage14Play play = Scene.Stage<Stage14Play>("Stage14", 14, "Line Helmet Block1");
		play.ClickLine();
		play.ClickHelmet();
		// The first jump reaches Block2 within 1.1 s, and the second gives the CD within 0.6 s.
		play.ClickJump();
		Engine.Run(1.1f);
		Assert.True(play.Block2.activeSelf && !play.CD.activeSelf);
		play.ClickJump();
		Engine.Run(0.6f);
		Assert.True(play.CD.activeSelf && !play.FailPanel.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 14);
	}

	[Fact]
	public void Stage14JumpWithoutTheHelmetFails()
	{
		Stage14Play play = Scene.Stage<Stage14Play>("Stage14", 14, "Block1");
		// Without the line and the helmet, the jump fails by 3.1 s.
		play.ClickJump();
		Engine.Run(3.1f);
		Assert.True(play.FailPanel.activeSelf);
	}

	[Fact]
	public void Stage15CameraRemovesTheGuardGuardTapsCloneOnceAndTheRockerFails()
	{
		Stage15Play play = Scene.Stage<Stage15Play>("Stage15", 15, "Guard Cam Hero1");
		// The tag lets clones be counted. Two guard taps in a row add only one clone, and after
		// EndGuard another tap adds one more.
		play.Hero1.tag = "Hero";
		play.ClickGuard();
		play.ClickGuard();
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Hero").Length);
		play.EndGuard();
		play.ClickGuard();
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Hero").Length);

		Item cam = Scene.Item(play.SlotCam, i => i.stage15Play = play);
		Scene.PickAndDrop(cam, play.ClickCam);
		Assert.True(play.Shot.activeSelf && !play.Guard.activeSelf);
		play.ClickCD();
		Scene.Cleared(play.ClearPanel, 15);

		// The rocker fails within 2.1 s.
		play.ClickRocker();
		Engine.Run(2.1f);
		Assert.True(play.Hero3.activeSelf && play.FailPanel.activeSelf);
	}
}
