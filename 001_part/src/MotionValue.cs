/*
 * Tracks a frame position that a MotionTimer advances on each update and pushes to the
 * MotionControl objects in moveMotions. Advancing happens only while motionTimer is not null.
 */
using System.Collections;

/// <summary>
/// モーションのフレーム位置。MotionTimer に登録されている間、1秒60フレームで進む。
/// </summary>
public class MotionValue {

	public float framePosition { get; set; }

	public float minPositon { get; set; }

	public float maxPositon { get; set; }

	public bool loop { get; set; }

	// MotionControl
	public ArrayList moveMotions { get; set; }

	// MotionTimer.addMotionValue が付ける番号
	public int index { get; set; }

	/// <summary>
	/// 登録先のタイマー。シーンが変わって破棄されたタイマーは null と等しい。
	/// </summary>
	public MotionTimer motionTimer { get; set; }

	public MotionValue(float minPositon, float maxPositon, bool loop){
		this.minPositon = minPositon;
		this.maxPositon = maxPositon;
		this.loop = loop;
		framePosition = minPositon;
		moveMotions = new ArrayList();
		index = -1;
		motionTimer = null;
	}

	/// <summary>
	/// 生きているタイマーに登録されている間 true
	/// </summary>
	public bool movedFlg {
		get {
			return motionTimer != null;
		}
	}

	public void updateFramePosition(float deltaTime){
		// 登録を外された値は (タイマーが削除を処理するまでの間も) 動かさない
		if(!movedFlg){
			return;
		}

		// 60 frames per second: a 0.5 s delta adds 30 frames.
		framePosition += deltaTime * 60f;

		if(framePosition > maxPositon){
			if(loop){
				// Example: min 0, max 30 and a position of 34 wrap to 4; a zero or negative range
				// snaps to min.
				float range = maxPositon - minPositon;
				if(range > 0){
					// はみ出した分を残して先頭へ
					framePosition = minPositon + (framePosition - maxPositon) % range;
				}else{
					framePosition = minPositon;
				}
			}else{
				// Non-looping motions hold at the last frame and keep reapplying it.
				framePosition = maxPositon;
			}
		}

		setMotion();
	}

	/// <summary>
	/// 今のフレームを各 MotionControl に反映する
	/// </summary>
	public void setMotion(){
		// Can also be called directly to apply the current frame without advancing it.
		foreach(MotionControl control in moveMotions){
			control.setMotion(framePosition);
		}
	}
}
