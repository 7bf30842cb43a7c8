/*
 * Quick-slot panel that slides between a hidden and a shown position and fills its slots from the
 * player's equipment. Picking a slot sets the user's selected book and switches the game to the
 * attack state. It then has the player's talk bubble show the attack against the monster's defence
 * and hides the panel.
 */
using UnityEngine;

public class UIQuickSlotDlg : MonoBehaviour {

	public uTools.uTweenPosition tweenPosition;

	public UIInvenSlot[] equipList;

	Vector3 showPos = Vector3.zero;
	Vector3 hidePos = new Vector3 (0f, -351.23f, 0f);
	
	void UIListItemEvent( UIListItem _listItem)
	{
		UIInvenSlot listItem = _listItem as UIInvenSlot;

		// Items that are not inventory slots are ignored.
		if( null == listItem) return;

		MonoSingletonBase< GameLogicMgr>.Instance.user.selectBook = listItem.invenData;

		MonoSingletonBase< GameLogicMgr>.Instance.SetState( eGAME_STATE.attack);
		
		MonoSingletonBase< UIPlayDlg>.Instance.playerTalk.isEndActionClose = true;
		MonoSingletonBase< UIPlayDlg>.Instance.playerTalk.Open_user( MonoSingletonBase<GameLogicMgr>.Instance.user.GetAttackDest( MonoSingletonBase<GameLogicMgr>.Instance.monster.getDefence),
			MonoSingletonBase<GameLogicMgr>.Instance.user.GetBookType());

		Close();
	}

	public void Open()
	{
		gameObject.SetActive( true);

		if (null != tweenPosition) {
			tweenPosition.from = hidePos;
			tweenPosition.to = showPos;
			tweenPosition.ResetPosition();
		}

		for( int i=0; i<equipList.Length; i++)
		{
			// Slot i reads equip position i+2, so slot 0 shows position 2; -1 means nothing is
			// equipped there, and that slot is hidden.
			int itemIdx = XcSingleton<GameInfoMgr>.Instance.invenData.GetEquip( i +2);

			if(-1 == itemIdx)
			{
				equipList[ i].Close();
				continue;
			}

			equipList[ i].Open( UIListItemEvent,
			                   XcSingleton<GameInfoMgr>.Instance.invenData.GetItem_SlotIdx( itemIdx));
		}
	}

	public void Close()
	{
		gameObject.SetActive( false);

		if (null != tweenPosition) {
			// From and to are swapped relative to Open, so the same tween slides down here and up
			// on Open.
			tweenPosition.from = showPos;
			tweenPosition.to = hidePos;
			tweenPosition.ResetPosition();
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
