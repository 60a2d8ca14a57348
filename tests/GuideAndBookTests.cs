using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GuideAndBookTests
{
	static readonly string[] topics = { "・栽培説明:有効", "・お店説明:有効", "・図鑑説明:有効" };

	// From the title through the growing scene's footer button into its scene, the footer there
	// taking taps. The growing tutorial and the mould dialog are seen already.
	static Host into(string button, string scene, Action<GameData> prepare = null)
	{
		Host host = Play.title(g =>
		{
			g.setGameFlagAtIndex(1, 1);
			g.setGameFlagAtIndex(5, 1);
			if (prepare != null) prepare(g);
		});
		Play.growing(host);
		host.run("tap " + button);
		Play.inScene(host, scene);
		Play.until(host, () => Play.tappable("・栽培:有効"));
		return host;
	}

	static Host guide()
	{
		return into("・解説:有効", "Scene_mode03");
	}

	static seqToTutorial help()
	{
		return Camera.main.GetComponent<seqToTutorial>();
	}

	static T field<T>(string name)
	{
		return (T)typeof(seqToTutorial).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(help());
	}

	// Taps a topic and waits until the help has slid in and takes drags.
	static void open(Host host, string topic)
	{
		host.run("tap " + topic);
		Play.until(host, () =>
		{
			GameObject text = GameObject.Find("_mesh_tutorial_1");
			return text != null && text.transform.position.y == 0;
		});
	}

	// The help text's quad: uv 0 is its bottom left, uv 2 its top left.
	static Vector2[] textUV()
	{
		return GameObject.Find("_mesh_tutorial_1").GetComponent<MeshFilter>().sharedMesh.uv;
	}

	// A drag at x 100 (clear of the help's back button) that holds still before it lets go, so
	// nothing flings on.
	static void stroke(Host host, int fromY, int toY)
	{
		host.run("down 100 " + fromY);
		host.run("move 100 " + toY);
		host.run("move 100 " + toY);
		host.run("up");
	}

	static void at(int page, float rollPos)
	{
		Assert.Equal(page, field<int>("page"));
		Assert.Equal(rollPos, field<float>("rollPos"));
	}

	[Fact]
	public void EachTopicOpensTheHelpAtTheTopOfItsPage()
	{
		Host host = guide();
		// The left edges of the growing, shop and picture book pages in tutorial_ja.
		float[] leftU = { 0, 5f / 16, 160f / 256 };
		for (int page = 0; page < topics.Length; page++)
		{
			open(host, topics[page]);
			Assert.True(Play.shows("_mesh_tutorial_1"));
			Assert.Equal(leftU[page], textUV()[0].x);
			Assert.Equal(1f, textUV()[2].y);
			host.run("back");
			Play.until(host, () => !help().tutorial_active());
		}
	}

	[Fact]
	public void ADragScrollsTheHelp()
	{
		Host host = guide();
		open(host, "・栽培説明:有効");
		host.run("down 320 400");
		host.run("move 320 600");
		Assert.True(textUV()[2].y < 1);
		host.run("up");
	}

	[Fact]
	public void TheBackButtonOrTheBackKeyClosesTheHelp()
	{
		Host host = guide();
		foreach (string close in new[] { "tap ・戻る/判定", "back" })
		{
			open(host, "・栽培説明:有効");
			host.run(close);
			Play.until(host, () => !help().tutorial_active());
			Assert.Null(GameObject.Find("_mesh_tutorial_1"));
			Assert.Null(GameObject.Find("_mesh_base_0"));
			Assert.Null(GameObject.Find("・戻る/判定"));
		}
	}

	[Fact]
	public void TheFooterLeavesTheGuide()
	{
		Host host = guide();
		host.run("tap ・お店:有効");
		Play.inScene(host, "Scene_mode01");
	}

	// A drag of d pixels scrolls d * 536 / Screen.height (960): the growing page is 448 long and
	// the shop page (336 long) follows it.
	[Fact]
	public void ScrollingCarriesBetweenTheGrowingAndShopPagesAndStopsAtTheOuterEnds()
	{
		Host host = guide();
		open(host, "・栽培説明:有効");
		stroke(host, 500, 0);			// -279, past the top of the growing page
		at(0, 0);
		stroke(host, 100, 940);			// +469, 21 past the growing page's end
		at(1, 21);
		Assert.Equal(5f / 16, textUV()[0].x);
		stroke(host, 940, 868);			// -40.2, 19 before the top of the shop page
		at(0, 448 - 19);
		stroke(host, 100, 700);			// +335
		at(1, 429 + 335 - 448);
		stroke(host, 100, 200);			// +55.8, past the shop page's end
		at(1, 336);
	}

	[Fact]
	public void AFlingSlowsToAStopAndCarriesIntoTheNextPage()
	{
		Host host = guide();
		open(host, "・栽培説明:有効");
		host.run("down 100 80");
		host.run("move 100 860");		// 436
		host.run("move 100 880");		// 447, moving 11.2 a frame
		host.run("up");
		Assert.Equal(1, field<int>("page"));
		float pos = field<float>("rollPos"), move = field<float>("rollmove");
		int frames = 0;
		while (move != 0)
		{
			Assert.True(++frames < 2 * 60, "the fling does not stop");
			host.frame();
			float nextPos = field<float>("rollPos"), nextMove = field<float>("rollmove");
			Assert.True(nextPos > pos);
			Assert.True(nextMove < move);
			pos = nextPos;
			move = nextMove;
		}
		// 5% slower a frame: from 10.6 it takes some 46 frames to fall below 1.
		Assert.True(frames > 30);
		host.wait(0.1);
		Assert.Equal(pos, field<float>("rollPos"));
	}

	[Fact]
	public void ThePictureBookShowsOnlyTheKindsFound()
	{
		const int found = 5;
		into("・図鑑:有効", "Scene_mode02", g =>
		{
			g.setBornFlagAtIndex(found, 1);
			g.setGameFlagAtIndex(4, 0);
		});
		Assert.True(Play.shows("・図鑑_05"));
		// The kind's image in the atlas, numbered kind + 2 as the growing log draws it.
		NamekoMeshManager.MeshData image = GameDataNameko.FUNGHI_IMG_DATA[found + 2].type_free;
		Vector2 uv = GameObject.Find("・図鑑_05").GetComponent<MeshFilter>().sharedMesh.uv[0];
		Assert.Equal(new Vector2(image.beginU, image.beginV), uv);
		Assert.Null(GameObject.Find("・図鑑_06"));
	}

	[Fact]
	public void TheFooterLeavesThePictureBook()
	{
		Host host = into("・図鑑:有効", "Scene_mode02");
		host.run("tap ・解説:有効");
		Play.inScene(host, "Scene_mode03");
	}
}
