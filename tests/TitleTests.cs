/*
 * Drives the title scene: the start tap, the back key, and the completion banners. A back key held
 * since boot must not quit, while a fresh press saves and quits. The completion banner blocks the
 * start tap until it is dismissed, and with every kind born and every equipment item bought a
 * full-completion banner follows it.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void StartTapLoadsTheGrowingScene()
	{
		Host host = Play.title();
		host.run("tap ・背景");
		Play.inScene(host, "Scene_mode00");
	}

	[Fact]
	public void BackKeySavesAndQuitsButNotAKeyHeldFromBefore()
	{
		Host host = Play.start();
		// Escape is held down through boot and into the title, so the title sees it as already
		// pressed and must not quit.
		Input.SetKey(KeyCode.Escape, true);
		Play.inScene(host, "Scene_title");
		host.wait(0.2);
		Assert.False(Engine.quitting);
		Input.SetKey(KeyCode.Escape, false);
		host.frame();

		GameData.getInstance().setMoney(555);
		// Back saves before quitting, so the next boot reads 555.
		host.run("back");
		Assert.True(Engine.quitting);
		Play.boot();
		Assert.Equal(555, GameData.getInstance().money);
	}

	[Fact]
	public void CompletionBannerWaitsForATapThenTheStartTapWorksAgain()
	{
		// Game flag 4 at 2 makes the title show the completion banner.
		Host host = Play.title(g => g.setGameFlagAtIndex(4, 2));
		Assert.True(Play.shows("・Complete:有効"));
		host.run("tap ・Complete:有効");
		Play.until(host, () => Play.tappable("・コンプ"));
		Assert.True(Play.shows("・コンプ"));
		host.run("tap ・背景");
		// While the banner is up, the start tap is ignored and the title stays.
		host.wait(1);
		Assert.Equal("Scene_title", Application.loadedLevelName);

		host.run("tap ・コンプ");
		Play.until(host, () => Play.tappable("・Complete:有効"));
		Assert.False(Play.shows("・コンプ"));
		Assert.False(Play.shows("・フルコンプ"));
		host.run("tap ・背景");
		Play.inScene(host, "Scene_mode00");
	}

	[Fact]
	public void FullCompletionBannerFollowsTheFirst()
	{
		Host host = Play.title(g =>
		{
			// All kinds born and items 0 to 33 bought is what brings the full-completion banner.
			for (int kind = 1; kind <= GameData.NAMEKO_KINDS; kind++) g.setBornFlagAtIndex(kind, 1);
			for (int item = 0; item < 34; item++) g.setItemFlagAtIndex(item, 2);
			g.setGameFlagAtIndex(4, 2);
		});
		host.run("tap ・Complete:有効");
		Play.until(host, () => Play.tappable("・コンプ"));
		host.run("tap ・コンプ");
		Play.until(host, () => Play.tappable("・フルコンプ"));
		Assert.True(Play.shows("・フルコンプ"));
		Assert.False(Play.shows("・コンプ"));

		host.run("tap ・フルコンプ");
		Play.until(host, () => Play.tappable("・Complete:有効"));
		Assert.False(Play.shows("・フルコンプ"));
	}
}
