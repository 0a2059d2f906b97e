/*
 * Builds one score row per cached pawn replication entry in Awake. Update re-sorts the rows by
 * descending score whenever the sum of absolute scores changes, and re-ranks them from 1 in sorted
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreList : MonoBehaviour
{
    /// <summary>
    /// Starting at -1 means the first Update always sorts, since a sum of absolute values is never
    /// negative.
    /// </summary>
    int scoresum = -1;
    public GameObject nodePrefab;
    public LayoutGroup layoutGroup;
    List<ScoreListNode> nodes;

	// Use this for initialization
	void Awake ()
    {
        nodes = new List<ScoreListNode>();
        // The template is hidden so only its clones appear; each clone is switched back on below.
        nodePrefab.SetActive(false);

        foreach(CPawnReplicationData prd in ReplicationDataCache.Instance.PawnReplicationDataList)
        {
            
            GameObject node = Instantiate(nodePrefab);
            node.transform.SetParent(layoutGroup.transform);
            node.transform.localPosition = new Vector3(0f, 0f, 0f);
            node.transform.localScale = new Vector3(1f, 1f, 1f);
            node.SetActive(true);
            ScoreListNode snode = node.GetComponent<ScoreListNode>();
            snode.SetData(prd);
            nodes.Add(snode);
        }

	}
	
	// Update is called once per frame
	void Update () {

        int newsum = 0;
        foreach(ScoreListNode node in nodes)
        {
            // Absolute values are summed so that negative scores still change the total.
            newsum += Mathf.Abs(node.score);
        }
        if(newsum != scoresum)
        {
            nodes.Sort((x, y) => y.score.CompareTo(x.score));
            int i = 0;
            foreach (ScoreListNode node in nodes)
            {
                // Bot rows destroy themselves in SetData and then compare equal to null, so they
                // are skipped and take no rank.
                if (node == null)
                    continue;
                node.transform.SetSiblingIndex(i);
                node.Rank.text = string.Empty + (i+1);
                ++i;
            }

            scoresum = newsum;
        }

	}
}
