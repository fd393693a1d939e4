/*
 * Declares global enums for animation kind, end-of-animation action, curve shape and display ad
 * sizes, with missing XML doc comment warnings turned off.
 */
using System.ComponentModel;
#pragma warning disable 1591

public enum AnimateType {
	Translate,
	Scale,
	Rotation
}

public enum AniEndAction {
	destroyGO,
	destroyScript,
	disableGO,
	disableScript,
	disableR,
	doNothing
}

public enum CurveMode {
	vertical,
	linear,
	normalCurve,
	smoothDampY,
	pulse
}

public enum TapjoyDisplayAdSize {

	/// <summary>
	/// Each Description attribute carries that size's width-by-height text.
	/// </summary>
	[Description("320x50")]
			SIZE_320X50,

	[Description("640x100")]
			SIZE_640X100,

	[Description("768x90")]
			SIZE_768X90
}
