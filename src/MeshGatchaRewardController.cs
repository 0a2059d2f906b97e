/*
 * Shows a gacha reward model in the display slot chosen by a position code. PutMeshReward hides
 * everything, then after the delay activates the parent nodes and the matching slot. Position 0
 * puts the model on the base node, 4 and 8 hand it to the accessory holder, and 1 to 3 instantiate
 * a skin on the top, bottom or full-set changer, male or female. ClimpStandardBoundsSize scales
 * the base node so the model's bounds diagonal lands between minBoundSize and maxBoundSize.
 */
using UnityEngine;

public class MeshGatchaRewardController : MonoBehaviour {
	///ベースメッシュ
	[SerializeField]
	private Transform baseMeshNode;

	///上半身
	[SerializeField]
	private MeshChanger top;
	///下半身
	[SerializeField]
	private MeshChanger bot;
	///上下一式
	[SerializeField]
	private MeshChanger fullSet;


	[SerializeField]
	private MeshChanger topFemale;
	///下半身
	[SerializeField]
	private MeshChanger botFemale;
	///上下一式
	[SerializeField]
	private MeshChanger fullSetFemale;

	[SerializeField]
	private AccessaryHolder accessaryHolder;

	/// <summary>
	/// The diagonal length of the mesh bounds last measured by ClimpStandardBoundsSize.
	/// </summary>
	private float currenBaseMeshItemBoundstSize;

	[SerializeField]
	private float maxBoundSize = .96f;

	[SerializeField]
	private float minBoundSize = .6f;

	/// <summary>
	/// Only the male changers cache their renderers here.
	/// </summary>
	public void Start() {
		//MeshChangerのキャッシュ
		top.cacheRenderer();
		bot.cacheRenderer();
		fullSet.cacheRenderer();

		//最初は全部非表示
		InactiveAll();
	}

	public void PutMeshReward(GameObject reward, int position, float delay = 0f, bool isFemale = false) {

		//一旦全部非表示にする
		InactiveAll();

		// Everything is hidden at once, so nothing shows while the delay runs.
		BrilatoExtensions.DelayAction(this, delay, () => {
			showObjectAction(reward, position, isFemale);
		});

	}

	private void showObjectAction(GameObject reward, int position, bool isFemale = false) {
		//基本の表示は親ノードを表示
		SetActivaParentNode(true);

		// Cases 4 and 8 turn the base node back on, so it ends up active for positions 0, 4 and 8.
		// Any unlisted position shows only the parent nodes.
		baseMeshNode.gameObject.SetActive(position == 0);
		accessaryHolder.gameObject.SetActive(position == 8 || position == 4);

		switch(position) {
			case 0://基本素体
				baseMeshNode.gameObject.SetActive(true);
				foreach(var x in reward.GetComponentsInChildren<Transform>()) {
					// Moves the reward and all of its children onto the TransparentFX layer given
					// by GameDef.
					x.gameObject.layer = GameDef.LayerIndex_Transparentfx;
				}
				AlignPosition(reward);

				break;
			case 4:
			case 8:
				baseMeshNode.gameObject.SetActive(true);
				foreach(var x in reward.GetComponentsInChildren<Transform>()) {
					x.gameObject.layer = GameDef.LayerIndex_Transparentfx;
				}
				// The position number is passed to the holder cast to EClothesPosition.
				accessaryHolder.PutAccessary(reward, (EClothesPosition)position);
				break;
			case 1://上半身
				var changer = isFemale? topFemale: top;
				changer.gameObject.SetActive(true);
				changer.instantiateSkinObject(reward);
				break;
			case 2://下半身
				var botChanger = isFemale? botFemale: bot;
				botChanger.gameObject.SetActive(true);
				botChanger.instantiateSkinObject(reward);
				break;
			case 3://フルセット
				var fullChanger = isFemale? fullSetFemale: fullSet;
				fullChanger.gameObject.SetActive(true);
				fullChanger.instantiateSkinObject(reward);
				break;
		}
	}

	private void AlignPosition(GameObject reward) {
		if(reward == null) {
			return;
		}
		reward.transform.SetParent(baseMeshNode); //ノードに結合
		reward.transform.localPosition = Vector3.zero; //ローカル位置を初期化
		reward.transform.localRotation = Quaternion.identity; //ローカルの角度初期化
		reward.transform.localScale = Vector3.one; //ローカルのスケール
		var filter = baseMeshNode.GetComponentInChildren<MeshFilter>();
		if(filter != null) {
			// Shifts the first MeshFilter under the base node by its negative bounds centre so the
			// mesh centre sits at the node's origin. That filter may not belong to the reward.
			filter.transform.localPosition = -filter.mesh.bounds.center;
		}
	}

	public void ClimpStandardBoundsSize(GameObject reward) {
		var filter = reward.GetComponentInChildren<MeshFilter>();
		if(filter == null) {
			return;
		}
		// Uses the bounds diagonal as the size. Example: a magnitude of 2 clamps to 0.96, giving a
		// scale of 0.48. A magnitude of 0.3 clamps to 0.6, giving a scale of 2. A magnitude
		// already in range gives a scale of 1.
		currenBaseMeshItemBoundstSize = filter.mesh.bounds.size.magnitude;

		Debug.Log("============================================");
		Debug.Log("bound size "+filter.mesh.bounds.size+" magnitude "+filter.mesh.bounds.size.magnitude);


		//規定の範囲に大きさを丸める
		var clipSize = Mathf.Clamp(currenBaseMeshItemBoundstSize, minBoundSize, maxBoundSize);


		// The scale is set on the base node, so it applies to everything under that node.
		baseMeshNode.localScale = Vector3.one * clipSize / currenBaseMeshItemBoundstSize;


	}

	//全部非表示
	public void InactiveAll() {
		baseMeshNode.gameObject.SetActive(false);
		top.gameObject.SetActive(false);
		bot.gameObject.SetActive(false);
		fullSet.gameObject.SetActive(false);
		topFemale.gameObject.SetActive(false);
		botFemale.gameObject.SetActive(false);
		fullSetFemale.gameObject.SetActive(false);
		accessaryHolder.gameObject.SetActive(false);

		// Only the parents of the base node and the male changers are toggled, and the female
		// changers' parents are left unchanged.
		SetActivaParentNode(false);
	}

	private void SetActivaParentNode(bool active) {
		if(baseMeshNode.parent!=null) {
			baseMeshNode.parent.gameObject.SetActive(active);
		}
		if(top.transform.parent != null) {
			top.transform.parent.gameObject.SetActive(active);
		}
		if(bot.transform.parent != null) {
			bot.transform.parent.gameObject.SetActive(active);
		}
		if(fullSet.transform.parent != null) {
			fullSet.transform.parent.gameObject.SetActive(active);
		}
	}
}
