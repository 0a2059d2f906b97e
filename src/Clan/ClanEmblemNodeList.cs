/*
 * Builds the emblem picker. For each node in a background or main-emblem list, it clones the
 * matching base icon, copies the node's data into the clone and files it under the Free, Clan or
 * Gold child of the content object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Clan
{
	public class ClanEmblemNodeList : MonoBehaviour
	{
		[SerializeField]
		private GameObject bgBaseIcon;

		[SerializeField]
		private GameObject emblemBaseIcon;

		[SerializeField]
		private GameObject bgContent;

		[SerializeField]
		private GameObject emblemContent;

		private List<ClanEmblemNode> emblems = new List<ClanEmblemNode>();

		private List<ClanEmblemNode> emblemBgs = new List<ClanEmblemNode>();

		/// <summary>
		/// The list is stored as given, and an empty list returns before the groups are searched.
		/// Existing children are not removed, so each call adds a new set of clones.
		/// </summary>
		public void SetBgList(List<ClanEmblemNode> in_List)
		{
			this.emblemBgs = in_List;
			if (this.emblemBgs.Count == 0)
			{
				return;
			}
            //無料の子要素
            GameObject free = this.bgContent.FindInChildren("Free", true);
            GameObject gold = this.bgContent.FindInChildren("Gold", true);
            //クランの子要素
            GameObject clan = this.bgContent.FindInChildren("Clan", true);

            for (int i = 0; i < this.emblemBgs.Count; i++)
            {
                //エンブレムを作る objを複製
                GameObject obj = GameObject.Instantiate(bgBaseIcon);
                obj.transform.localPosition = new Vector3(0f, 0f, 0f);

                /*コピー時の処理*/
                //node表示処理
                obj.SetActive(true);

                //リストから取得したデータでセット node
                obj.GetComponent<ClanEmblemNode>().SetData(emblemBgs[i]);

				// Price is tested first, so a free emblem goes to Free even with possession type 2
				// or 3. For example, price 0 and type 2 goes to Free, price 500 and type 2 goes to
				// Clan, and price 500 and type 0 goes to Gold.
				if(emblemBgs [i].Price <= 0){
                    //無料に入れる
					obj.transform.SetParent(free.transform);
				}else if(emblemBgs [i].PossessionType == 2 || emblemBgs [i].PossessionType == 3){
                    //クランに入れる
					obj.transform.SetParent(clan.transform);
				}else{
                    //購入に入れる
					obj.transform.SetParent(gold.transform);
				}

                // Reset after SetParent, because SetParent keeps the world transform.
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }

		/// <summary>
		/// Same layout as SetBgList, but using the main emblem base icon and emblemContent.
		/// </summary>
		public void SetEmblemList(List<ClanEmblemNode> in_List)
		{
			this.emblems = in_List;
			if (this.emblems.Count == 0)
			{
				return;
			}
            //無料の子要素
            GameObject free = this.emblemContent.FindInChildren("Free", true);
            GameObject gold = this.emblemContent.FindInChildren("Gold", true);
            //クランの子要素
            GameObject clan = this.emblemContent.FindInChildren("Clan", true);
			for (int i = 0; i < this.emblems.Count; i++)
			{
                GameObject obj = GameObject.Instantiate(emblemBaseIcon);
                obj.transform.localPosition = new Vector3(0f, 0f, 0f);

                /*コピー時の処理*/
                //node表示処理
                obj.SetActive(true);

                //リストから取得したデータでセット node
                obj.GetComponent<ClanEmblemNode>().SetData(emblems[i]);

				if(emblems [i].Price <= 0){
					//無料に入れる
					obj.transform.SetParent(free.transform);
				} else if (emblems[i].PossessionType == 2 || emblems[i].PossessionType == 3) {
					//クランに入れる
					obj.transform.SetParent(clan.transform);
				}
				else {
					//購入に入れる
					obj.transform.SetParent(gold.transform);
				}
                obj.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
	}
}
