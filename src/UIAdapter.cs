/*
 * Fits a scene object to the current screen aspect on Awake, taking 1.5 (3:2, width over height)
 * as the design ratio. Unless useOffsetOnly is set, it scales x and y by the aspect over 1.5 and
 * moves a sprite so its bound meets the chosen screen edge. In every case it then shifts the local
 * position by an offset that grows linearly toward the 16:9 values. The last scale ratio lands in
 * a static that all instances share.
 */
using UnityEngine;

public class UIAdapter : MonoBehaviour {



	public enum EKeepRatioType
	{
		EKRT_AUTO,
		EKRT_KeepWidth,
		EKRT_KeepHeight
	}

	public EKeepRatioType keepRatioType;
	public bool keepPosX = false;

	public bool adaptSimpleObject = false;

	public enum EStickToEdgeType
	{
		ESTET_None,
		ESTET_Left,
		ESTET_Right,
		ESTET_Top,
		ESTET_Down
	}
	public EStickToEdgeType stickToH = EStickToEdgeType.ESTET_None;
	public EStickToEdgeType stickToV = EStickToEdgeType.ESTET_None;

	public bool useOffsetOnly = false;
	public float offsetXWhenRatio9_16 = 0.0f;
	public float offsetYWhenRatio9_16 = 0.0f;

	/// <summary>
	/// Width over height of the design screen. Scaling and offsets are measured relative to it.
	/// </summary>
	static float initialScreenRatio = 1.50f; // 3.0f / 2.0f;
	static float _9_16_ScreenRatio = 16.0f / 9.0f;

	static Vector3 curScaleRatio = new Vector3(1.0f, 1.0f, 1.0f);

	// Use this for initialization
	void Awake () {

		if (!useOffsetOnly)
		{
			AdaptGameObject();
			StickSprite();
		}

		SetOffset();

		alreadyAdapted = true;
	}


	void AdaptGameObject()
	{

		float screenRatio = Screen.width * 1.0f / Screen.height;
		// For example, a 1920x1080 screen gives 1.778 / 1.5, about 1.185, while z keeps its scale.
		float scaleRatio = screenRatio / initialScreenRatio;

		// Static, so each instance that adapts overwrites the same value.
		curScaleRatio.x = scaleRatio;
		curScaleRatio.y = scaleRatio;
		curScaleRatio.z = scaleRatio;

		transform.localScale = new Vector3(transform.localScale.x * scaleRatio, transform.localScale.y * scaleRatio, transform.localScale.z);

	}

	void StickSprite()
	{
		SpriteRenderer spr = GetComponent<SpriteRenderer>();
		if (spr == null)
			return;

		if (spr.sprite == null)
			return;

		float distance = 0.0f;

		Vector3 pos;
		Vector3 spos;
		Vector3 sedgePos;
		Vector3 sedgeSPos;

		// newPos carries the horizontal move into the vertical case, because both cases write it
		// back to the transform.
		Vector3 newPos = transform.position;

		//stick
		//Horizontal
		switch (stickToH)
		{
		case EStickToEdgeType.ESTET_Left:
			pos = transform.position;
			sedgePos = spr.bounds.min;
			spos = Camera.main.WorldToScreenPoint(pos);
			sedgeSPos = Camera.main.WorldToScreenPoint(sedgePos);

			// Pixels from the screen's left edge to the sprite's left bound, times world units per
			// pixel measured between that bound and the pivot. When both share a screen x, the
			// world distance to screen x 0 is used instead.
			distance = (sedgeSPos.x != spos.x)
				? sedgeSPos.x * ((sedgePos.x - pos.x) / (sedgeSPos.x - spos.x))
				: sedgePos.x - Camera.main.ScreenToWorldPoint(new Vector3(0.0f, sedgeSPos.y, sedgeSPos.z)).x;
			newPos.x -= distance;
			transform.position = newPos;
			break;
		case EStickToEdgeType.ESTET_Right:
			pos = transform.position;
			sedgePos = spr.bounds.max;
			spos = Camera.main.WorldToScreenPoint(pos);
			sedgeSPos = Camera.main.WorldToScreenPoint(sedgePos);

			// Mirrors the Left case: the gap runs from the right bound to pixelWidth, and the
			// object moves right.
			distance = (sedgeSPos.x != spos.x)
				? (Camera.main.pixelWidth - sedgeSPos.x) * ((sedgePos.x - pos.x) / (sedgeSPos.x - spos.x))
				: Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, sedgeSPos.y, sedgeSPos.z)).x - sedgePos.x;
			newPos.x += distance;
			transform.position = newPos;
			break;
		}
		//Vertical
		switch (stickToV)
		{
		case EStickToEdgeType.ESTET_Top:
			pos = transform.position;
			sedgePos = spr.bounds.max;
			spos = Camera.main.WorldToScreenPoint(pos);
			sedgeSPos = Camera.main.WorldToScreenPoint(sedgePos);
			// Like Right, using the upper bound and pixelHeight to move the object up.
			distance = (sedgeSPos.y != spos.y)
				? (Camera.main.pixelHeight - sedgeSPos.y) * ((sedgePos.y - pos.y) / (sedgeSPos.y - spos.y))
				: Camera.main.ScreenToWorldPoint(new Vector3(sedgeSPos.x, Camera.main.pixelHeight, sedgeSPos.z)).y - sedgePos.y;
			newPos.y += distance;
			transform.position = newPos;
			break;
		case EStickToEdgeType.ESTET_Down:
			pos = transform.position;
			sedgePos = spr.bounds.min;
			spos = Camera.main.WorldToScreenPoint(pos);
			sedgeSPos = Camera.main.WorldToScreenPoint(sedgePos);
			// Like Left, using the lower bound and screen y 0 to move the object down.
			distance = (sedgeSPos.y != spos.y)
				? sedgeSPos.y * ((sedgePos.y - pos.y) / (sedgeSPos.y - spos.y))
				: sedgePos.y - Camera.main.ScreenToWorldPoint(new Vector3(sedgeSPos.x, 0.0f, sedgeSPos.z)).y;
			newPos.y -= distance;
			transform.position = newPos;
			break;
		}
	}

	void SetOffset()
	{
		float screenRatio = Screen.width * 1.0f / Screen.height;
		Vector3 localPos = transform.localPosition;
		// The fraction is 0 at ratio 1.5 and 1 at 16:9. For example, a 2:1 screen gives 0.5 /
		// 0.278, about 1.8 times the offset, so wider screens go past the 16:9 value.
		localPos.x += (screenRatio - initialScreenRatio) * offsetXWhenRatio9_16 / (_9_16_ScreenRatio - initialScreenRatio);
		localPos.y += (screenRatio - initialScreenRatio) * offsetYWhenRatio9_16 / (_9_16_ScreenRatio - initialScreenRatio);
		transform.localPosition = localPos;
	}

	static float AdaptValue(float value3_2, float value16_9)
	{
		float screenRatio = Screen.width * 1.0f / Screen.height;
		// The same linear blend as SetOffset, giving value3_2 at ratio 1.5 and value16_9 at 16:9.
		return value3_2 + (screenRatio - initialScreenRatio) * (value16_9 - value3_2) / (_9_16_ScreenRatio - initialScreenRatio);
	}

	/// <summary>
	/// Becomes true at the end of Awake, after scaling, sticking and offsetting.
	/// </summary>
	public bool alreadyAdapted = false;

}
