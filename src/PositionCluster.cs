/*
 * Groups mesh renderers by their horizontal x/z positions through bottom-up merging. Each cluster
 * holds renderers and the average of their x/z positions, recomputed after every merge.
 * CreateClusters starts with one cluster per renderer and merges until the requested count
 * remains, never fewer than one, then returns each cluster's renderers as an array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;

/// <summary>
/// x,z 위치를 기반으로 클러스터링하는 기능 수행
/// </summary>
public class PositionCluster
{
    Vector2 m_Position;
    List<MeshRenderer> m_MeshRenderer;

    public PositionCluster(MeshRenderer[] meshRenderer)
    {
        m_MeshRenderer = new List<MeshRenderer>(meshRenderer);
        UpdatePosition();
    }

    public MeshRenderer[] meshRendererArray
    {
        get { return m_MeshRenderer.ToArray(); }
    }

    void UpdatePosition()
    {
        // Calculate average position
        Vector2 point = Vector2.zero;
        for (int i = 0; i < m_MeshRenderer.Count; i++)
        {
            // Only x and z are averaged; height is ignored.
            Vector3 pos = m_MeshRenderer[i].transform.position;
            point += new Vector2(pos.x, pos.z);
        }

        m_Position = point / m_MeshRenderer.Count;
    }

    public float Distance(PositionCluster otherCluster)
    {
        return Vector2.Distance(otherCluster.m_Position, m_Position);
    }

    public void Add(PositionCluster cluster)
    {
        m_MeshRenderer.AddRange(cluster.m_MeshRenderer);
        UpdatePosition();
    }

    public static MeshRenderer[][] CreateClusters(MeshRenderer[] meshRenderers, int clusterCount)
    {
        List<PositionCluster> clusters = new List<PositionCluster>();

        for (int i = 0; i < meshRenderers.Length; i++)
        {
            var cluster = new PositionCluster(new MeshRenderer[] { meshRenderers[i] });
            clusters.Add(cluster);
        }

        // Each pass finds the cluster whose nearest neighbour is closest, scanning all pairs,
        // removes it and merges it into the remaining cluster nearest its centroid. Example:
        // centroids at x 0, 1 and 10 with count 2 merge 0 and 1 into one cluster at 0.5.
        while (clusters.Count > clusterCount && clusters.Count > 1)
        {
            Func<PositionCluster, float> firstMinProx
                = l => clusters.Min(other => other != l ? other.Distance(l) : float.MaxValue);

            var proximCluster = clusters.MinBy(firstMinProx);
            clusters.Remove(proximCluster);

            // The merged centroid is the mean of all renderers, so larger clusters pull it more.
            var nextProximCluster = clusters.MinBy(l => l.Distance(proximCluster));
            nextProximCluster.Add(proximCluster);
        }

        MeshRenderer[][] renderList = new MeshRenderer[clusters.Count][];
        for (int i = 0; i < renderList.Length; i++)
        {
            renderList[i] = clusters[i].meshRendererArray;
        }
        return renderList;
    }
}
