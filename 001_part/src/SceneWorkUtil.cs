/*
 * Builds scene objects from layout data and ties motions to them. createGameObjectAuto turns one
 * group of the sprite table into GameObjects and collects matching NodeObjects in nodeObjectArray.
 * appliesHierarchy then parents the nodes by name and records their local positions. Motion models
 * are bound to nodes through MotionControl objects and registered with the MotionTimer on "Main
 * Camera". Each value also keeps that timer so removeMotionTimer can unregister it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// シーン作りの共通処理：レイアウトからのオブジェクト生成、階層付け、モーションの結び付け。
/// </summary>
public class SceneWorkUtil {

	public const string BLACK_SPRITE_NAME = "※黒フィルター";
	public const string BLACK_MAT_NAME = "※ブラックマット";

	public ArrayList nodeObjectArray { get; set; }

	public SceneWorkUtil(){
		nodeObjectArray = new ArrayList();
	}

	/// <summary>
	/// ロゴ用の黒フィルター (画面全体、z -400)
	/// </summary>
	public GameObject createBlackSprite(){
		return CreateGameObject.createFullViewObject(BLACK_SPRITE_NAME, -400f);
	}

	/// <summary>
	/// フェード用のブラックマット (画面全体、z -499.5、α1)
	/// </summary>
	public GameObject createBlackMatSprite(){
		return CreateGameObject.createFullViewObject(BLACK_MAT_NAME, -499.5f);
	}

	/// <summary>
	/// folder + name のレイアウトを読んでスプライトの Hashtable を返す
	/// </summary>
	public Hashtable autoXmlParser(string folder, string name, bool flg){
		// Only sprite elements are read into the table; any motion elements in the same file are
		// not.
		ReadProcessXml reader = new ReadProcessXml();
		XmlElement root = reader.parseXml(folder + name);
		Hashtable ht = new Hashtable();
		reader.readSpriteModel(folder, ht, root);
		return ht;
	}

	/// <summary>
	/// ht[key] のスプライトを一つずつ板ポリにして、NodeObject を nodeObjectArray に足す
	/// </summary>
	public void createGameObjectAuto(Hashtable ht, string key, bool visible){
		// If key is not a group in ht, sprites is null and reading its Keys throws.
		Hashtable sprites = (Hashtable)ht[key];

		// Hashtable の順番は毎回変わるので名前順に作る
		List<string> names = new List<string>();
		foreach(object name in sprites.Keys){
			names.Add((string)name);
		}
		// An ordinal comparison compares code units, so the creation order does not depend on
		// culture.
		names.Sort(string.CompareOrdinal);

		foreach(string name in names){
			Hashtable sprite = (Hashtable)sprites[name];
			float[] rectangle = (float[])sprite["rectangle"];
			float[] size = (float[])sprite["size"];
			float[] translation = (float[])sprite["translation"];

			// rectangle supplies the width, height and x, y offset. size fills the four
			// texture-coordinate slots. The layout's visible flag can only hide an object, since
			// both flags must be true.
			GameObject obj = CreateGameObject.createObjectAuto(name, (string)sprite["texture"],
				visible && (bool)sprite["visible"],
				rectangle[2], rectangle[3], 0f, rectangle[0], rectangle[1],
				size[0], size[1], size[2], size[3],
				translation);

			// The parent name is kept for appliesHierarchy, which needs every node to exist before
			// it runs.
			nodeObjectArray.Add(new NodeObject(name, (string)sprite["parent"], obj, rectangle, size, translation));
		}
	}

	/// <summary>
	/// parentName のノードの子にする (ワールド位置はそのまま)
	/// </summary>
	public void appliesHierarchy(ArrayList nodes){
		foreach(NodeObject node in nodes){
			if(string.IsNullOrEmpty(node.parentName)){
				continue;
			}
			// A parent name that matches no node leaves the object at the root.
			NodeObject parent = seatchNodeObject(nodes, node.parentName);
			if(parent != null){
				// Assigning Transform.parent keeps the world position, so localPosition becomes
				// relative to the new parent.
				node.self.transform.parent = parent.self.transform;
			}
		}
		// This runs for every node, roots included, after all parenting, so each base position is
		// relative to the final parent.
		foreach(NodeObject node in nodes){
			node.baseLocalPosition = node.self.transform.localPosition;
		}
	}

	public NodeObject seatchNodeObject(ArrayList nodes, string name){
		return ArrayUtil.getNodeObject(nodes, name);
	}

	/// <summary>
	/// 関節ごとに MotionControl を作り (ターゲットは bindName のノード、無ければ null)、各値の moveMotions に足す
	/// </summary>
	public void createMotionControl(MotionModel model, ArrayList nodes){
		foreach(MotionJoint joint in model.m_JointArray){
			// With one value and three joints, that value's moveMotions gains three controls, one
			// per joint.
			MotionControl control = new MotionControl(joint, seatchNodeObject(nodes, joint.bindName));
			foreach(MotionValue value in model.m_ValueArray){
				value.moveMotions.Add(control);
			}
		}
	}

	/// <summary>
	/// createMotionControl して今のフレームを当てる
	/// </summary>
	public void createMotionControlWithSetMotion(MotionModel model, ArrayList nodes){
		createMotionControl(model, nodes);
		foreach(MotionValue value in model.m_ValueArray){
			value.setMotion();
		}
	}

	public MotionModel searchMotionItems(ArrayList items, string name){
		foreach(MotionModel model in items){
			if(model.modelName == name){
				return model;
			}
		}
		return null;
	}

	/// <summary>
	/// 値と関節を別に持つ複製 (MotionControl は無し)
	/// </summary>
	public MotionModel searchAndCloneMotionItems(ArrayList items, string name){
		MotionModel origin = searchMotionItems(items, name);
		if(origin == null){
			return null;
		}

		MotionModel model = new MotionModel();
		model.modelName = origin.modelName;

		model.m_JointArray = new MotionJoint[origin.m_JointArray.Length];
		for(int i = 0; i < origin.m_JointArray.Length; i++){
			MotionJoint joint = origin.m_JointArray[i];
			// A new MotionJoint per joint lets setMotionGameObjectWithNewBindName rewrite bindName
			// on the clone without touching the original's joints.
			model.m_JointArray[i] = new MotionJoint(joint.bindName, joint.keys);
		}

		model.m_ValueArray = new MotionValue[origin.m_ValueArray.Length];
		for(int i = 0; i < origin.m_ValueArray.Length; i++){
			MotionValue value = origin.m_ValueArray[i];
			// Only the range, loop flag and current frame carry over. Controls and timer
			// registration are not copied, so the clone needs createMotionControl and
			// setMotionTimer before it animates.
			MotionValue copy = new MotionValue(value.minPositon, value.maxPositon, value.loop);
			copy.framePosition = value.framePosition;
			model.m_ValueArray[i] = copy;
		}
		return model;
	}

	/// <summary>
	/// "Main Camera" の MotionTimer に値を登録する
	/// </summary>
	public void setMotionTimer(MotionModel model){
		// Throws if no object is named "Main Camera" or that object has no MotionTimer.
		MotionTimer timer = GameObject.Find("Main Camera").GetComponent<MotionTimer>();
		foreach(MotionValue value in model.m_ValueArray){
			timer.addMotionValue(value);
			value.motionTimer = timer;
		}
	}

	/// <summary>
	/// MotionTimer から外す
	/// </summary>
	public void removeMotionTimer(MotionModel model){
		foreach(MotionValue value in model.m_ValueArray){
			// Only values flagged by movedFlg are removed, by their stored index. The timer
			// reference is cleared on every value.
			if(value.movedFlg){
				value.motionTimer.removeMotionValArrayAtIndex(value.index);
			}
			value.motionTimer = null;
		}
	}

	/// <summary>
	/// 関節を name のノードに付け替え、MotionControl を作り直してタイマーを動かす
	/// </summary>
	public void setMotionGameObjectWithNewBindName(MotionModel model, ArrayList nodes, string name){
		foreach(MotionJoint joint in model.m_JointArray){
			joint.bindName = name;
		}
		foreach(MotionValue value in model.m_ValueArray){
			// Old controls are dropped first, so the values drive only the newly bound node.
			value.moveMotions.Clear();
		}
		createMotionControl(model, nodes);

		// 動いている値は登録し直さない (二重登録になる)
		bool moved = false;
		foreach(MotionValue value in model.m_ValueArray){
			if(value.movedFlg){
				moved = true;
			}
		}
		if(!moved){
			setMotionTimer(model);
		}
	}
}
