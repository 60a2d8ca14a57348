/*
 * Parses a JSON object that maps frame names to four-number rectangles into a dictionary, so
 * getFrame can look up x, y, width and height by name. While parsing, the extent properties are
 * raised to the largest right edge (x + w) and bottom edge (y + h) seen.
 */
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// 数字アトラスのフレーム表。JSON はフレーム名 -> [x, y, w, h] (アトラス左上からのピクセル)。
/// </summary>
public class RaAnimData {

	private Dictionary<string, float[]> frames;

	// フレームが収まるアトラスの大きさ (右端と下端の最大)
	public float extentWidth { get; private set; }
	public float extentHeight { get; private set; }

	public RaAnimData(){
		frames = new Dictionary<string, float[]>();
		extentWidth = 0f;
		extentHeight = 0f;
	}

	public void initializeFromJson(string json){
		frames.Clear();
		using(JsonDocument doc = JsonDocument.Parse(json)){
			foreach(JsonProperty property in doc.RootElement.EnumerateObject()){
				float[] rect = new float[4];
				int i = 0;
				foreach(JsonElement element in property.Value.EnumerateArray()){
					// Numbers are read in order into x, y, w, h. An array with fewer than four
					// numbers leaves the rest at 0.
					rect[i++] = element.GetSingle();
				}
				// A repeated name replaces the earlier rectangle. For [10, 20, 30, 40] the right
				// edge is 40 and the bottom edge is 60.
				frames[property.Name] = rect;

				if(rect[0] + rect[2] > extentWidth){
					extentWidth = rect[0] + rect[2];
				}
				if(rect[1] + rect[3] > extentHeight){
					extentHeight = rect[1] + rect[3];
				}
			}
		}
	}

	/// <summary>
	/// [x, y, w, h]、無ければ null
	/// </summary>
	public float[] getFrame(string name){
		float[] rect;
		if(frames.TryGetValue(name, out rect)){
			return rect;
		}
		return null;
	}
}
