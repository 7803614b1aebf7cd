/*
 * Lets a UILabel be dragged only vertically, by delta.y. Past half the label height above or below
 * the start position, the label is snapped to that limit. Start records the start position, and
 * SetLength puts the label at the lower limit.
 */
using UnityEngine;

public class DragableLabel : UIDragDropItem
{
	private UILabel m_Label;
	private Vector3 m_position;
	protected override void Start ()
	{
		base.Start ();
		m_Label = gameObject.GetComponent<UILabel>();
		m_position = transform.localPosition;
	}

	public void SetLength(){
		if(m_Label == null){
			m_Label = gameObject.GetComponent<UILabel>();
		}

		// Start Y 0 and height 200 put the label at −100; height is an int, so the halving
		// truncates.
		m_Label.gameObject.transform.localPosition = new Vector3(m_position.x,m_position.y-m_Label.height/2,m_position.z);
	}

	protected override void OnDragDropMove (Vector3 delta)
	{
		mTrans.localPosition = new Vector3(mTrans.localPosition.x,mTrans.localPosition.y+delta.y,mTrans.localPosition.z);
		if(mTrans.localPosition.y < m_position.y-m_Label.height/2)
		{	
			m_Label.gameObject.transform.localPosition = new Vector3(m_position.x,m_position.y-m_Label.height/2,m_position.z);
		}
		else if(mTrans.localPosition.y > m_position.y + m_Label.height/2)
		{
			m_Label.gameObject.transform.localPosition = new Vector3(m_position.x,m_position.y+m_Label.height/2,m_position.z);
		}
	}
}
