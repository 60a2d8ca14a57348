/*
 * Advances a set of MotionValue objects on every frame and removes finished ones. addMotionValue
 * stores each value under an ever-increasing integer key and writes that key back into the value.
 * removeMotionValArrayAtIndex only queues a key, and Update drops the queued keys once every value
 * has advanced. init must run before the first Update, which reads motionValueList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MotionTimer : MonoBehaviour{
	float deltaPosition;
	Dictionary<int,MotionValue> motionValueList = null;
	private int motionValueIndex = 0;
	private ArrayList removedMotionValArray = null;
	private List<int> removeValueList = null;
	private float fms = 0.01666667f;//fms = fixed millisecond、60で割っている
	private float timeBuf = 0;
	private float rate;
	private int[] removeIndexArray;

	public float t;
	public int count;
	
	public void init(){
		deltaPosition = 0;
		
		motionValueList = new Dictionary<int , MotionValue>();
		
		motionValueIndex = 0;
		
		removeValueList = new List<int>();
		
		timeBuf = 0;
		rate = 2*0.5f * 1.0f/30;
	}

	void Awake() {
		UnityEngine.Application.targetFrameRate = 60;
	}

	void Update (){
		//フレーム一回分の処理にかかった時間を算出秒単位。
		if(motionValueList.Count >= 1){
			
			foreach(MotionValue motionValue in motionValueList.Values) {
				motionValue.updateFramePosition(Time.deltaTime);
			}
			
			//削除は配列を操作中は行えないので一旦リストに溜める
			foreach(int removeValue in removeValueList) {
				motionValueList.Remove(removeValue);
			}
			
			removeValueList.Clear();
			
		}


	}

	public void removeMotionValArrayAtIndex(int index){
		removeValueList.Add(index);
	}
	
	public void addMotionValue(MotionValue motionValue) {
		// Keys never repeat, because motionValueIndex only grows until init resets it together
		// with the dictionary.
		motionValueList.Add(motionValueIndex, motionValue);
		motionValue.index = motionValueIndex;
		motionValueIndex++;
	}
}
