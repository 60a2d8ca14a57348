/*
 * Plays the growing scene through a Host and the Play helpers, frame by frame against the real
 * clock. It checks feeding, growth and harvest, mould, the new-entry dialog, the first-visit
 * tutorial and saving on pause and quit. Most tests start from a save that a prepare callback
 * edits, pass the title through enter, then poll with Play.until and act with host.run commands
 * such as tap, back, pause and quit. Two tests leave the scenes out and drive GameData.secUpDate
 * through tick. Scene scripts are read off the object named Main Camera.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class GrowingTests
{
	// From a save the test prepares, through the title to a growing scene that takes taps.
	static Host grow(Action<GameData> prepare = null)
	{
		return enter(Play.title(prepare));
	}

	static Host enter(Host host)
	{
		Play.inScene(host, "Scene_title");
		Play.until(host, () => Play.tappable("・背景"));
		return Play.growing(host);
	}

	static T part<T>() where T : Component
	{
		// The scene scripts checked here sit on the first live object named Main Camera; if there
		// is none, Find gives null and this throws.
		return GameObject.Find("Main Camera").GetComponent<T>();
	}

	static GameDataNameko slot(int i)
	{
		return (GameDataNameko)GameData.getInstance().namekoItems[i];
	}

	static GameDataNameko find(Func<GameDataNameko, bool> match)
	{
		// Null when no slot matches; Cast throws on an entry that is not a GameDataNameko.
		return GameData.getInstance().namekoItems.Cast<GameDataNameko>().FirstOrDefault(match);
	}

	static string name(GameDataNameko n)
	{
		return n.getBindGameObjectName(n.index);
	}

	static void fed(GameData g)
	{
		// The first-visit tutorial sets flag 1 to 1 when it opens; the other prepare steps set it
		// beforehand too, and this one then feeds the log.
		g.setGameFlagAtIndex(1, 1);
		g.feeding();
	}

	// A nameko that matches, once one does.
	static GameDataNameko waitFor(Host host, Func<GameDataNameko, bool> match)
	{
		GameDataNameko n = null;
		// The lambda keeps each match in n as it polls; the limit of GROW_SECONDS plus 5 leaves
		// room for one full growth.
		Play.until(host, () => (n = find(match)) != null, GameData.GROW_SECONDS + 5);
		return n;
	}

	// The tutorial has slid in and takes its button or the back key.
	static void tutorialOpen(Host host)
	{
		Play.until(host, () => part<seqToTutorial>().tutorial_active() && GameObject.Find("・戻る/判定") != null
			&& GameObject.Find("・戻る/判定").transform.position.y == -215f);
	}

	// The game's clock alone (no scene runs it in the logo), until done.
	static void tick(Func<bool> done, double seconds)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		// secUpDate runs once before the first check and again after each failed one, 20 ms apart,
		// so done always sees a fresh update; past the limit, the Assert fails the test.
		for (GameData.getInstance().secUpDate(); !done(); GameData.getInstance().secUpDate())
		{
			Assert.True(DateTime.Now < end, "timed out");
			Thread.Sleep(20);
		}
	}

	[Fact]
	public void FeedButtonOpensTheFeedDialogWhoseTapFeedsAndFillsTheGauge()
	{
		Host host = grow(g => g.setGameFlagAtIndex(1, 1));
		Play.until(host, () => Play.tappable("・エサ:有効"));
		host.run("tap ・エサ:有効");
		Assert.True(part<Scene_mode00_MouseClick>().feedDialogFlg);
		Assert.True(Play.shows("・ダイアログ:エサ"));

		host.run("tap ・ダイアログ:エサ");
		GameData g = GameData.getInstance();
		// The feed time is stamped when the dialog is tapped, and the gone time lies FEED_SECONDS
		// after it.
		Assert.InRange((DateTime.Now - g.feedDate).TotalSeconds, 0, 1);
		Assert.Equal(TimeSpan.FromSeconds(GameData.FEED_SECONDS), g.goneDate - g.feedDate);
		Assert.False(part<Scene_mode00_MouseClick>().feedDialogFlg);
		Assert.False(Play.tappable("・ダイアログ:エサ"));
		Assert.False(Play.tappable("・エサ:有効"));
		Play.until(host, () => part<GoGauge>().nowValue > 0);
	}

	[Fact]
	public void FedLogGrowsNamekoThatIdleAndATapHarvestsForTheirPrice()
	{
		Host host = grow(fed);
		GameDataNameko n = waitFor(host, x => x.type != 0 && x.mode == 0);
		// A growing nameko (mode 0) takes no taps; once it idles in mode 1, it does.
		Assert.False(Play.tappable(name(n)));
		Play.until(host, () => n.mode == 1);
		Assert.True(Play.tappable(name(n)));

		GameData g = GameData.getInstance();
		// The type is read before the tap, since the payout empties the slot, as slot 0 shows in
		// the first-harvest test.
		int type = n.type, money = g.money;
		host.run("tap " + name(n));
		Assert.Equal(2, n.mode);
		// Mode 2 takes no taps, and the money is paid when it ends.
		Assert.False(Play.tappable(name(n)));
		Play.until(host, () => n.mode != 2);
		Assert.Equal(money + GameDataNameko.NAMEKO_DATA[type].price, g.money);
		Assert.Equal(1, g.bornFlagAtIndex(type));
		// Game flag 4 is the one a kind's first birth raises, as the first-birth test below shows.
		Assert.Equal(1, g.gemeFlagAtIndex(4));
	}

	[Fact]
	public void NamekoGrowingOrIdleWhenYouLeaveAreThereWhenYouComeBack()
	{
		Host host = grow(fed);
		GameDataNameko idle = waitFor(host, x => x.mode == 1);
		GameDataNameko growing = waitFor(host, x => x.type != 0 && x.mode == 0);
		int idleType = idle.type, growingType = growing.type;

		// The test keeps the same GameDataNameko objects across a visit to Scene_mode02 and finds
		// their type and mode unchanged on return.
		host.run("tap ・図鑑:有効");
		Play.inScene(host, "Scene_mode02");
		Play.until(host, () => Play.tappable("・栽培:有効"));
		host.run("tap ・栽培:有効");
		Play.inScene(host, "Scene_mode00");
		Play.until(host, () => Play.tappable("・お店:有効"));
		Assert.Equal(idleType, idle.type);
		Assert.Equal(1, idle.mode);
		Assert.True(Play.tappable(name(idle)));
		Assert.Equal(growingType, growing.type);
		Play.until(host, () => growing.mode == 1 && Play.tappable(name(growing)));
		Assert.Equal(growingType, growing.type);
	}

	[Fact]
	public void UnfedLogGrowsMouldThatATapClearsAndItsDialogShowsOnce()
	{
		Host host = grow(g => g.setGameFlagAtIndex(1, 1));
		GameData g = GameData.getInstance();
		// Flag 1 is set but nothing is fed, so mould comes within MOLD_SECONDS plus 5.
		Play.until(host, () => Play.tappable("・ダイアログ:カビ"), GameData.MOLD_SECONDS + 5);
		Assert.Equal(1, g.moldStep);
		Assert.True(Play.shows("・カビ_1:本体"));
		host.run("tap ・カビ_1:本体");
		// While the mould dialog is open, a tap on the mould leaves moldStep at 1.
		Assert.Equal(1, g.moldStep);

		host.run("tap ・ダイアログ:カビ");
		Assert.False(Play.tappable("・ダイアログ:カビ"));
		Assert.True(g.moldDialgFlg);
		// Closing the dialog sets moldDialgFlg and game flag 5, and 0.2 s later the dialog has not
		// come back.
		Assert.Equal(1, g.gemeFlagAtIndex(5));
		host.wait(0.2);
		Assert.False(Play.tappable("・ダイアログ:カビ"));

		host.run("tap ・カビ_1:本体");
		// With the dialog gone, the same tap clears the mould to step 0.
		Assert.Equal(0, g.moldStep);
		Assert.False(Play.tappable("・カビ_1:本体"));
	}

	// A harvest saved before its payout is paid when the scene opens; a kind's first harvest opens
	// the new-entry dialog, which holds back the first-visit tutorial; the back key closes that.
	[Fact]
	public void FirstHarvestOpensTheNewEntryDialogThenTheTutorialThatTheBackKeyCloses()
	{
		const int kind = 3;
		Host host = Play.title(g =>
		{
			slot(0).setType(kind);
			// Slot 0 is saved mid-harvest (mode 2) with a kind whose born flag is still 0.
			slot(0).mode = 2;
		});
		Assert.Equal(0, GameData.getInstance().bornFlagAtIndex(kind));
		enter(host);
		GameData g = GameData.getInstance();
		// Entering pays that kind's price, empties slot 0 and sets the born flag, which brings up
		// the new-entry dialog.
		Assert.Equal(GameDataNameko.NAMEKO_DATA[kind].price, g.money);
		Assert.Equal(0, slot(0).type);
		Assert.Equal(1, g.bornFlagAtIndex(kind));
		Play.until(host, () => Play.tappable("・ダイアログ:図鑑"));
		Assert.False(part<seqToTutorial>().tutorial_active());

		host.run("tap ・ダイアログ:図鑑");
		// Tapping the dialog resets game flag 4 to 0; only then does the tutorial slide in and set
		// flag 1.
		Assert.Equal(0, g.gemeFlagAtIndex(4));
		Assert.False(Play.tappable("・ダイアログ:図鑑"));
		tutorialOpen(host);
		Assert.Equal(1, g.gemeFlagAtIndex(1));
		// The back key closes the tutorial and does not quit the game.
		host.run("back");
		Play.until(host, () => !part<seqToTutorial>().tutorial_active());
		// tutorialFlg is read one frame after tutorial_active turns false.
		host.frame();
		Assert.False(Engine.quitting);
		Assert.False(part<Scene_mode00>().tutorialFlg);
	}

	[Fact]
	public void NewEntryDialogOfTheLastKindClosesToComplete()
	{
		Host host = grow(g =>
		{
			g.setGameFlagAtIndex(1, 1);
			// Kinds run from 1 to NAMEKO_KINDS, with type 0 meaning an empty slot; each first
			// birth raises game flag 4, so the new-entry dialog is up on entry.
			for (int kind = 1; kind <= GameData.NAMEKO_KINDS; kind++) g.setBornFlagAtIndex(kind, 1);
		});
		Play.until(host, () => Play.tappable("・ダイアログ:図鑑"));
		host.run("tap ・ダイアログ:図鑑");
		// Closing the dialog with every kind born sets flag 4 to 2 and newDictEndFlg.
		Assert.Equal(2, GameData.getInstance().gemeFlagAtIndex(4));
		Assert.True(part<Scene_mode00>().newDictEndFlg);
	}

	[Fact]
	public void FirstVisitOpensTheTutorialThatHoldsTapsTillItsBackButtonClosesIt()
	{
		Host host = grow();
		tutorialOpen(host);
		Assert.Equal(1, GameData.getInstance().gemeFlagAtIndex(1));
		host.run("tap ・解説:有効");
		// While the tutorial is open, the explanation button stays tappable, but a tap on it
		// leaves the tutorial up.
		Assert.True(Play.tappable("・解説:有効"));
		Assert.True(part<seqToTutorial>().tutorial_active());

		host.run("tap ・戻る/判定");
		Play.until(host, () => !part<seqToTutorial>().tutorial_active());
		host.frame();
		Assert.False(part<Scene_mode00>().tutorialFlg);
		host.run("tap ・解説:有効");
		// Once the tutorial is closed, the same tap moves to Scene_mode03.
		Play.inScene(host, "Scene_mode03");
	}

	[Fact]
	public void PauseAndQuitSaveTheGrowingScene()
	{
		Host host = grow(fed);
		GameDataNameko idle = waitFor(host, x => x.mode == 1);
		int i = idle.index, type = idle.type;
		// Pause alone, with no quit: the next boot still finds the idle nameko in slot i.
		host.run("pause");

		host = Play.boot();
		Assert.Equal(type, slot(i).type);
		Assert.Equal(1, slot(i).mode);
		enter(host);
		Play.until(host, () => Play.tappable(name(slot(i))));
		GameData.getInstance().setMoney(4321);
		// The money set just before quit is there after the next boot.
		host.run("quit");

		Play.boot();
		Assert.Equal(4321, GameData.getInstance().money);
	}

	[Fact]
	public void SecUpDateCountsDownConsumablesMouldsWhileUnfedAndGrowsIntoAnEmptySlotWhileFed()
	{
		Play.start();
		GameData g = GameData.getInstance();
		g.secUpDate();
		g.drugType = 34;
		g.drugTime = 2;
		g.keepType = 36;
		g.keepTime = 1;
		// Every slot but 0 gets kind 1, so only slot 0 can take new growth.
		for (int i = 1; i < g.namekoItems.Count; i++) slot(i).setType(1);

		// Updates come every 20 ms, yet drugTime is only down to 1 when keepTime hits 0, so both
		// count elapsed seconds, not calls.
		tick(() => g.keepTime == 0, 2);
		Assert.Equal(0, g.keepType);
		Assert.Equal(1, g.drugTime);
		Assert.Equal(34, g.drugType);
		tick(() => g.drugTime == 0, 2);
		Assert.Equal(0, g.drugType);

		// While unfed, mould arrives MOLD_SECONDS after goneDate, and slot 0 stays empty.
		tick(() => g.moldStep > 0, GameData.MOLD_SECONDS + 1);
		Assert.InRange((g.thisDate - g.goneDate).TotalSeconds, GameData.MOLD_SECONDS, GameData.MOLD_SECONDS + 1);
		Assert.Equal(0.01f, g.moldItemAtIndex(0));
		Assert.Equal(0, slot(0).type);

		g.feeding();
		DateTime fedAt = g.feedDate;
		// Feeding leaves the mould in place: moldStep is still 1 at the end.
		tick(() => slot(0).type != 0, GameData.GROW_SECONDS + 1);
		Assert.InRange((g.thisDate - fedAt).TotalSeconds, GameData.GROW_SECONDS, GameData.GROW_SECONDS + 1);
		Assert.InRange(slot(0).type, 1, GameData.NAMEKO_KINDS);
		Assert.InRange(slot(0).image, 0, 3);
		Assert.Equal(0, slot(0).mode);
		Assert.Equal(g.thisDate, slot(0).bornDate);
		// Growth fills slot 0 only; the slots set to kind 1 are untouched.
		Assert.All(g.namekoItems.Cast<GameDataNameko>().Skip(1), n => Assert.Equal(1, n.type));
		Assert.Equal(1, g.moldStep);
	}

	[Fact]
	public void FirstBirthOfAKindFlagsANewEntryAndPutsItsItemsOnSaleOnlyOnce()
	{
		const int kind = 4;
		Play.start();
		GameData g = GameData.getInstance();
		// keyed holds the S_itemTable entries for this kind; others holds those keyed to another
		// kind, and entries with keyNameko 0 are left out.
		int[] keyed = Scene_mode01.S_itemTable.Where(d => d.keyNameko == kind).Select(d => d.itemIndex).ToArray();
		int[] others = Scene_mode01.S_itemTable.Where(d => d.keyNameko != 0 && d.keyNameko != kind).Select(d => d.itemIndex).ToArray();
		Assert.NotEmpty(keyed);
		Assert.All(keyed, i => Assert.Equal(0, g.itemFlagAtIndex(i)));
		// keyed[0] is set to 2 first, to show that the birth does not lower an item already past
		// 1.
		g.setItemFlagAtIndex(keyed[0], 2);

		g.setBornFlagAtIndex(kind, 1);
		Assert.Equal(1, g.gemeFlagAtIndex(4));
		Assert.Equal(2, g.itemFlagAtIndex(keyed[0]));
		Assert.All(keyed.Skip(1), i => Assert.Equal(1, g.itemFlagAtIndex(i)));
		Assert.All(others, i => Assert.Equal(0, g.itemFlagAtIndex(i)));

		g.setGameFlagAtIndex(4, 0);
		g.setItemFlagAtIndex(keyed[1], 0);
		// With the born flag already 1, a second birth neither raises flag 4 nor touches keyed[1].
		g.setBornFlagAtIndex(kind, 1);
		Assert.Equal(0, g.gemeFlagAtIndex(4));
		Assert.Equal(0, g.itemFlagAtIndex(keyed[1]));
	}

	[Fact]
	public void FeedGaugeIsTheTimeLeftOverTheFeedSpanAndACrossWhenUnfed()
	{
		Host host = grow(g => g.setGameFlagAtIndex(1, 1));
		GameData g = GameData.getInstance();
		host.frame();
		// Unfed, the gauge is at most 0, and the cross shows instead of the nameko.
		Assert.True(part<GoGauge>().nowValue <= 0);
		Assert.True(Play.shows("・×"));
		Assert.False(Play.shows("・なめこさん"));

		g.feeding();
		// Waiting more than a second after feeding puts the gauge below full, between 1 and 155.
		Play.until(host, () => (g.thisDate - g.feedDate).TotalSeconds > 1);
		// nowValue is the time left scaled to 156 and truncated: with a 100 s span and 40 s left,
		// 40 * 156 / 100 = 62.4, which gives 62.
		Assert.Equal((int)((g.goneDate - g.thisDate).TotalSeconds * 156 / (g.goneDate - g.feedDate).TotalSeconds), part<GoGauge>().nowValue);
		Assert.InRange(part<GoGauge>().nowValue, 1, 155);
		Assert.True(Play.shows("・なめこさん"));
		Assert.False(Play.shows("・×"));
	}
}
