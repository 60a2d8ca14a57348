/*
 * Linear search of an ArrayList of NodeObject by exact name; the first match wins, and a null list
 * or no match gives null.
 */
using System.Collections;

public class ArrayUtil {

	/// <summary>
	/// 名前でノードを探す。無ければ null。
	/// </summary>
	public static NodeObject getNodeObject(ArrayList nodeObjectArray, string name){
		if(nodeObjectArray == null){
			return null;
		}
		foreach(NodeObject node in nodeObjectArray){
			if(node.name == name){
				return node;
			}
		}
		return null;
	}
}
