/*
 * Handles shop-scene taps on top of the footer handling inherited from the base class. Colliders
 * start on the five category buttons. Tapping a category shows its selected image, removes those
 * colliders and passes the category's slice of Scene_mode01.S_itemTable to the shop. The arrows,
 * back button and item frames, whose colliders setColliderSubMenu adds, then act through
 * Scene_mode01.hitId and this class's flags. An item tap buys or uses the item through GameData.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ショップのクリック処理（フッターは Scene_mode00_MouseClick）
/// </summary>
public class Scene_mode01_MouseClick : Scene_mode00_MouseClick
{
	private string[] mainMenuTarget = new string[]{ "・原木:有効", "・加湿器:有効", "・保温器:有効", "・照明器:有効", "・消耗品:有効" };

	private string[] subMenuTarget = new string[]{ "・←:有効", "・→:有効", "・戻る:有効",
		"・商品_1:・商品枠", "・商品_2:・商品枠", "・商品_3:・商品枠", "・商品_4:・商品枠" };

	// カテゴリー毎の S_itemTable の先頭と個数
	private int[] categoryTop = new int[]{ 0, 4, 14, 24, 34 };
	/// <summary>
	/// Each top is the running sum of the counts before it, so category 2 covers entries 14 to 23.
	/// </summary>
	private int[] categoryNum = new int[]{ 4, 10, 10, 10, 5 };

	/// <summary>
	/// While false, taps on the back button are ignored.
	/// </summary>
	public bool backButtonWaitFlg{ get; set;}

	public bool backButtonFlg{ get; set;}

	/// <summary>
	/// Set when an arrow tap is accepted; until other code clears it, further arrow taps are
	/// ignored.
	/// </summary>
	public bool arrowBusyFlag{ get; set;}

	protected override void Start ()
	{
		base.Start ();

		currentModeSelected = "・お店:選択";
		currentModeStands = "・お店:有効";
	}

	protected override ArrayList sceneNodeObjectArray ()
	{
		return GetComponent<Scene_mode01> ().nodeObjectArray;
	}

	/// <summary>
	/// ショップのチュートリアル（初回）
	/// </summary>
	public new void startTutorial ()
	{
		// Declared with new, so this hides the base method: a call through a
		// Scene_mode00_MouseClick reference runs the base version instead.
		GetComponent<seqToTutorial> ().tutorial_push (1);
		GameData.getInstance ().setGameFlagAtIndex (2, 1);
	}

	protected override void sceneSetCollider ()
	{
		setColliderMainMenu ();
	}

	public void setColliderMainMenu ()
	{
		foreach (string targetName in mainMenuTarget) {
			// Every name must exist in nodeObjectArray, because the lookup result is used without
			// a null check.
			ArrayUtil.getNodeObject (nodeObjectArray, targetName).self.AddComponent<BoxCollider> ();
		}
	}

	private void removeColliderMainMenu ()
	{
		foreach (string targetName in mainMenuTarget) {
			// Destroy takes effect at the end of the frame, so the colliders still exist for the
			// rest of this one.
			Destroy (ArrayUtil.getNodeObject (nodeObjectArray, targetName).self.GetComponent<BoxCollider> ());
		}
	}

	public void setColliderSubMenu ()
	{
		foreach (string targetName in subMenuTarget) {
			ArrayUtil.getNodeObject (nodeObjectArray, targetName).self.AddComponent<BoxCollider> ();
		}
	}

	public void removeColliderSubMenu ()
	{
		foreach (string targetName in subMenuTarget) {
			Destroy (ArrayUtil.getNodeObject (nodeObjectArray, targetName).self.GetComponent<BoxCollider> ());
		}
	}

	protected override void sceneTargetMatch (string targetName)
	{
		Scene_mode01 shop = GetComponent<Scene_mode01> ();

		// Gives the category 0–4, or −1 for any other name.
		int category = Array.IndexOf (mainMenuTarget, targetName);
		if (0 <= category) {
			//カテゴリー選択
			ArrayUtil.getNodeObject (nodeObjectArray, targetName).visible = false;
			// The selected image's name comes from swapping the suffix, so "・原木:有効" becomes
			// "・原木:選択".
			ArrayUtil.getNodeObject (nodeObjectArray, targetName.Replace (":有効", ":選択")).visible = true;
			removeColliderMainMenu ();
			// For category 1 this passes top 4 and count 10.
			shop.setSubMenuParam (category, categoryTop [category], categoryNum [category], 0);
			shop.changeBoardTextur (category);
			shop.shopEventMode = 0;
			return;
		}

		switch (targetName) {
		case "・←:有効":
		case "・→:有効":
			// 表示中の矢印だけ（ページが一つなら隠れている）
			if (!arrowBusyFlag && GameObject.Find (targetName).renderer.enabled) {
				shop.hitId = targetName == "・←:有効" ? Scene_mode01.kTagId_LArrow : Scene_mode01.kTagId_RArrow;
				arrowBusyFlag = true;
			}
			break;
		case "・戻る:有効":
			if (backButtonWaitFlg) {
				shop.hitId = Scene_mode01.kTagId_Back;
				backButtonFlg = true;
			}
			break;
		case "・商品_1:・商品枠":
		case "・商品_2:・商品枠":
		case "・商品_3:・商品枠":
		case "・商品_4:・商品枠":
			// 商品の無い枠は非表示
			if (GameObject.Find (targetName).renderer.enabled) {
				// Character 4 is the slot digit: "・商品_3:・商品枠" has '3' at index 4, giving n = 2.
				int n = targetName [4] - '1';
				// The table index is top + page × 4 + slot. Category 1, page 1, slot 2 reads entry
				// 4 + 4 + 2 = 10.
				selectItem (Scene_mode01.S_itemTable [shop.itemTop + shop.pageNum * 4 + n]);
			}
			break;
		}
	}

	/// <summary>
	/// 購入・使用
	/// </summary>
	private void selectItem (Scene_mode01.ItemData data)
	{
		GameData gameData = GameData.getInstance ();
		int itemIndex = data.itemIndex;
		int itemFlag = gameData.itemFlagAtIndex (itemIndex);

		// A flag of 1 buys the item if money covers the price; a flag of 2 below index 34 only
		// re-applies it. Any other flag, or too little money, does nothing.
		if (1 == itemFlag && data.price <= gameData.money) {
			//購入
			gameData.setMoney (gameData.money - data.price);
			SoundUtil.soundPlayOnShotNamekoSE (5);

			switch (itemIndex) {
			// 34 and 35 exclude each other: buying either sets both flags to 0 and restarts the
			// drug timer. 36 and 37 do the same with the keep timer.
			case 34:
			case 35:
				gameData.drugType = itemIndex;
				gameData.drugTime = GameData.DRUG_SECONDS;
				gameData.setItemFlagAtIndex (34, 0);
				gameData.setItemFlagAtIndex (35, 0);
				break;
			case 36:
			case 37:
				gameData.keepType = itemIndex;
				gameData.keepTime = GameData.KEEP_SECONDS;
				gameData.setItemFlagAtIndex (36, 0);
				gameData.setItemFlagAtIndex (37, 0);
				break;
			case 38:
				gameData.clearMold ();
				gameData.setItemFlagAtIndex (38, 0);
				break;
			default:
				// Other items are marked 2 and take effect at once.
				gameData.setItemFlagAtIndex (itemIndex, 2);
				useItem (gameData, itemIndex);
				break;
			}
		} else if (2 == itemFlag && 34 > itemIndex) {
			//使用
			useItem (gameData, itemIndex);
		}
	}

	private void useItem (GameData gameData, int itemIndex)
	{
		// Index 0–3 sets woodType, 4–13 humiType, 14–23 lightType, and anything higher heatType.
		// For example, index 17 sets lightType.
		if (4 > itemIndex) {
			gameData.woodType = itemIndex;
		} else if (14 > itemIndex) {
			gameData.humiType = itemIndex;
		} else if (24 > itemIndex) {
			gameData.lightType = itemIndex;
		} else {
			gameData.heatType = itemIndex;
		}
	}
}
