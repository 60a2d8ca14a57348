/*
 * Applies one joint's keyframe animation to one NodeObject. setMotion samples each channel
 * separately with evaluate. It then writes position offsets, scale and alpha onto the target's
 * transform and material, and leaves any channel that no key writes untouched. MotionValue calls
 * setMotion with its current frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 関節とターゲットノードを結ぶ。キーを線形補間して
/// dx, dy (レイアウト位置からのずれ)、sx, sy (localScale)、alpha (マテリアルのα) を当てる。
/// キーに無いチャンネルは触らない。
/// </summary>
public class MotionControl {

	private delegate float? Channel(MotionJoint.MotionKey key);

	/// <summary>
	/// Static delegates pick one nullable field of a key, so evaluate handles all five channels
	/// with one loop.
	/// </summary>
	private static readonly Channel CH_DX = delegate(MotionJoint.MotionKey k){ return k.dx; };
	private static readonly Channel CH_DY = delegate(MotionJoint.MotionKey k){ return k.dy; };
	private static readonly Channel CH_SX = delegate(MotionJoint.MotionKey k){ return k.sx; };
	private static readonly Channel CH_SY = delegate(MotionJoint.MotionKey k){ return k.sy; };
	private static readonly Channel CH_ALPHA = delegate(MotionJoint.MotionKey k){ return k.alpha; };

	public MotionJoint joint { get; set; }

	public NodeObject target { get; set; }

	public MotionControl(MotionJoint joint, NodeObject target){
		this.joint = joint;
		this.target = target;
	}

	public void setTarget(NodeObject nodeObject){
		target = nodeObject;
	}

	public void setMotion(float frame){
		if(target == null){
			return;
		}

		float dx, dy, sx, sy, alpha;
		bool hasDx = evaluate(CH_DX, frame, out dx);
		bool hasDy = evaluate(CH_DY, frame, out dy);
		bool hasSx = evaluate(CH_SX, frame, out sx);
		bool hasSy = evaluate(CH_SY, frame, out sy);
		bool hasAlpha = evaluate(CH_ALPHA, frame, out alpha);

		Transform tr = target.self.transform;

		// Offsets are added to the layout position rather than accumulated, so dx 0 always returns
		// the node to its base.
		if(hasDx || hasDy){
			// Without a parent, the offset applies to the world translation array.
			if(tr.parent == null){
				Vector3 pos = tr.position;
				if(hasDx){
					pos.x = target.translation[0] + dx;
				}
				if(hasDy){
					pos.y = target.translation[1] + dy;
				}
				tr.position = pos;
			}else{
				// 親が動いていたら親と一緒に動くよう、ローカル座標で当てる
				Vector3 pos = tr.localPosition;
				if(hasDx){
					pos.x = target.baseLocalPosition.x + dx;
				}
				if(hasDy){
					pos.y = target.baseLocalPosition.y + dy;
				}
				tr.localPosition = pos;
			}
		}

		if(hasSx || hasSy){
			Vector3 scale = tr.localScale;
			if(hasSx){
				// Scale channels are absolute values, not factors of the original scale.
				scale.x = sx;
			}
			if(hasSy){
				scale.y = sy;
			}
			tr.localScale = scale;
		}

		if(hasAlpha){
			Color c = target.self.renderer.material.color;
			target.self.renderer.material.color = new Color(c.r, c.g, c.b, alpha);
		}
	}

	/// <summary>
	/// そのチャンネルを書いたキーだけで補間する。書いたキーが無ければ false。
	/// 最初のキーより前、最後のキーより後はそのキーの値のまま。
	/// </summary>
	private bool evaluate(Channel channel, float frame, out float value){
		MotionJoint.MotionKey prev = null;
		MotionJoint.MotionKey next = null;

		// Relies on keys sorted by frame: prev becomes the last key with this channel at or before
		// frame, and the loop stops at the first such key after it.
		foreach(MotionJoint.MotionKey key in joint.keys){
			if(channel(key) == null){
				continue;
			}
			if(key.frame <= frame){
				prev = key;
			}else{
				next = key;
				break;
			}
		}

		if(prev == null && next == null){
			value = 0f;
			return false;
		}
		if(prev == null){
			value = channel(next).Value;
		}else if(next == null){
			value = channel(prev).Value;
		}else{
			float a = channel(prev).Value;
			float b = channel(next).Value;
			// The divisor is positive because prev.frame is at most frame and next.frame is
			// greater. Example: dx 0 at frame 0 and dx 10 at frame 20, sampled at frame 5, give t
			// = 0.25 and a value of 2.5.
			float t = (frame - prev.frame) / (next.frame - prev.frame);
			value = a + (b - a) * t;
		}
		return true;
	}
}
