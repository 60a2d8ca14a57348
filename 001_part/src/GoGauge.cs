/*
 * Draws a horizontal gauge whose fill grows and shrinks from a fixed left edge, and shows one of
 * two marker nodes depending on whether the value is zero. Start takes the node and motion lists
 * from the Scene_mode00 component on the same object, rebuilds the gauge mesh and opens it at 10
 * of 156 units. Update then works in fixed 1/60 s steps. Each step moves widthCur toward the width
 * for nowValue and applies it as both an X scale and a matching UV width, so the texture is
 * cropped rather than stretched.
 */
using UnityEngine;
using System.Collections;

public class GoGauge : MonoBehaviour {
	//UV座標控え
	float sizeX;
	float sizeY;
	float sizeW;
	float sizeH;
	
	NodeObject gauge;
	
	ArrayList nodeObjectArray;
	ArrayList motionItems;

	int count;
	
	float deltaPosition;
	float timeBuf;
	/// <summary>
	/// Length of one fixed step, 1/60 s; the width easing runs once per elapsed step rather than
	/// once per frame.
	/// </summary>
	float fms;
	//プロパティはオブジェクト生成時に望む値を設定する

	public bool animate { get; set;}

	public int valueMax { get; set; }

	public int nowValue { get; set; }

	public float widthCur { get; set; }

	public int width { get; set; }
	
	public float texturleftX { get; set; }

	public float texturleftY { get; set; }

	public float texturWidth { get; set; }

	public float texturheight { get; set; }
	
	public string folerName { get; set; }
	
	public string texturPath { get; set; }
	
	/// <summary>
	/// Resets every property to this gauge's defaults; Start calls it first, so values set on the
	/// properties before Start are overwritten.
	/// </summary>
	private void init(){
		fms = 0.01666667f;
		timeBuf = 0;
		deltaPosition = 0;
		count = 0;
		animate = false;
		valueMax = 156;
		nowValue = 0;
		widthCur = 0;
		width = 156;

		folerName = "mode00/";
		texturPath = LocalizeUtil.localizeApp(folerName + "mode00");


		texturleftX = 512;
		texturleftY = 288;
		texturWidth = 156;
		texturheight = 12;
	}
	
	void Start () {
		init();

		nodeObjectArray = GetComponent<Scene_mode00>().nodeObjectArray;
		motionItems = GetComponent<Scene_mode00>().motionItems;
		
		gauge = ArrayUtil.getNodeObject(nodeObjectArray , "※ゲージ");
		gauge.self.AddComponent(typeof(MeshFilter));


		// UV rectangle of the gauge; each value equals texturleftX, texturleftY, texturWidth or
		// texturheight divided by 1024.
		sizeX = 0.5f;
		sizeY = 0.28125f;
		sizeW = 0.15234375f;
		sizeH = 0.01171875f;

		gauge.self = CreateGameObject.createTexturAgain(gauge.self ,texturPath, true , 156, texturheight, 0, -156, -6, sizeX, sizeY , sizeW, sizeH);
		Vector3 a1 = new Vector3(1, gauge.self.transform.localScale.y, gauge.self.transform.localScale.z);
		gauge.self.transform.localScale = a1;
		
		
		// 10/156, so the gauge opens showing 10 of its 156 units until Update applies the width
		// for nowValue.
		float zoomRate = 0.06410257f;	//ズーム
		a1 = new Vector3(zoomRate, gauge.self.transform.localScale.y, gauge.self.transform.localScale.z);
		gauge.self.transform.localScale = a1;
		
		moveSizeWidth(gauge.self , zoomRate);

	}

	void Update () {

		deltaPosition = Time.deltaTime;
		
		/*********** なめこさんと×の表示制御 ***********/
		if ( nowValue <= 0) {//残量0は×
			// Zero or a negative value hides the bar; the marker toggles run on every frame, not
			// only when the value changes.
			gauge.self.renderer.enabled = false;
			visibleCrossed();
		}else {//残量0以外はなめこさん
			gauge.self.renderer.enabled = true;
			visiblenamekoSan();
		}
		
		
		// Example: with timeBuf at 0 and a 0.04 s frame, the loop runs two steps and carries the
		// 0.00667 s remainder into the next frame.
		timeBuf += deltaPosition;
		//60分の一秒ためる処理
		while(timeBuf >= fms) {
			if(timeBuf >= fms) {
				timeBuf -= fms;	//引き算にすることで誤差を吸収
				
				//ループさせる処理
				if(nowValue > 0){
					
					float to = valueToWidth(nowValue);
					
					if (animate == true) {

						// Eases by one fourteenth of the remaining distance per step: going from 0
						// to 156, the first step moves about 11.1, and once 14 or less remains the
						// step snaps to the target.
						float move = (float)((to - widthCur) / 14);
						
						if (System.Math.Abs(move) > 1) {//移動距離が1を超えないと全く動かない。
							widthCur += move;
						}else {//このケースが幅が一つ分になった場合のアニメーション。じわじわフェーズを最後まで続けずに急にアニメーションを最後まで持っていく。
							widthCur = to;
						}
					} else {
						widthCur = to;
					}

					// Scale is taken against the fixed full width of 156 that Start built the quad
					// with, not against the width property.
					float zoomRate = widthCur/156f;	//ズーム
					Vector3 a1 = new Vector3(zoomRate, gauge.self.transform.localScale.y, gauge.self.transform.localScale.z);
					gauge.self.transform.localScale = a1;
					
					moveSizeWidth(gauge.self , zoomRate);
				}
			}
		}
	}
	
	//外部からバリューをセットする
	private void setValue(int inputValue) {
		// Negative input is clamped to 0; every other value, including one above valueMax, is
		// stored as given.
		if (inputValue < 0) {
			nowValue = 0;			
		}else if(inputValue == valueMax){
			nowValue = valueMax;
		}else {
			nowValue = inputValue;
		}
		
	}
	
	//値とアニメーション
	private void setValueWithAnimate(int inputValue , bool animeteVal) {
		
		setValue(inputValue);
		
		animate = animeteVal;
		
		// Without animation widthCur jumps straight to the target, so the next step draws the
		// final width with no easing.
		if (animate == false) {
			widthCur = valueToWidth(inputValue);
		}
		
	}
	
	//値から横幅を計算する
	private float valueToWidth(int inputValue) {
		// The full value returns width exactly, with no rounding; with the defaults (both 156), a
		// value v from 0 to 156 maps to v units.
		if (inputValue == valueMax) {
			return width;		
		}else {
			// Rounded to the nearest whole width. For example, 156*1/400 rounds to 0, which is then
			// forced to 1 so that any positive value stays visible.
			int res = (int) ((float)width * inputValue / valueMax + 0.5f);
			if (res == 0 && inputValue > 0) {
				res = 1;
			}
			return res;
		}
	}
	
	
	private void visibleCrossed() {//残量0（アニメーションの必要なし）
		
		// Shows the cross marker and hides the other node; the motion is stopped only when its
		// first MotionValue reports movedFlg.
		NodeObject crossedObj = ArrayUtil.getNodeObject(nodeObjectArray , "・×");	//描画できない場合はnull
		crossedObj.self.renderer.enabled = true;
		
		NodeObject namekoSan = ArrayUtil.getNodeObject(nodeObjectArray , "・なめこさん");
		namekoSan.self.renderer.enabled = false;
		SceneWorkUtil ss = new SceneWorkUtil();
		MotionModel timerValue = ss.searchMotionItems(motionItems , "・なめこさん奮闘"); 
		MotionValue mv = timerValue.m_ValueArray[0];
		if (mv.movedFlg == true) {
			ss.removeMotionTimer(timerValue);		
		}
		ss = null;

	}
	
	private void visiblenamekoSan() {//残量0以外
		NodeObject namekoSan = ArrayUtil.getNodeObject(nodeObjectArray , "・なめこさん");	//描画できない場合はnull
		SceneWorkUtil ss = new SceneWorkUtil();
		MotionModel timerValue = ss.searchMotionItems(motionItems , "・なめこさん奮闘"); 
		MotionValue mv = timerValue.m_ValueArray[0];
		// The motion is retargeted to the node and registered only while its first MotionValue
		// reports movedFlg false.
		if (mv.movedFlg == false) {
			foreach(MotionControl control in mv.moveMotions) {
				control.setTarget(namekoSan);
			}
			ss.setMotionTimer(timerValue);
		}
		namekoSan.self.renderer.enabled = true;
		
		NodeObject crossedObj = ArrayUtil.getNodeObject(nodeObjectArray , "・×");
		crossedObj.self.renderer.enabled = false;
		ss = null;

	}
	
	private void moveSizeWidth(GameObject m_Body , float scaleX) {//横幅（左端は移動しない）
		//scaleXは比率
		
		MeshFilter filter = m_Body.GetComponent<MeshFilter>();
		// Mesh.uv returns a copy, so the edited array has to be assigned back; the change lands on
		// the shared mesh.
		Mesh mesh = filter.sharedMesh;
		Vector2[] uvs = mesh.uv;
		
	    float gaugeBarWidth = 0.15234375f;
		float xScaledGaugeBarWidth = gaugeBarWidth * scaleX;
		// Indices 1 and 3 are placed at index 0's x plus the full UV width (156/1024) times the
		// ratio, so the left edge stays put; ratio 0.5 gives 78/1024.
		uvs[1].x = uvs[0].x + xScaledGaugeBarWidth;
		uvs[3].x = uvs[0].x + xScaledGaugeBarWidth;
		mesh.uv = uvs;
		filter.sharedMesh = mesh;

	}

}
