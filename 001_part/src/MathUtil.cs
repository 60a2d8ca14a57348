/*
 * Random integer helper over one shared System.Random; an empty or inverted range returns min
 * instead of throwing.
 */
using System;

public class MathUtil {

	private static Random random = new Random();

	/// <summary>
	/// min以上max未満の乱数。maxがmin以下ならminを返す。
	/// </summary>
	public static int generateRandumInt(int min, int max){
		if(max <= min){
			return min;
		}
		return random.Next(min, max);
	}
}
