/*
 * Holds the map-dragging pieces of the mission screen. DragMap forwards drags to its scroll view,
 * and each time it is enabled it shifts that view by the stored offset of the first mission still
 * lacking a star. DraggableMap moves its own transform vertically within fixed bounds and turns
 * the two scroll objects while inside them. DraggableButton moves its parent instead and uses its
 * own range.
 */
using UnityEngine;

public class DragMap : UIDragScrollView
{
	//拖拽MISSION地图的时候，根据保护地图的经典值，使其回弹回之前最大开启的关卡对应的地方
	public float[] missionPos;

	void OnDrag(Vector2 delta)
	{
		if (scrollView && NGUITools.GetActive(this)) scrollView.Drag();
	}

	void OnEnable()
	{
		SetPos();
	}

	private void SetPos(int index = -1)
	{

		if (index < 0)
		{
			// Default target is the first of the first getMaxMissin missions with no star, or else
			// the last of them; with stars 3, 2, 0 the index is 2.
			index = Account.instance.getMaxMissin() - 1;
			for (int i = 0; i < Account.instance.getMaxMissin(); i++)
			{
				if (Account.instance.getMissionStar(i) < 1)
				{
					index = i;
					break;
				}
			}
		}

		// Clamped to the table, so an index of 3 with three offsets uses missionPos[2].
		index = Mathf.Clamp(index, 0, missionPos.Length - 1);
		Vector3 v3 = new Vector3(0, missionPos[index], 0);
		scrollView.MoveRelative(v3);
	}
}


public class DraggableButton : DraggableMap
{
	protected override void Update()
	{
		// Replaces the base bounds check: nothing is clamped here. Only the scroll rotation stops
		// while the parent's y is at or outside 360 to 550.
		if (mTrans.parent.localPosition.y >= 550f || mTrans.parent.localPosition.y <= 360f)
		{
			isCanMove = false;
		}
		else
		{
			isCanMove = true;
		}
	}

	protected override void Start()
	{
		base.Start();
	}
	protected override void OnDragDropMove(Vector3 delta)
	{
		// The parent moves rather than this item; the rotation uses the isCanMove value from the
		// last Update.
		mTrans.parent.localPosition = new Vector3(mTrans.parent.localPosition.x, mTrans.parent.localPosition.y + delta.y, mTrans.parent.localPosition.z);
		if (isCanMove)
		{
			juanzhouA.transform.Rotate(Vector3.right, -delta.y);
			juanzhouB.transform.Rotate(Vector3.right, -delta.y);
		}
	}

}

public class DraggableMap : UIDragDropItem
{
	public GameObject juanzhouA, juanzhouB;
	UITexture mapTans;
	protected bool isCanMove = true;
	/// <summary>
	/// Lower and upper y limits. They stay 0 unless a BackGround child is found, which pins the
	/// item at y 0.
	/// </summary>
	float[] minOrMax = new float[2];
	protected virtual void Update()
	{
		//总图边界限制
		if (mTrans.localPosition.y >= minOrMax[1])
		{
			mTrans.localPosition = new Vector3(mTrans.localPosition.x, minOrMax[1], mTrans.localPosition.z);
		}
		if (mTrans.localPosition.y <= minOrMax[0])
		{
			mTrans.localPosition = new Vector3(mTrans.localPosition.x, minOrMax[0], mTrans.localPosition.z);
		}
		// Being at either limit blocks the scroll rotation in OnDragDropMove until the item is
		// moved back inside.
		if (mTrans.localPosition.y >= minOrMax[1] || mTrans.localPosition.y <= minOrMax[0])
		{
			isCanMove = false;
		}
		else
		{
			isCanMove = true;
		}
	}

	protected override void Start()
	{
		base.Start();
		if (Global.FindChild(transform, "BackGround") != null)
		{
			minOrMax[0] = -700f;
			minOrMax[1] = 540f;
		}
	}
	protected override void OnDragDropMove(Vector3 delta)
	{
		mTrans.localPosition = new Vector3(mTrans.localPosition.x, mTrans.localPosition.y + delta.y, mTrans.localPosition.z);
		if (isCanMove)
		{
			juanzhouA.transform.Rotate(Vector3.right, -delta.y);
			juanzhouB.transform.Rotate(Vector3.right, -delta.y);
		}
	}
	protected override void OnDragDropStart()
	{
		if (mDragScrollView != null)
		{
			mDragScrollView.enabled = false;
		}

		if (mButton != null)
		{
			mButton.isEnabled = false;
		}
		else if (mCollider != null)
		{
			mCollider.enabled = false;
		}

		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
	}
}
