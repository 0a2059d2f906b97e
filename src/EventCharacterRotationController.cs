/*
 * Turns the assigned target about its local up axis while the pointer drags across this object;
 * call setRotationData before the first drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventCharacterRotationController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler 
{
	private Transform rotateTargetTransform;
	private float rotationSpeed = 10f;
	private Vector3 rotateOrigin = Vector3.up;

	public void setRotationData(Transform targetTran, float speed)
	{
		rotateTargetTransform = targetTran;
		rotationSpeed = speed;
	}

	//ドラッグ開始
	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	//ドラッグ中
	public void OnDrag(PointerEventData eve)
	{
		// The angle is negated and scales with drag distance, frame time and speed.
		var deltaAngle = -eve.delta.x;
		
		rotateTargetTransform.Rotate(rotateOrigin * deltaAngle * Time.deltaTime * rotationSpeed);
	}
	
	//ドラッグ終了
	public void OnEndDrag(PointerEventData eventData)
	{
	}
}
