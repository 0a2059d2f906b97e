/*
 * Reports whether this renderer was drawn by the assigned camera. OnWillRenderObject raises the
 * flag during that camera's render, and LateUpdate lowers it again each frame before rendering.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class CInViewportCheck : CMonoBehaviour
{
	private Camera	m_TargetCamera;
	private bool	m_bInViewport;

	public Camera TargetCamera{ set{ this.m_TargetCamera = value; } }
	public bool IsInViewport{ get{ return this.m_bInViewport; } }

	protected override void Awake()
	{
		this.m_bInViewport = false;
	}
	protected virtual void LateUpdate()
	{
		this.m_bInViewport = false;
	}
	protected virtual void OnWillRenderObject()
	{
		if ( this.m_TargetCamera != null && this.m_TargetCamera == Camera.current )
		{
			this.m_bInViewport = true;
		}
	}
}
