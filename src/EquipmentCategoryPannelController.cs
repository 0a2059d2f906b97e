/*
 * Holds the category background transform and can ease it back to a fixed local position over
 * resetPeroid seconds through a coroutine; the getter exposes its current local position.
 */
using System.Collections;
using UnityEngine;

public class EquipmentCategoryPannelController : MonoBehaviour
{
	[SerializeField]
	private Transform backgroundObject;

	[SerializeField]
	private Vector3 resetCategoryPosition;

	[SerializeField]
	private float resetPeroid = 0.3f;

	/// <summary>
	/// Each frame lerps from the current position by t / resetPeroid, a factor growing toward 1;
	/// the final assignment snaps exactly onto the target once time runs out.
	/// </summary>
	private IEnumerator resetCategoryPositionCoroutin()
	{
		float t = 0f;
		while (t < resetPeroid)
		{
			backgroundObject.localPosition = Vector3.Lerp(backgroundObject.localPosition, resetCategoryPosition, t / resetPeroid);
			t += Time.deltaTime;
			yield return null;
		}
		backgroundObject.localPosition = resetCategoryPosition;
	}

	public void setCategoryPosition(Vector3 pos)
	{
	}

	public Vector3 getCurrentBackgroundObjectPosition()
	{
		return backgroundObject.localPosition;
	}
}
