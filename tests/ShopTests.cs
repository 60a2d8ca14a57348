using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// From the title through the growing scene into the shop, its category buttons tappable. Both
	// tutorials are marked seen and the log fed, so no mould dialog narrows the growing scene's taps.
	static Host shop(Action<GameData> prepare = null)
	{
		Host host = Play.title(g =>
		{
			g.setGameFlagAtIndex(1, 1);
			g.setGameFlagAtIndex(2, 1);
			g.feeding();
			prepare?.Invoke(g);
		});
		Play.growing(host);
		host.run("tap ・お店:有効");
		Play.inScene(host, "Scene_mode01");
		Play.until(host, () => Play.tappable("・加湿器:有効"));
		return host;
	}

	static Scene_mode01 scene()
	{
		return GameObject.Find("Main Camera").GetComponent<Scene_mode01>();
	}

	static void open(Host host, string category)
	{
		host.run("tap " + category);
		Play.until(host, () => Play.tappable("・戻る:有効"));
	}

	// The digits of one number frame set ("A_" prices, "B_" page, "C_" page count, "D_" money and
	// grade) whose place passes where, read left to right.
	static string digits(string set, Func<Vector3, bool> where = null)
	{
		return string.Concat(Engine.objects
			.Where(go => go.name.StartsWith("_REP_01_") && go.name.Contains(":" + set) && (where == null || where(go.transform.localPosition)))
			.OrderBy(go => go.transform.localPosition.x)
			.Select(go => go.name[go.name.Length - 1]));
	}

	// Each item frame as the player sees it: its price and marks, "-" when the frame is hidden.
	static string[] frames()
	{
		float x = GameObject.Find("※サブメニュー").transform.position.x;
		return Enumerable.Range(1, 4).Select(n =>
		{
			string f = "・商品_" + n + ":・";
			if (!Play.shows(f + "商品枠")) return "-";
			string price = digits("A_", p => p.y == (n < 3 ? 43 : -65) && (p.x - x < 62) == (n % 2 == 1));
			return price + (Play.shows(f + "ロック") ? " locked" : "") + (Play.shows(f + "購入済み") ? " bought" : "")
				+ (Play.shows(f + "使用中") ? " in use" : "");
		}).ToArray();
	}

	static void turn(Host host, string arrow, string page)
	{
		host.run("tap " + arrow);
		Play.until(host, () => digits("B_") == page);
	}

	static void toGrowing(Host host)
	{
		host.run("tap ・栽培:有効");
		Play.inScene(host, "Scene_mode00");
		host.frame();
	}

	[Fact]
	public void ACategoryShowsItsItemsWithPricesAndMarks()
	{
		Host host = shop();
		open(host, "・加湿器:有効");
		Assert.Equal(new[] { "0 bought in use", "240", "480 locked", "960 locked" }, frames());
		Assert.Equal("1", digits("B_"));
		Assert.Equal("3", digits("C_"));
		Assert.True(Play.shows("・→:有効"));
	}

	[Fact]
	public void ArrowsPageThroughAndWrap()
	{
		Host host = shop();
		open(host, "・加湿器:有効");
		turn(host, "・→:有効", "2");
		Assert.Equal(new[] { "1800 locked", "2500 locked", "5200 locked", "10000 locked" }, frames());
		turn(host, "・→:有効", "3");
		Assert.Equal(new[] { "18000 locked", "24000 locked", "-", "-" }, frames());
		turn(host, "・→:有効", "1");
		turn(host, "・←:有効", "3");
	}

	[Fact]
	public void BackReturnsToTheTopMenuWhereAnotherCategoryOpens()
	{
		Host host = shop();
		open(host, "・加湿器:有効");
		host.run("tap ・戻る:有効");
		Play.until(host, () => Play.tappable("・原木:有効"));
		Assert.False(Play.tappable("・戻る:有効"));
		Assert.False(Play.tappable("・商品_1:・商品枠"));
		Assert.Equal(0, GameObject.Find("※トップメニュー").transform.position.x);

		open(host, "・原木:有効");
		Assert.Equal(new[] { "0 bought in use", "2000 locked", "10000 locked", "24000 locked" }, frames());
		Assert.Equal("1", digits("C_"));
		Assert.False(Play.shows("・→:有効"));
		Assert.False(Play.shows("・←:有効"));
	}

	[Fact]
	public void BuyingAHumidifierPaysAndTheGrowingSceneShowsIt()
	{
		Host host = shop(g => g.setMoney(1000));
		open(host, "・加湿器:有効");
		host.run("tap ・商品_2:・商品枠");
		GameData g = GameData.getInstance();
		Assert.Equal(760, g.money);
		Assert.Equal(2, g.itemFlagAtIndex(5));
		Assert.Equal(5, g.humiType);
		host.frame();
		Assert.Equal(new[] { "0 bought", "240 bought in use" }, frames().Take(2));
		Assert.Equal("760", digits("D_", p => p.y == -152 && p.x < 0));

		toGrowing(host);
		Assert.Same(g.cacheTexture.get("mode00/plant/p_humidifier_02"), GameObject.Find("・加湿器").renderer.material.mainTexture);
	}

	[Fact]
	public void BuyingANutrientTakesItOffSaleAndTheGrowingSceneShowsTheDrink()
	{
		Host host = shop(g => g.setMoney(1000));
		open(host, "・消耗品:有効");
		host.run("tap ・商品_1:・商品枠");
		GameData g = GameData.getInstance();
		Assert.Equal(200, g.money);
		Assert.Equal(34, g.drugType);
		Assert.InRange(g.drugTime, 1, GameData.DRUG_SECONDS);
		host.frame();
		Assert.Equal(new[] { "800 locked", "2000 locked" }, frames().Take(2));

		toGrowing(host);
		Play.until(host, () => Play.shows("・ドリンク"));
	}

	[Fact]
	public void ATapOnALockedItemChangesNothing()
	{
		Host host = shop(g => g.setMoney(100000));
		open(host, "・加湿器:有効");
		host.run("tap ・商品_3:・商品枠");
		host.wait(0.2);
		GameData g = GameData.getInstance();
		Assert.Equal(100000, g.money);
		Assert.Equal(0, g.itemFlagAtIndex(6));
		Assert.Equal(4, g.humiType);
		Assert.Equal(new[] { "0 bought in use", "240", "480 locked", "960 locked" }, frames());
	}

	[Fact]
	public void TheShopTutorialOpensOnTheFirstVisitAndCloses()
	{
		Host host = shop(g => g.setGameFlagAtIndex(2, 0));
		seqToTutorial tutorial = GameObject.Find("Main Camera").GetComponent<seqToTutorial>();
		Assert.True(tutorial.tutorial_active());
		Assert.Equal(1, GameData.getInstance().gemeFlagAtIndex(2));
		Play.until(host, () => Play.tappable("・戻る/判定"));
		host.run("tap ・加湿器:有効");
		Assert.Equal(-1, scene().shopEventMode);

		host.run("tap ・戻る/判定");
		Play.until(host, () => !tutorial.tutorial_active());
		Assert.Null(GameObject.Find("・戻る/判定"));
		open(host, "・加湿器:有効");
	}

	[Fact]
	public void AFooterButtonFadesOutAndLoadsItsScene()
	{
		Host host = shop();
		host.run("tap ・図鑑:有効");
		Assert.True(Play.shows("・図鑑:選択"));
		Assert.False(Play.tappable("・図鑑:有効"));
		Play.until(host, () => GameObject.Find("Main Camera").GetComponent<Scene_mode_base>().getFadeAlpha() >= 1);
		Play.inScene(host, "Scene_mode02");
	}

	// One shop visit; the frames are switched to other ranges of S_itemTable as a category does.
	[Fact]
	public void BuyingRules()
	{
		Host host = shop(g =>
		{
			g.drugType = 35;
			g.drugTime = GameData.DRUG_SECONDS;
			g.setMoldItemIndex(1, 0.5f);
			g.moldDialgFlg = true;
		});
		GameData g = GameData.getInstance();
		// On entering: a nutrient in use keeps both off sale, no life support in use puts both on
		// sale, mould puts the mould slayer on sale.
		Assert.Equal(new[] { 0, 0, 1, 1, 1 }, Enumerable.Range(34, 5).Select(g.itemFlagAtIndex));
		open(host, "・加湿器:有効");
		Scene_mode01 shop1 = scene();
		Action<int, int> tap = (money, frame) => { g.setMoney(money); host.run("tap ・商品_" + frame + ":・商品枠"); };
		// The frames show a range from the next frame on, as a category's button sets it.
		Action<int, int, int, int> range = (category, top, count, page) => { shop1.setSubMenuParam(category, top, count, page); host.frame(); };

		tap(239, 2);	// one short of 普通の加湿器
		Assert.Equal((239, 1, 4), (g.money, g.itemFlagAtIndex(5), g.humiType));
		tap(240, 2);
		Assert.Equal((0, 2, 5), (g.money, g.itemFlagAtIndex(5), g.humiType));

		// Heaters sit at 14-23 of the table with item numbers 24-33, lights the other way round.
		range(2, 14, 10, 0);
		tap(240, 2);
		Assert.Equal((0, 2, 25, 14), (g.money, g.itemFlagAtIndex(25), g.heatType, g.lightType));
		tap(0, 1);	// bought equipment is put back in use
		Assert.Equal(24, g.heatType);
		tap(1000, 2);	// and is not paid again
		Assert.Equal((1000, 25), (g.money, g.heatType));
		range(3, 24, 10, 0);
		tap(280, 2);
		Assert.Equal((0, 2, 15, 25), (g.money, g.itemFlagAtIndex(15), g.lightType, g.heatType));

		range(4, 34, 5, 0);
		tap(10000, 1);	// off sale while the other nutrient runs
		Assert.Equal((10000, 35), (g.money, g.drugType));
		tap(10000, 3);
		Assert.Equal(9750, g.money);
		Assert.Equal(36, g.keepType);
		Assert.InRange(g.keepTime, 1, GameData.KEEP_SECONDS);
		Assert.Equal((0, 0), (g.itemFlagAtIndex(36), g.itemFlagAtIndex(37)));
		range(4, 34, 5, 1);
		tap(10000, 2);	// an empty frame: nothing past the table's end is sold
		Assert.Equal(10000, g.money);
		tap(30, 1);
		Assert.Equal((0, 0, 0), (g.money, g.moldStep, g.itemFlagAtIndex(38)));
	}

	[Fact]
	public void PagesAreFoursRoundedUpAndWrapBothWays()
	{
		Scene_mode01 shop = new Scene_mode01();
		foreach ((int items, int pages) in new[] { (10, 3), (4, 1), (5, 2) })
		{
			shop.setSubMenuParam(0, 0, items, 0);
			shop.leftPageNum();
			Assert.Equal(pages - 1, shop.pageNum);
			shop.setSubMenuParam(0, 0, items, 0);
			int[] seen = Enumerable.Range(0, pages).Select(_ => { shop.rightPageNum(); return shop.pageNum; }).ToArray();
			Assert.Equal(Enumerable.Range(1, pages - 1).Append(0), seen);
		}
	}
}
