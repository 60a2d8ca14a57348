using System;
using UnityEngine;

/// <summary>
/// Holds the timing state of one fade at a time. firstFlg marks that the next call starts a new
/// fade, and the threshold snaps set it back to true. Two fades run through the same instance would
/// share startTime.
/// </summary>
public class EffectUtil
{
	static EffectUtil ()
	{

	}
	public EffectUtil (){

	}

	
	
	private float fadeLate;	   // フェード効果の程度を入れる.
	private float startTime;	// GameTime注意
	private float passTime;		// 開始時間注意
	private float advancePers;
	private int lagCount;

	private float firstPassTime = 0.02f;

	private float	fadeTime = 0.6f;
	private	bool	firstFlg = true;
	private float	maxRange = 1;

	/// <summary>
	/// These three are static, so every EffectUtil instance shares one wait timer. A new
	/// pushWaitWithSecond call replaces any wait already running.
	/// </summary>
	private static long Tdelta;			// これはどうでもいいので、static
	private static long stTime;			// 以下、処理開始からの待ち状態で利用する。
	private static long tgTime;			// いちおう、秒数でも取得できるようにはしている。

	/// <summary>
	/// フェードイン
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="nowTime">Now time.</param>
	public void fadeIn (GameObject targetObject, float nowTime)
	{
		// start time と nowTimeの間で、エフェクトをDoする。
		// 一秒程度で消えるのなら使える。

		if (this.firstFlg == true) {
			// The first call records the start and uses firstPassTime (0.02s) as elapsed time, so
			// the first frame already shows a little progress.
			startTime= nowTime;
			passTime = this.firstPassTime;
			RaLogUtil.debugLog ("InfirstFlg ;  nowTime  :" + nowTime + "  startTime  :" + startTime + "  passTime :" + passTime);
		} else {
			passTime = nowTime - startTime;
			RaLogUtil.debugLog ("InfirstFlg2 ;  nowTime  :" + nowTime + "  startTime  :" + startTime + "  passTime :" + passTime);
		}
		this.firstFlg = false;

		// Progress is elapsed time divided by fadeTime. With fadeTime 0.6, 0.3s elapsed gives 0.5.
		// Nothing caps the value at 1, so the snap in the called method ends the fade.
		advancePers = passTime / fadeTime;
		fadeLate = maxRange * advancePers;
		// This goes through upDateFadeOutBlack, which sets alpha to 1 minus progress. The black
		// overlay therefore loses opacity as time passes.
		this.upDateFadeOutBlack (targetObject, fadeLate);
	}

	/// <summary>
	/// Fades the out.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="nowTime">Now time.</param>
	public void fadeOut (GameObject targetObject, float nowTime)
	{
		// start time と nowTimeの間で、エフェクトをDoする。
		// 一秒程度で消えるのなら使える。
		if (firstFlg == true) {
			startTime= nowTime;
			passTime = this.firstPassTime;
		} else {
			passTime = nowTime - startTime;
		}
		this.firstFlg = false;

		advancePers = passTime / fadeTime;
		fadeLate = maxRange * advancePers;
		// This goes through upDateFadeInBlack, which uses progress directly as alpha. The black
		// overlay therefore gains opacity as time passes.
		this.upDateFadeInBlack (targetObject, fadeLate);
	}


	
	public void upDateFadeIn (NodeObject targetObject, float nowTime)
	{
		if (firstFlg == true) {
			startTime= nowTime;
			passTime = this.firstPassTime;
			nowTime = Time.fixedTime;
			// On the first call lagCount becomes 1 and is reset to 0 at once, so firstFlg is
			// cleared on that same call.
			this.lagCount++;
			if(this.lagCount == 1 ){
				// 一回処理をスキップして、次回処理してみる。
				// 次回の処理でうまくいったら動く。
				// 今回は、スキップする。
				firstFlg = false;
				this.lagCount = 0;
			}
		} else {
			passTime = nowTime - startTime;
		}
		
		advancePers = passTime / fadeTime;
		fadeLate = maxRange * advancePers;

		// The colour stays white and only alpha changes. Any tint already on the material is
		// replaced.
		Color l_color = new Color (1, 1, 1, fadeLate);
		targetObject.self.renderer.material.color = l_color;
		// Above 0.9 the alpha is snapped to 1 and firstFlg is set, so the next call starts a new
		// timing from its nowTime.
		if (targetObject.self.renderer.material.color.a > 0.9) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (1, 1, 1, 1);
			targetObject.self.renderer.material.color = t_color;
			firstFlg = true;
		}
	}
	
	/// <summary>
	/// Updates the fade out.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="nowTime">Now time.</param>
	public void upDateFadeOut (NodeObject targetObject, float nowTime)
	{
		// start time と nowTimeの間で、エフェクトをDoする。
		// 一秒程度で消えるのなら使える。
		if (firstFlg == true) {
			startTime= nowTime;
			passTime = this.firstPassTime;
			nowTime = Time.fixedTime;
		} else {
			passTime = nowTime - startTime;
		}
		firstFlg = false;
		
		advancePers = passTime / fadeTime;
		// Alpha falls from 1 toward 0. With fadeTime 0.6, 0.45s elapsed gives 1 - 0.75 = 0.25.
		fadeLate = maxRange * (1f - advancePers);

		Color l_color = new Color (1, 1, 1, fadeLate);
		targetObject.self.renderer.material.color = l_color;
		// Below 0.1 the alpha is snapped to 0 and the fade is re-armed.
		if (targetObject.self.renderer.material.color.a < 0.1) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (1, 1, 1, 0);
			targetObject.self.renderer.material.color = t_color;
			firstFlg = true;
		}
	}

	/// <summary>
	/// Fades the in game object.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public static void upDateFadeInGameObject (GameObject targetObject, float late)
	{
		// 現在色の取得

		Color nowColor = targetObject.renderer.material.color;
		// The step is added to the current alpha, so `late` is a per-call increment and not a
		// target. The speed depends on how often this is called.
		float newLate = nowColor.a;

		// This method is static and does not touch firstFlg.
		Color l_color = new Color (1, 1, 1, newLate + late);

		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a > 0.9f) {
			// フェードアウト完了
			Color t_color = new Color (1, 1, 1, 1);
			targetObject.renderer.material.color = t_color;
		}
	}

	/// <summary>
	/// Fades the out game object.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public static void upDateFadeOutGameObject (GameObject targetObject, float late)
	{
		// 現在色の取得
		Color nowColor = targetObject.renderer.material.color;
		float newLate = nowColor.a;

		Color l_color = new Color (1, 1, 1, newLate - late);
		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a < 0.1f) {
			// フェードアウト完了
			Color t_color = new Color (1, 1, 1, 0);
			targetObject.renderer.material.color = t_color;
		}
	}

	/// <summary>
	/// Updates the fade in black.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public void upDateFadeInBlack (GameObject targetObject, float late)
	{
		Color l_color = new Color (0, 0, 0, late);
		// `late` is used directly as the alpha of a black colour. Values above 1 are snapped to 1
		// by the check that follows.
		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a > 0.9) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (0, 0, 0, 1);
			targetObject.renderer.material.color = t_color;
			firstFlg = true;
		}
	}

	/// <summary>
	/// Updates the fade out black.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public void upDateFadeOutBlack (GameObject targetObject, float late)
	{
		// 何故か色が見えないので、いったん透明をマックスにして、
		// 比率を逆転させる。 Blackは暗くなるね。
		float topLate = 1.0f - late;
		Color l_color = new Color (0, 0, 0, topLate);

		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a < 0.1) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (0, 0, 0, 0);
			targetObject.renderer.material.color = t_color;
			firstFlg = true;
		}
	}

	/// <summary>
	/// Fades the in fix late black.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public void fadeInFixLateBlack (GameObject targetObject, float late)
	{
		Color nowColor = targetObject.renderer.material.color;
		float oldLate = nowColor.a;
		// The step is added to the current alpha, so repeated calls with 0.1 reach the 0.9 snap
		// after about nine calls from 0.
		Color l_color = new Color (0, 0, 0, oldLate + late);
		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a > 0.9) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (0, 0, 0, 1);
			targetObject.renderer.material.color = t_color;
			firstFlg = true;
		}
	}

	/// <summary>
	/// Fades the out fix late black.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public void fadeOutFixLateBlack (GameObject targetObject, float late)
	{
		Color nowColor = targetObject.renderer.material.color;
		float oldLate = nowColor.a;
		// The step is subtracted, and alpha below 0.1 is snapped to 0 and firstFlg is re-armed.
		Color l_color = new Color (0, 0, 0, oldLate - late);
		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a < 0.1) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (0, 0, 0, 0);
			targetObject.renderer.material.color = t_color;
			firstFlg = true;
		}
	}


	/// <summary>
	/// Fades the in fix late.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public void fadeInFixLate (GameObject targetObject, float late)
	{
		Color nowColor = targetObject.renderer.material.color;
		float oldLate = nowColor.a;
		Color l_color = new Color (1, 1, 1, oldLate + late);
		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a > 0.9) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (1, 1, 1, 1);
			targetObject.renderer.material.color = t_color;
			firstFlg = true;
		}
}

	/// <summary>
	/// Fades the out fix late.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="late">Late.</param>
	public void fadeOutFixLate (GameObject targetObject, float late)
	{
		Color nowColor = targetObject.renderer.material.color;
		float oldLate = nowColor.a;
		Color l_color = new Color (1, 1, 1, oldLate - late);

		targetObject.renderer.material.color = l_color;
		if (targetObject.renderer.material.color.a < 0.1) {
			// フェードアウト完了
			// フェード時間の終了後にフェードの初期化を行う。
			Color t_color = new Color (1, 1, 1, 0);
			targetObject.renderer.material.color = t_color;
			firstFlg = true;
		}
	}

	/// <summary>
	/// Fades the set alpha clear gray.
	/// </summary>
	/// <param name="targetObject">Target object.</param>
	/// <param name="lev">Lev.</param>
	public void fadeSetAlphaLevelBlack (GameObject targetObject, float lev)
	{
		// The level is clamped to 0..1 before use, unlike the step methods, which rely on their
		// snap thresholds.
		if (lev > 1) {
			lev = 1;
		}
		if (lev < 0) {
			lev = 0;
		}

		Color color = new Color (0, 0, 0, lev);
		targetObject.renderer.material.color = color;

	}

	//---------------------------------- 時間処理サブ --------------------------------
	//---------------------------------- 時間処理サブ --------------------------------

	/// <summary>
	/// Pushs the wait with second.
	/// </summary>
	/// <param name="f">The f.</param>
	public void pushWaitWithSecond (float f)
	{
		// カウントする時間を、ティックに換算
		Tdelta = (long)(0.01f * 1000000000 * f);
		// 処理開始時点での時刻を取得
		stTime = System.DateTime.Now.Ticks;
		// 待ち終了予定時刻の計算
		tgTime = stTime + Tdelta;
	}

	/// <summary>
	/// Checks the wait with second.
	/// </summary>
	/// <returns><c>true</c>, if wait with second was checked, <c>false</c> otherwise.</returns>
	public bool checkWaitWithSecond ()
	{
		bool flg = false;
		long cT = System.DateTime.Now.Ticks;
		// The wait counts as done only once the current time is strictly past the target tick.
		if (cT > tgTime) {
			flg = true;
		}
		return flg;		// flgを返却する。
	}
	
	/// <summary>
	/// Advances the wait with second.
	/// </summary>
	/// <returns>The wait with second.</returns>
	public float advanceWaitWithSecond ()
	{
		float retParam = 0;
		long cT = System.DateTime.Now.Ticks;
		// 導出
		if (cT >= tgTime) {
			// 現在がタイマーの終了予定に達している場合
			retParam = 1.0f;
		} else {
			long t = cT - stTime;
			// This gives the fraction of the wait elapsed, from 0 up to 1 after the target time.
			// With Tdelta 0, only the branch above returns a value; this division is never reached
			// in that case.
			retParam = (float)t / (float)Tdelta;						// 経過時間を導出する。
		}

		return retParam;
	}



}
