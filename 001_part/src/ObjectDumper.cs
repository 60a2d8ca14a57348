/*
 * Renders a Hashtable tree as indented text, one key per line, sorted by ordinal string order so
 * the output is stable. Nested tables and lists recurse with one more tab of indent, and Parse_kai
 * appends to the caller's builder and returns it.
 */
using System;
using System.Collections;
using System.Text;

/// <summary>
/// 入れ子の Hashtable / 配列を読める形でダンプする。
/// </summary>
public class ObjectDumper {

	public static StringBuilder Parse_kai(Hashtable ht, StringBuilder builder, int depth, string indent){
		ArrayList keys = new ArrayList(ht.Keys);
		keys.Sort(new KeyComparer());

		foreach(object key in keys){
			builder.Append(indent).Append(key).Append(" : ");
			dumpValue(ht[key], builder, depth, indent);
		}
		return builder;
	}

	private static void dumpValue(object value, StringBuilder builder, int depth, string indent){
		if(value is Hashtable){
			builder.Append("{\n");
			Parse_kai((Hashtable)value, builder, depth + 1, indent + "\t");
			builder.Append(indent).Append("}\n");
		}else if(value is IList){
			IList list = (IList)value;
			// A list that contains any table or list prints one item per line; otherwise it prints
			// inline, so a list holding 1 and 2 becomes [1, 2].
			bool nested = false;
			foreach(object item in list){
				if(item is Hashtable || item is IList){
					nested = true;
				}
			}
			if(nested){
				builder.Append("[\n");
				foreach(object item in list){
					builder.Append(indent).Append("\t");
					dumpValue(item, builder, depth + 1, indent + "\t");
				}
				builder.Append(indent).Append("]\n");
			}else{
				builder.Append("[");
				for(int i = 0; i < list.Count; i++){
					if(i > 0){
						builder.Append(", ");
					}
					builder.Append(list[i]);
				}
				builder.Append("]\n");
			}
		}else{
			builder.Append(value).Append("\n");
		}
	}

	private class KeyComparer : IComparer {
		public int Compare(object a, object b){
			// Keys are compared as strings, so keys of mixed types sort without throwing.
			return string.CompareOrdinal(Convert.ToString(a), Convert.ToString(b));
		}
	}
}
