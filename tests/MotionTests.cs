/*
 * Builds the nameko layout once per test, as the game does, and checks the motion system on it.
 * The constructor resets the engine, puts a MotionTimer on a new "Main Camera", parses the layout
 * XML into a table, creates the node objects under "なめこ" and attaches a control to each motion
 * model. The start helper looks a motion up by name and registers it with the timer, and the tests
 * then drive each motion's frame position by hand. The tests cover the sprite's quad, looping
 * against one-shot playback, a control moving and fading its target, and the moving flag after
 * removal or timer loss.
 */
using System.Collections;
using System.Xml;
using UnityEngine;
using Xunit;

public class MotionTests
{
	SceneWorkUtil work = new SceneWorkUtil();
	ArrayList motions;
	MotionTimer timer;

	// The nameko layout read as the game reads it, its objects made, a timer on "Main Camera".
	public MotionTests()
	{
		Engine.Reset();
		GameObject cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();
		timer = cam.AddComponent<MotionTimer>();
		// The timer must exist before the motion controls are made and registered with it.
		timer.init();
		ReadProcessXml reader = new ReadProcessXml();
		XmlElement root = reader.parseXml("nameko/layout_nameko");
		Hashtable ht = new Hashtable();
		reader.splitLayoutModel("nameko/", ht, root);
		work.createGameObjectAuto(ht, "なめこ", true);
		motions = reader.motionItems;
		foreach (MotionModel model in motions) work.createMotionControl(model, work.nodeObjectArray);
	}

	MotionValue start(string name)
	{
		MotionModel model = work.searchMotionItems(motions, name);
		work.setMotionTimer(model);
		return model.m_ValueArray[0];
	}

	[Fact]
	public void LayoutReaderMakesTheSpriteWithItsQuad()
	{
		NodeObject body = work.seatchNodeObject(work.nodeObjectArray, "本体");
		// The rectangle reads x, y, width, height, so vertex 3 sits at -32 + 64 = 32 and 0 + 64 =
		// 64.
		Assert.Equal(new float[] { -32, 0, 64, 64 }, body.rectangle);
		Vector3[] v = body.self.GetComponent<MeshFilter>().sharedMesh.vertices;
		Assert.Equal(new Vector3(32, 64, 0), v[3]);
		Assert.Equal(3, motions.Count);
	}

	[Fact]
	public void LoopingMotionWrapsAndAOneShotStopsAtItsMax()
	{
		MotionValue idle = start("アイドル");
		// The asserts fit 60 frames a second on a 60-frame loop: 30 frames after 0.5 s, then 30 +
		// 45 = 75, which wraps to 15.
		idle.updateFramePosition(0.5f);
		Assert.Equal(30, idle.framePosition, 2);
		idle.updateFramePosition(0.75f);
		Assert.Equal(15, idle.framePosition, 2);

		MotionValue grow = start("生える");
		// Two seconds runs past the one-shot's end, so the position holds at its maximum rather
		// than wrapping.
		grow.updateFramePosition(2f);
		Assert.Equal(grow.maxPositon, grow.framePosition);
	}

	[Fact]
	public void ControlMovesAndFadesItsTarget()
	{
		GameObject body = GameObject.Find("本体");
		MotionValue harvest = start("収穫");
		harvest.updateFramePosition(0.5f);
		// Midway, position and alpha both stand 5/45 of the way through their span; at 2 s the end
		// values hold.
		Assert.Equal(44 + 12 * 5 / 45f, body.transform.position.y, 2);
		Assert.Equal(1 - 0.6f * 5 / 45f, body.renderer.material.color.a, 2);
		harvest.updateFramePosition(2f);
		Assert.Equal(60, body.transform.position.y, 2);
		Assert.Equal(0, body.renderer.material.color.a, 2);
	}

	[Fact]
	public void AMotionStopsMovingWhenRemovedOrItsTimerIsGone()
	{
		MotionModel model = work.searchMotionItems(motions, "アイドル");
		work.setMotionTimer(model);
		Assert.True(model.m_ValueArray[0].movedFlg);
		work.removeMotionTimer(model);
		Assert.False(model.m_ValueArray[0].movedFlg);

		work.setMotionTimer(model);
		// With the timer destroyed, the registered motion reports itself no longer moving.
		Object.Destroy(timer);
		Assert.False(model.m_ValueArray[0].movedFlg);
	}
}
