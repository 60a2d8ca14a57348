/*
 * Pairs a node name with a frame-ordered key list that MotionControl interpolates.
 */
using System.Collections.Generic;

/// <summary>
/// モーションの関節：バインドするノード名とキーフレーム。
/// </summary>
public class MotionJoint {

	/// <summary>
	/// キー一つ分。書かれていないチャンネルは null。
	/// </summary>
	public class MotionKey {
		public float frame;
		/// <summary>
		/// A null dx means this key does not set dx, so interpolation skips the key for that
		/// channel.
		/// </summary>
		public float? dx;
		public float? dy;
		public float? sx;
		public float? sy;
		public float? alpha;
	}

	public string bindName { get; set; }

	// frame 昇順
	public List<MotionKey> keys { get; set; }

	public MotionJoint(string bindName, List<MotionKey> keys){
		this.bindName = bindName;
		this.keys = keys;
	}
}
