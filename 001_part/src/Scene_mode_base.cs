/*
 * Runs one fade of a full-screen black mat at a time. A start call sets the mat's alpha and
 * creates a fresh EffectUtil. Each later call steps that EffectUtil with the current time until
 * the alpha reaches its end value. Starting a fade replaces the mode, so a fade-out begun mid
 * fade-in stops the fade-in.
 */
using UnityEngine;

/// <summary>
/// シーン共通：ブラックマットのフェードイン・フェードアウトとダイアログ中フラグ。
/// seqFadeIn(true) / seqFadeOut(true) で開始し、false で呼ぶたびに進める。
/// 終わった回だけ 3 を返し、それ以外は 0。
/// </summary>
public class Scene_mode_base : MonoBehaviour {

	private const int FADE_NONE = 0;
	private const int FADE_IN = 1;
	private const int FADE_OUT = 2;

	public const int FADE_END = 3;

	// シーンのダイアログが開いている間 true
	public bool dialogEventFlg { get; set; }

	private GameObject blackMat = null;
	private EffectUtil effect = null;
	private int fadeMode = FADE_NONE;

	/// <summary>
	/// フェードイン (マットのα 1 -> 0)
	/// </summary>
	public int seqFadeIn(bool startFlg){
		if(startFlg){
			startFade(FADE_IN, 1f);
			return 0;
		}
		// A call for the other direction, or one made before any start, returns 0 and does
		// nothing.
		if(fadeMode != FADE_IN){
			return 0;
		}
		effect.fadeIn(blackMat, Time.time);
		if(getFadeAlpha() <= 0f){
			endFade();
			return FADE_END;
		}
		return 0;
	}

	/// <summary>
	/// フェードアウト (マットのα 0 -> 1)
	/// </summary>
	public int seqFadeOut(bool startFlg){
		if(startFlg){
			startFade(FADE_OUT, 0f);
			return 0;
		}
		if(fadeMode != FADE_OUT){
			return 0;
		}
		effect.fadeOut(blackMat, Time.time);
		if(getFadeAlpha() >= 1f){
			endFade();
			return FADE_END;
		}
		return 0;
	}

	public float getFadeAlpha(){
		if(blackMat == null){
			return 0f;
		}
		// renderer.material is this renderer's own material instance, so the alpha read here is
		// the mat's alone.
		return blackMat.renderer.material.color.a;
	}

	private void startFade(int mode, float alpha){
		if(blackMat == null){
			// Reuses a mat already in the scene by name, such as one made in Awake, and creates
			// one only when none exists.
			blackMat = GameObject.Find(SceneWorkUtil.BLACK_MAT_NAME);
			if(blackMat == null){
				blackMat = new SceneWorkUtil().createBlackMatSprite();
			}
		}
		blackMat.renderer.material.color = new Color(0f, 0f, 0f, alpha);
		// 始めるたびに新しい EffectUtil (開始時刻を持ち越さない)
		effect = new EffectUtil();
		fadeMode = mode;
	}

	private void endFade(){
		effect = null;
		fadeMode = FADE_NONE;
	}
}
