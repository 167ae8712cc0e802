/*
 * Moves its object only when UpdateElement is called, since the Unity callbacks are empty. Screen
 * alignment takes priority over pinning to ParentObject. With neither set, nothing moves.
 */
using UnityEngine;
/// <summary>
/// Hud element controller.
/// Aligns hud elements to various sides of the screen, or to objects in the 3d world.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Utilities/HudElementController")]
public class HudElementController : MonoBehaviour
{
	public Transform ParentObject;
	public bool IsHeightRelative;
	public bool IsWidthRelative;
	public bool IsScreenAligned;
	public BorderPart AlignPosition;
	public Vector3 ObjectRelativeOffset = Vector3.zero;
	public Vector3 ScreenPositionOffset = Vector3.zero;
	public float WidthScale = 1;
	public float HeightScale = 1;
	public float Zdistance = 0.8f;
	public float ZdistanceOffset;
	public bool Updated;
	
	private void Start ()
	{
		
	}
	
	private void Update ()
	{
	
	}
	
	private void LateUpdate ()
	{

	}

	public void UpdateElement()
	{
		// Depth from the camera is the near clip plane plus ZdistanceOffset. This overwrites any
		// Zdistance set in the inspector.
		Zdistance = Camera.main.nearClipPlane + ZdistanceOffset;
		// always align to screen if we're set to IsScreenAligned
		if (IsScreenAligned) {
			this.transform.position = AlignToScreen();
		} else if (ParentObject != null) {
			this.transform.position = PinToObject();
		}
	}
	
	private Vector3 AlignToScreen()
	{
		Vector3 target = Vector3.zero;
		// Viewport coordinates run 0 to 1 from the bottom-left, so RightMiddle is (1, 0.5).
		// ScreenPositionOffset is in the same units, so 0.1 in x is a tenth of the screen width.
		switch (AlignPosition) {
		case BorderPart.LeftBottom:
			target = new Vector3(0, 0, Zdistance);
			break;
		case BorderPart.LeftMiddle:
			target = new Vector3(0, 0.5f, Zdistance);
			break;
		case BorderPart.LeftTop:
			target = new Vector3(0, 1, Zdistance);
			break;
		case BorderPart.TopMiddle:
			target = new Vector3(0.5f, 1, Zdistance);
			break;
		case BorderPart.RightTop:
			target = new Vector3(1, 1, Zdistance);
			break;
		case BorderPart.RightMiddle:
			target = new Vector3(1, 0.5f, Zdistance);
			break;
		case BorderPart.RightBottom:
			target = new Vector3(1, 0, Zdistance);
			break;
		case BorderPart.BottomMiddle:
			target = new Vector3(0.5f, 0, Zdistance);
			break;
		}
		return Camera.main.ViewportToWorldPoint(target + ScreenPositionOffset);
	}
	
	private Vector3 PinToObject()
	{
		Vector3 target = Vector3.zero;
		// Without a renderer on ParentObject, the target stays at the world origin and only the
		// offset applies.
		if (ParentObject.renderer != null) {
			Bounds meshSize = ParentObject.renderer.bounds;
			float width = meshSize.size.x;
			float height = meshSize.size.y;
			target = ParentObject.position;
			if (IsWidthRelative) {
				// Shifts along the parent's right axis by its world bounds width times WidthScale;
				// a WidthScale of 0.5 moves half the width.
				target += ParentObject.transform.right * width * WidthScale;
			}
			if (IsHeightRelative) {
				target += ParentObject.transform.up * height * HeightScale;
			}	
		}
		// The offset is turned and scaled by this element's own transform, not the parent's.
		return target + transform.localToWorldMatrix.MultiplyVector(ObjectRelativeOffset);
	}

	public enum BorderPart
	{
		LeftBottom,
		LeftMiddle,
		LeftTop,
		TopMiddle,
		RightTop,
		RightMiddle,
		RightBottom,
		BottomMiddle
	}
}
