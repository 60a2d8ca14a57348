/*
 * Keeps one AudioSource and six clips in static fields. addComponentAudioSourceNamekoSE must run
 * in each scene before any play call.
 */
using UnityEngine;

/// <summary>
/// なめこの効果音。"Main Camera" に AudioSource を付けて se_00 〜 se_05 を鳴らす。
/// </summary>
public class SoundUtil {

	private const int SE_NUM = 6;

	private static AudioSource audioSource;
	private static AudioClip[] seClips;

	public static void addComponentAudioSourceNamekoSE(){
		GameObject mainCam = GameObject.Find("Main Camera");
		audioSource = mainCam.AddComponent<AudioSource>();

		seClips = new AudioClip[SE_NUM];
		for(int i = 0; i < SE_NUM; i++){
			seClips[i] = (AudioClip)Resources.Load("sound/se_0" + i, typeof(AudioClip));
		}
	}

	public static void soundPlayOnShotNamekoSE(int index){
		// index must be 0 to 5.
		audioSource.PlayOneShot(seClips[index]);
	}
}
