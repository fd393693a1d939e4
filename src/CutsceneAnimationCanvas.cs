/*
 * Shows a titled message panel with an OK button during a cutscene. Init must store the title,
 * message and callback before OnSetup, because SetupPanel reads them to size the panel and attach
 * the button. OnStartAnimation fades the overlay, text and button in from the curve's x, y and z
 * channels and widens the backgrounds by offset. OnLeaveAnimation fades everything by a single
 * offset. The button gets its tap handler only once it is at least 10% opaque, and a back press
 * taps it too.
 */
using System;
using UnityEngine;

public class CutsceneAnimationCanvas : CutsceneAnimationBase
{
	private Action onComplete;

	private string title;
	private string message;
	public GameObject lineBreak_GO;
	public GameObject overlaySprite;
	public GameObject lightOverlay_GO;

	public Renderer lineBreak_Renderer;
	public Renderer overlaySprite_Renderer;
	public Renderer lightOverlay_Renderer;
	public tk2dSlicedSprite background01_SlicedSprite;
	public tk2dSlicedSprite background02_SlicedSprite;
	public TextContent title_TC;
	public TextContent message_TC;
	public Transform confirmButtonContainer_T;
	public Transform animationContainer_T;
	public BoxCollider textContainer_Collider;
	public GameObject mainContentContainer_GO;
	public GameObject textContentContainer_GO;

	private SingleButton confirmButton;
	public Renderer confirmButton_title_TM_Renderer;

	private bool isButtonSetupComplete;


	private void Awake ()
	{
		// Overwrites the public renderer fields with renderers taken from the assigned objects.
		// Every animation method reads these cached renderers.
		lineBreak_Renderer = lineBreak_GO.GetComponent<Renderer> ();
		overlaySprite_Renderer = overlaySprite.GetComponent<Renderer> ();
		lightOverlay_Renderer = lightOverlay_GO.GetComponent<Renderer> ();

	}

	/// <summary>
	/// onComplete must be non-null, because the tap handler invokes it without a check.
	/// </summary>
	public void Init (string title, string message, System.Action onComplete)
	{
		this.onComplete = onComplete;
		this.title = title;
		this.message = message;
	}

	public override void OnSetup (object data)
	{
		SetupPanel ();
		// Applies the zero state at once, so the panel starts fully transparent with zero-width
		// backgrounds before the first curve tick. This needs confirmButton, which SetupPanel has
		// just created.
		OnStartAnimation (0f, Vector3.zero);

		// The light overlay flashes at half alpha, waits 0.05s, fades to 0 over 0.2s, and is then
		// deactivated.
		lightOverlay_GO.SetActive (true);
		lightOverlay_Renderer.material.color = new Color (1f, 1f, 1f, 0.5f);
		iTween.FadeTo (lightOverlay_GO, iTween.Hash (new object[] {
			"alpha", 0f,
			"time", 0.2f,
			"delay", 0.05f,
			"oncomplete", new Action<object> ((object newVal) => {
				lightOverlay_GO.SetActive (false);	
			})
		}));
	}

	public override void OnStartAnimation (float offset, Vector3 curve)
	{
		overlaySprite_Renderer.material.color = new Color (1f, 1f, 1f, curve.x);
		title_TC.renderer.material.color = new Color (1f, 1f, 1f, curve.y);
		message_TC.renderer.material.color = new Color (1f, 1f, 1f, curve.y);
		// The line break stays at 20% of the text alpha; for example, curve.y of 1 gives 0.2.
		lineBreak_Renderer.material.color = new Color (1f, 1f, 1f, curve.y * 0.2f);
		confirmButton.spriteTexture.color = new Color (1f, 1f, 1f, curve.z);
		confirmButton_title_TM_Renderer.material.color = new Color (1f, 1f, 1f, curve.z);

		if (confirmButton.title_TC.shadowText != null) {
			confirmButton.title_TC.shadowText.textmesh_Renderer.material.color = new Color (1f, 1f, 1f, curve.z);
		}


		// The tap handler is attached once per SetupPanel, when the button is at least 10%
		// visible; until then its collider stays disabled from SetupPanel.
		if (curve.z >= 0.1f && !isButtonSetupComplete) {
			isButtonSetupComplete = true;
			_SetupConfirmButton ();
		}

		// offset drives the horizontal scale only: 0 collapses the backgrounds and 1 shows them at
		// full width.
		background01_SlicedSprite.transform.localScale = new Vector3 (offset, 1f, 1f);
		background02_SlicedSprite.transform.localScale = new Vector3 (offset, 1f, 1f);

	}

	private void _SetupConfirmButton ()
	{
		confirmButton.collider.enabled = true;
		confirmButton.onTap = () => {
			AudioController.sfx.Play(TOS.SfxId.MENUOPTION_CLICK);
			// The collider is disabled before the callback runs, so a second tap cannot invoke
			// onComplete again.
			confirmButton.collider.enabled = false;
			onComplete.Invoke ();
		};
	}

	public override void OnStay ()
	{

	}

	/// <summary>
	/// Unlike the start animation, both backgrounds fade through their color instead of their
	/// width.
	/// </summary>
	public override void OnLeaveAnimation (float offset)
	{
		overlaySprite_Renderer.material.color = new Color (1f, 1f, 1f, offset);
		title_TC.renderer.material.color = new Color (1f, 1f, 1f, offset);
		message_TC.renderer.material.color = new Color (1f, 1f, 1f, offset);
		lineBreak_Renderer.material.color = new Color (1f, 1f, 1f, offset*0.2f);
		confirmButton.spriteTexture.color = new Color (1f, 1f, 1f, offset);
		confirmButton_title_TM_Renderer.material.color = new Color (1f, 1f, 1f, offset);

		if (confirmButton.title_TC.shadowText != null) {
			confirmButton.title_TC.shadowText.textmesh_Renderer.material.color = new Color (1f, 1f, 1f, offset);
		}

		background01_SlicedSprite.color = new Color (1f, 1f, 1f, offset);
		background02_SlicedSprite.color = new Color (1f, 1f, 1f, offset);
	}

	public override void OnKill ()
	{

	}

	private void SetupPanel ()
	{
		title_TC.Text = title;
		message_TC.Text = message;

		float confirmButtonPadding = 35f;
		float containerBottomPadding = 65f;
		float backgroundBottomPadding = 55f;

		// The collider height is the message's distance below the container plus the message's
		// rendered height. For example, a message at y -40 that is 100 tall gives a height of 140.
		// The centre is offset by half, so the box extends right and down from the origin.
		textContainer_Collider.size = new Vector3 (textContainer_Collider.size.x, (Mathf.Abs (message_TC.localPositionY) + message_TC.renderer.bounds.size.y), 0f);
		textContainer_Collider.center = new Vector3 (textContainer_Collider.size.x / 2f, -(textContainer_Collider.size.y / 2f), 0f);

		// The button sits 35 below the text; the collider then grows by 65 to cover it. With 140,
		// the button lands at -175, the collider becomes 205 and the backgrounds 260.
		confirmButtonContainer_T.localPosition = new Vector3 (confirmButtonContainer_T.localPosition.x, -(textContainer_Collider.size.y + confirmButtonPadding), confirmButtonContainer_T.localPosition.z);

		textContainer_Collider.size = new Vector3 (textContainer_Collider.size.x, textContainer_Collider.size.y + containerBottomPadding, 0f);
		textContainer_Collider.center = new Vector3 (textContainer_Collider.size.x / 2f, -(textContainer_Collider.size.y / 2f), 0f);


		// The button is created on the first setup and reused after that.
		if (confirmButton == null) {
			confirmButton = SingleButton.Create (null);
		}

		confirmButton_title_TM_Renderer = confirmButton.title_TM.GetComponent<Renderer> ();

		confirmButton.transform.parent = confirmButtonContainer_T;
		confirmButton.transform.localPosition = Vector3.zero;
		confirmButton.transform.localScale = Vector3.one;
		confirmButton.SetUp (Locale.t ("LABEL_OK"));
		confirmButton.collider.enabled = false;
		// This reset lets the next fade-in attach the tap handler again.
		isButtonSetupComplete = false;

		background01_SlicedSprite.dimensions = new Vector2 (background01_SlicedSprite.dimensions.x, textContainer_Collider.size.y + backgroundBottomPadding);
		background02_SlicedSprite.dimensions = new Vector2 (background02_SlicedSprite.dimensions.x, textContainer_Collider.size.y + backgroundBottomPadding);

		textContentContainer_GO.transform.localPosition = new Vector3 (textContentContainer_GO.transform.localPosition.x, -30f, textContentContainer_GO.transform.localPosition.z);
		// With a background height of 260, the main container moves to -350 and the animation
		// container to -130.
		mainContentContainer_GO.transform.localPosition = new Vector3 (mainContentContainer_GO.transform.localPosition.x, -(480f - (background01_SlicedSprite.dimensions.y / 2f)), mainContentContainer_GO.transform.localPosition.z);
		animationContainer_T.transform.localPosition = new Vector3 (animationContainer_T.transform.localPosition.x, -(background01_SlicedSprite.dimensions.y / 2f), animationContainer_T.transform.localPosition.z);


	}

	public override void OnBackPress()
	{
		// A back press behaves like tapping the confirm button.
		confirmButton.Tap ();
		base.OnBackPress ();
	}
}
