// Stand-in for NGUI's UIDragDropItem: a widget that follows the touch dragging it. On OnDragStart it begins a drag
// (OnDragDropStart); each OnDrag of that touch moves it (OnDragDropMove, by the drag delta in UI pixels); on
// OnDragEnd the drag is over and what OnDragDropStart turned off takes touches again. Subclasses override the
// OnDragDrop* steps and read the protected fields that Start and OnDragDropStart fill.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans;
	protected Transform mParent;
	protected Collider mCollider;
	protected UIButton mButton;
	protected UIRoot mRoot;
	protected UIGrid mGrid;
	protected UITable mTable;
	protected int mTouchID = int.MinValue;
	protected UIDragScrollView mDragScrollView;

	private bool mDragging;

	protected virtual void Start()
	{
		mTrans = transform;
		mCollider = GetComponent<Collider>();
		mButton = GetComponent<UIButton>();
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	private void OnDragStart()
	{
		mDragging = true;
		OnDragDropStart();
	}

	private void OnDrag(Vector2 delta)
	{
		if (mDragging && UICamera.currentTouchID == mTouchID)
			OnDragDropMove(new Vector3(delta.x, delta.y, 0f));
	}

	private void OnDragEnd()
	{
		if (!mDragging)
			return;
		mDragging = false;
		mTouchID = int.MinValue;
		if (mDragScrollView != null)
			mDragScrollView.enabled = true;
		if (mButton != null)
			mButton.isEnabled = true;
		else if (mCollider != null)
			mCollider.enabled = true;
	}

	// Begins the drag: the item stops taking other touches (its button, or its collider, and its drag-scroll view
	// are turned off) and remembers the touch and where it sits in the UI.
	protected virtual void OnDragDropStart()
	{
		if (mDragScrollView != null)
			mDragScrollView.enabled = false;
		if (mButton != null)
			mButton.isEnabled = false;
		else if (mCollider != null)
			mCollider.enabled = false;

		mTouchID = UICamera.currentTouchID;
		mParent = mTrans.parent;
		mRoot = NGUITools.FindInParents<UIRoot>(mParent);
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
	}

	protected virtual void OnDragDropMove(Vector3 delta)
	{
		mTrans.localPosition = mTrans.localPosition + delta;
	}
}
