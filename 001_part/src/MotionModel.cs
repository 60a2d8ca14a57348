/// <summary>
/// モーション一つ分：名前、関節 (バインド先とキー)、タイマー値。
/// </summary>
public class MotionModel {

	public string modelName { get; set; }

	public MotionJoint[] m_JointArray { get; set; }

	/// <summary>
	/// Each MotionValue advances its frame only while registered with a MotionTimer.
	/// </summary>
	public MotionValue[] m_ValueArray { get; set; }
}
