/*
 * Shows a path as a line through given points with markers at both ends, and hides it again with
 * offLine.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathModelController : MonoBehaviour
{
    public static float extraHeight = 0.1f;
    public static float extraPathPointHead = 0.05f;
    [SerializeField]
    private Transform StartPointtrans;
    [SerializeField]
	private Transform EndPointtrans;
    [SerializeField]
    private LineRenderer lineRenderer;
    [SerializeField]
    private float width;
    private static string pathPropertyName = "_Frame";

    public void showPath(List<Vector3> pathPosition, Vector3 left)
    {
        // Fewer than two points leaves the line and its visibility as they were.
        if (pathPosition.Count < 2)
        {
            return;
        }

        // Only the end markers are lifted, by 0.05 units; the line points are used as given.
        StartPointtrans.position = pathPosition[0] + Vector3.up * extraPathPointHead;
        EndPointtrans.position = pathPosition[pathPosition.Count - 1] + Vector3.up * extraPathPointHead;

        // The vertex count is set first so it matches the array passed next.
        lineRenderer.SetVertexCount(pathPosition.Count);
        lineRenderer.SetPositions(pathPosition.ToArray());

        gameObject.SetActive(true);
    }

    public void offLine()
    {
        gameObject.SetActive(false);
    }
}
