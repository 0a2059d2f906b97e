/*
 * Draws a thrown-arc preview and finds where the arc first meets the world. SetOwnerPawn derives a
 * launch speed from the maximum range and tints the ring by team, and Init clones the line
 * material. SetLinePosition then recomputes the arc only when its ends change: it samples a
 * quadratic Bézier, linecasts along it, and passes the start, apex height and hit point to the
 * material. A trigger raises the HUD grenade alert for enemy player pawns, and SetAimingActive
 * clears it when aiming stops.
 */
using UnityEngine;

public class WeaponCameraProjectileLineRenderer : MonoBehaviour
{

	public Vector3 LastTargetPos {
		get;
		private set;
	}
	
	[SerializeField] float curveHeight;
	[Range(0.01f,1f)][SerializeField] float curveLinkRate;
	[SerializeField] MeshRenderer lineRender;
	[SerializeField] SpriteRenderer circleRendere = null;
	[SerializeField] Color enemyColor;
	[SerializeField] Color friendColor;

	private Vector3 startPosition;
	private Vector3 targetPosition;
	private APawn ownerPawn;
	private float InitialVelocity;
	private float MaxRange;
	private bool nowAlertShow;
	private Vector3 lastRayCastPoint = Vector3.zero;
	private Vector3 lastStartPos = Vector3.zero;
	private Vector3 lastMiddlePosition = Vector3.zero;
	/// <summary>
	/// Written by every non-bot update, so Init must have run in play mode first.
	/// </summary>
	private Material clonedMaterial;
	private float scale;

	public void Init(float scale){

		if (!Application.isPlaying) { return; }

		var materialClone = lineRender.material;

		clonedMaterial = Instantiate(lineRender.material);
		clonedMaterial.CopyPropertiesFromMaterial(materialClone);

		lineRender.material = clonedMaterial;

		this.scale = scale;

		LastTargetPos = Vector3.zero;

	}

	public void SetLinePosition(Vector3 start, Vector3 targ, bool isBot = false){
		// Skipping unchanged ends avoids repeating the linecasts every frame; a change of isBot
		// alone does not cause an update.
		if (startPosition == start && targetPosition == targ) { 
			return;
		}
		startPosition = start;
		targetPosition = targ;
		
		UpdateLinePosition(isBot);
	}

	public void SetOwnerPawn(APawn owner, float maxRange = 0){
		ownerPawn = owner;
		// v = sqrt(R·g) is the speed whose 45° launch reaches R; for example, maxRange 20 gives v²
		// = 196. A positive maxRange is expected, because the arc math divides by v².
		InitialVelocity = Mathf.Sqrt(maxRange * 9.8f);
		MaxRange = maxRange;
		if (circleRendere != null && AGameInfo.Current != null && AGameInfo.Current.LocalPlayerController != null) {
			if (AGameInfo.Current.LocalPlayerController.TeamId == owner.TeamId) {
				circleRendere.color = friendColor;
			} else {
				circleRendere.color = enemyColor;
			}
		}
	}

	private void UpdateLinePosition(bool isBot = false){

		//projectile motion
		var dist = Vector3.Distance (targetPosition, startPosition);
		// Clamping keeps dist·g/v², which equals dist / MaxRange, inside the range [0,1] that Asin
		// accepts.
		dist = Mathf.Clamp (dist, 0, MaxRange);
		lastStartPos = startPosition;

		//point
		float angle  = Mathf.Asin(dist * 9.8f / Mathf.Pow(InitialVelocity, 2)) / 2;
		// The angle above is the launch angle asin(d·g/v²)/2, and this is the apex height
		// v²·sin²θ/(2g). For MaxRange 20 and dist 10, θ = 15° and height ≈ 0.67; at full range, θ
		// = 45° and height = MaxRange/4 = 5.
		float middleHeight = Mathf.Pow(InitialVelocity, 2)* Mathf.Pow(Mathf.Sin(angle), 2) / 19.6f;

		// The control point sits middleHeight above the chord's midpoint, but the sampled curve
		// passes only half that height above it at t = 0.5.
		Vector3 middlePoint = ( startPosition + (targetPosition) ) * 0.5f  + Vector3.up * (middleHeight);

		lastMiddlePosition = middlePoint;

		Vector3 P0 = startPosition;
		Vector3 P1 = CalculateBelzierPoint(startPosition, middlePoint, targetPosition, 0.25f);
		Vector3 P2 = CalculateBelzierPoint(startPosition, middlePoint, targetPosition, 0.5f);
		Vector3 P3 = CalculateBelzierPoint(startPosition, middlePoint, targetPosition, 0.75f);
		Vector3 P4 = targetPosition;

		// The first hit, checked from the launch end outward, becomes LastTargetPos. For dist up
		// to 10, a straight start-to-end linecast is tried first; if no chord is blocked, the aim
		// point stays at the target.
		int layerMask = GameDef.LayerMask_Character | GameDef.LayerMask_FieldObject | GameDef.LayerMask_FieldObjectCover;
		RaycastHit hit; 
		LastTargetPos = targetPosition;
		lastRayCastPoint = P0;
		if (dist <= 10 && Physics.Linecast(P0, P4, out hit, layerMask)){
			lastRayCastPoint = P0;
			LastTargetPos = hit.point;
		}else if (Physics.Linecast(P0, P1, out hit, layerMask)) {
			lastRayCastPoint = P0;
			LastTargetPos = hit.point;
		} else if (Physics.Linecast(P1, P2, out hit, layerMask)) {
			lastRayCastPoint = P1;
			LastTargetPos = hit.point;
		} else if (Physics.Linecast(P2, P3, out hit, layerMask)) {
			lastRayCastPoint = P2;
			LastTargetPos = hit.point;
		} else if (Physics.Linecast(P3, P4, out hit, layerMask)) {
			lastRayCastPoint = P3;
			LastTargetPos = hit.point;
		} else {
			lastRayCastPoint = targetPosition; //no colision
		}
		// Bots skip the material writes, so a bot line computes LastTargetPos without drawing.
		if (!isBot){
			clonedMaterial.SetVector("_StartPos", startPosition); 
			clonedMaterial.SetFloat("_Height", middleHeight);
			clonedMaterial.SetVector("_EndPos", LastTargetPos);
			clonedMaterial.SetFloat("_Scale", scale);
		}

	}

	private void OnTriggerEnter (Collider col) {
		var damageReceiver = col.gameObject.GetComponent<CDamageReceiver>(); 
		APawn damageTarget = (APawn)damageReceiver.DamagedObject;
		if (damageTarget == null) { return; }
		showAlert(damageTarget, true);

	}

	private void OnTriggerExit (Collider col) {
		var damageReceiver = col.gameObject.GetComponent<CDamageReceiver>(); 
		APawn damageTarget = (APawn)damageReceiver.DamagedObject;
		if (damageTarget == null) { return; }
		showAlert(damageTarget, false);
	}

	private void showAlert(APawn pawn, bool show){
		if (pawn.TeamId == ownerPawn.TeamId) { return; }
		// Teammates never trigger the alert, and only pawns driven by a CPlayerController toggle
		// it; nowAlertShow remembers the last state shown.
		var controller = pawn.PawnController as CPlayerController;
		if (controller != null) {
			var hud = CUIInGameHud.Current;
			hud.ShowGrenadeAlert (show);
			nowAlertShow = show;
		}
	}

	public void SetAimingActive(bool isAiming){
		// Cleared here because the object is deactivated right after, instead of waiting for a
		// trigger exit.
		if (nowAlertShow && !isAiming) {
			var hud = CUIInGameHud.Current;
			hud.ShowGrenadeAlert (false);
			nowAlertShow = false;
		}
		gameObject.SetActive (isAiming);

	}

	/// <summary>
	/// Editor markers: cyan at the chord start where the hit was found, red at the control point
	/// and the start, blue at the aim point.
	/// </summary>
	private void OnDrawGizmos() {
		Gizmos.color = Color.cyan;
		Gizmos.DrawSphere(lastRayCastPoint, 0.2f);

		Gizmos.color = Color.red;
		Gizmos.DrawSphere(lastMiddlePosition, 0.2f);

		Gizmos.DrawSphere(startPosition, 0.2f);

		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(LastTargetPos, 0.2f);
		Gizmos.DrawLine(lastRayCastPoint, targetPosition);
	}

    private static Vector3 CalculateBelzierPoint(Vector3 startPosition, Vector3 middlePoint, Vector3 targetPosition, float t)
    {
		//二次曲線のはず
        var result = Mathf.Pow((1f - t), 2) * startPosition + 2.0f * t * (1.0f - t) * middlePoint + t * t * targetPosition;
        return result;

    }
}
