/*
 * Scales a root screen-space canvas by screen height against a 1280-pixel reference every frame,
 * publishing the latest factor in a static field, and turns the screen to match a portrait device
 * orientation. Canvas values change only through two setters that skip unchanged values; disabling
 * restores 1 and 100.
 */
using UnityEngine;

using UnityEngine.EventSystems;

[ExecuteInEditMode]
[RequireComponent(typeof(Canvas))]
public class CanvasScalerAM : UIBehaviour {
	private Canvas m_Canvas;
	/// <summary>
	/// Starts at the values OnDisable restores, so a first call with exactly 1 or 100 writes
	/// nothing to the canvas.
	/// </summary>
	private float m_PrevScaleFactor = 1.0f;
	private float m_PrevReferencePixelsPerUnit = 100;

	public static float scaleFactor = 1;
	
	protected override void OnDisable()
	{
		SetScaleFactor(1);
		SetReferencePixelsPerUnit(100);
		base.OnDisable();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		m_Canvas = GetComponent<Canvas>();
		Handle();
	}

	protected void Update()
	{
		Handle();

		if(Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown) { 
			if((int)Screen.orientation != (int)Input.deviceOrientation) { 
				Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
			}
		}
	}

	protected void Handle()
	{
		// Nested and world-space canvases are skipped, so the static factor keeps whatever value
		// was set last.
		if (m_Canvas == null || !m_Canvas.isRootCanvas)
			return;

		if (m_Canvas.renderMode == RenderMode.WorldSpace)
			return;

		scaleFactor = 1;

		// Example: a 1920-pixel-high screen gives 1.5, a 640-pixel one gives 0.5.
		scaleFactor = (Screen.height / 1280f);
		
		SetScaleFactor(scaleFactor);
		
		//Здесь можно изменить опорные пиксели для шрифта, если нужно менять размер рендеринга шрифтов
		SetReferencePixelsPerUnit(100f);
	}

	protected void SetScaleFactor(float scaleFactor)
	{
		if (scaleFactor == m_PrevScaleFactor)
			return;
		
		m_Canvas.scaleFactor = scaleFactor;
		m_PrevScaleFactor = scaleFactor;
	}

	protected void SetReferencePixelsPerUnit(float referencePixelsPerUnit)
	{
		if (referencePixelsPerUnit == m_PrevReferencePixelsPerUnit)
			return;
		
		m_Canvas.referencePixelsPerUnit = referencePixelsPerUnit;
		m_PrevReferencePixelsPerUnit = referencePixelsPerUnit;
	}
	
	
	protected override void Awake ()
	{
		Canvas canvas = GetComponent<Canvas>();
		if (canvas.worldCamera == null)
		 canvas.worldCamera = Camera.main;
		
		base.Awake();
	}
}
