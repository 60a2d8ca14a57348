/*
 * Loads layout XML through Unity Resources and turns it into two kinds of data. Sprite elements
 * become attribute tables filed by group and then by name in a caller's Hashtable. Motion, joint
 * and key elements become MotionModel objects. splitLayoutModel reads both from one root;
 * readMotionModel appends to the shared motionItems list, while readMotionModelTextAsset returns a
 * separate list. Numbers are parsed with the invariant culture, so the decimal point is '.'
 * whatever the device's locale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// レイアウトXMLの読み込み。
/// &lt;layout&gt; の &lt;sprite&gt; を ht[group][name] に、&lt;motion&gt; を MotionModel にする。
/// </summary>
public class ReadProcessXml {

	public ArrayList motionItems { get; set; }

	public ReadProcessXml(){
		motionItems = new ArrayList();
	}

	/// <summary>
	/// Resources から読んでルート要素を返す
	/// </summary>
	public XmlElement parseXml(string path){
		TextAsset asset = readXmlTextAsset(path);
		return rootElement(asset);
	}

	public TextAsset readXmlTextAsset(string path){
		// Resources.Load returns null when nothing is at the path, and rootElement then throws on
		// asset.text.
		return (TextAsset)Resources.Load(path, typeof(TextAsset));
	}

	public void readlayoutModelTextAsset(TextAsset asset, Hashtable ht, string folder){
		readSpriteModel(folder, ht, rootElement(asset));
	}

	/// <summary>
	/// アセットのモーションを新しい配列で返す (motionItems は触らない)
	/// </summary>
	public ArrayList readMotionModelTextAsset(TextAsset asset){
		return parseMotions(rootElement(asset));
	}

	public void splitLayoutModel(string folder, Hashtable ht, XmlElement root){
		readSpriteModel(folder, ht, root);
		readMotionModel(root);
	}

	/// <summary>
	/// スプライトを ht[group][name] に入れる
	/// </summary>
	public void readSpriteModel(string folder, Hashtable ht, XmlElement root){
		// GetElementsByTagName searches all descendants, so sprite elements are found at any
		// depth, not only directly under the root.
		foreach(XmlNode node in root.GetElementsByTagName("sprite")){
			XmlElement element = (XmlElement)node;
			string group = element.GetAttribute("group");
			string name = element.GetAttribute("name");

			Hashtable sprite = new Hashtable();
			// The folder is joined directly with the attribute, so it needs its trailing
			// separator: "mode02/" + "bg" gives "mode02/bg".
			sprite["texture"] = folder + element.GetAttribute("texture");
			// A missing attribute yields "", which parseFloats cannot parse, so rectangle, size
			// and translation must be present.
			sprite["rectangle"] = parseFloats(element.GetAttribute("rectangle"));
			sprite["size"] = parseFloats(element.GetAttribute("size"));
			sprite["translation"] = parseFloats(element.GetAttribute("translation"));
			sprite["parent"] = element.GetAttribute("parent");
			sprite["visible"] = parseBool(element.GetAttribute("visible"), true);

			// The group table is created on first use. A later sprite with the same group and name
			// replaces the earlier one.
			Hashtable groupHt = (Hashtable)ht[group];
			if(groupHt == null){
				groupHt = new Hashtable();
				ht[group] = groupHt;
			}
			groupHt[name] = sprite;
		}
	}

	/// <summary>
	/// モーションを motionItems に足す
	/// </summary>
	public void readMotionModel(XmlElement root){
		motionItems.AddRange(parseMotions(root));
	}

	private ArrayList parseMotions(XmlElement root){
		ArrayList items = new ArrayList();

		foreach(XmlNode node in root.GetElementsByTagName("motion")){
			XmlElement motion = (XmlElement)node;

			List<MotionJoint> joints = new List<MotionJoint>();
			foreach(XmlNode jointNode in motion.GetElementsByTagName("joint")){
				XmlElement joint = (XmlElement)jointNode;

				List<MotionJoint.MotionKey> keys = new List<MotionJoint.MotionKey>();
				foreach(XmlNode keyNode in joint.GetElementsByTagName("key")){
					XmlElement keyElement = (XmlElement)keyNode;
					MotionJoint.MotionKey key = new MotionJoint.MotionKey();
					// frame is required. The optional values stay null when absent, which keeps
					// them distinguishable from an explicit 0.
					key.frame = parseFloat(keyElement.GetAttribute("frame"));
					key.dx = parseOptionalFloat(keyElement, "dx");
					key.dy = parseOptionalFloat(keyElement, "dy");
					key.sx = parseOptionalFloat(keyElement, "sx");
					key.sy = parseOptionalFloat(keyElement, "sy");
					key.alpha = parseOptionalFloat(keyElement, "alpha");
					keys.Add(key);
				}
				// frame 順に並べる (同じ frame は書いた順)
				List<MotionJoint.MotionKey> sorted = new List<MotionJoint.MotionKey>();
				// This insertion sort walks back only past keys with a strictly greater frame, so
				// equal frames keep document order. Keys at frames 10a, 0, 10b come out as 0, 10a,
				// 10b.
				foreach(MotionJoint.MotionKey key in keys){
					int i = sorted.Count;
					while(i > 0 && sorted[i - 1].frame > key.frame){
						i--;
					}
					sorted.Insert(i, key);
				}
				joints.Add(new MotionJoint(joint.GetAttribute("bind"), sorted));
			}

			// Each motion gets one MotionValue, built from its min, max and loop attributes; loop
			// defaults to false.
			MotionValue value = new MotionValue(
				parseFloat(motion.GetAttribute("min")),
				parseFloat(motion.GetAttribute("max")),
				parseBool(motion.GetAttribute("loop"), false));

			MotionModel model = new MotionModel();
			model.modelName = motion.GetAttribute("name");
			model.m_JointArray = joints.ToArray();
			model.m_ValueArray = new MotionValue[]{ value };
			items.Add(model);
		}
		return items;
	}

	private static XmlElement rootElement(TextAsset asset){
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		return doc.DocumentElement;
	}

	private static float parseFloat(string text){
		// Throws FormatException on text that is not a number, including the empty string.
		return float.Parse(text.Trim(), CultureInfo.InvariantCulture);
	}

	private static float? parseOptionalFloat(XmlElement element, string attribute){
		if(!element.HasAttribute(attribute)){
			return null;
		}
		return parseFloat(element.GetAttribute(attribute));
	}

	private static float[] parseFloats(string text){
		string[] parts = text.Split(',');
		float[] values = new float[parts.Length];
		for(int i = 0; i < parts.Length; i++){
			values[i] = parseFloat(parts[i]);
		}
		return values;
	}

	// "1" / "true" が真、"0" / "false" が偽、無ければ defaultValue
	private static bool parseBool(string text, bool defaultValue){
		// Trimming and lower-casing make " TRUE " read as true. An empty string from a missing
		// attribute falls through to defaultValue.
		string t = text.Trim().ToLowerInvariant();
		if(t == "1" || t == "true"){
			return true;
		}
		if(t == "0" || t == "false"){
			return false;
		}
		return defaultValue;
	}
}
