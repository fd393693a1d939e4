/*
 * Drives a multi-purchase cutscene through time steps of Host.Play and taps of the OK button, and
 * checks the canvas layout, the fade in, the fade out and the done callback. Each test first calls
 * Host.Clear. The shared counter _done records how many times the completion action ran.
 */
using SoftEngine;
using UnityEngine;
using Xunit;

public class CutsceneAnimationControllerTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so this counter starts at 0 in
    /// every test.
    /// </summary>
    int _done;

    CutsceneAnimationCanvas Play()
    {
        CutsceneAnimationController.Create.MultiPurchase("Dragon Egg", () => _done++, 3);
        // The canvas and the OK button are found by type, so only one cutscene may be live at a
        // time.
        return Object.FindObjectOfType<CutsceneAnimationCanvas>();
    }

    static SingleButton OK() { return Object.FindObjectOfType<SingleButton>(); }

    [Fact]
    public void MultiPurchase_LaysOutTheCanvasFromTheMessage_FadesIn_StaysUntilOK_FadesOut_ThenCallsDone()
    {
        Host.Clear();
        var canvas = Play();

        Assert.Equal("Reward", canvas.title_TC.Text);
        Assert.Equal("You received\nDragon Egg × 3.", canvas.message_TC.Text);
        Assert.Equal("OK", OK().title_TC.Text);
        // These values are what the test expects the canvas to lay out from a two-line message 100
        // units tall.
        Assert.Equal(-40f, canvas.message_TC.localPositionY);
        Assert.Equal(100f, canvas.message_TC.renderer.bounds.size.y);
        Assert.Equal(205f, canvas.textContainer_Collider.size.y);
        Assert.Equal(-175f, canvas.confirmButtonContainer_T.localPosition.y);
        Assert.Equal(260f, canvas.background01_SlicedSprite.dimensions.y);
        Assert.Equal(260f, canvas.background02_SlicedSprite.dimensions.y);
        Assert.Equal(-350f, canvas.mainContentContainer_GO.transform.localPosition.y);
        // An x scale of 0 means the background has not yet grown in before any time passes.
        Assert.Equal(0f, canvas.background01_SlicedSprite.transform.localScale.x);

        Host.Play(2f);
        Assert.Equal(1f, canvas.background01_SlicedSprite.transform.localScale.x);
        Assert.Equal(1f, OK().spriteTexture.color.a);
        Assert.Equal(0, _done);

        OK().Tap();
        Host.Play(0.25f);
        float alpha = canvas.title_TC.renderer.material.color.a;
        // A quarter second after the tap, the texts are expected to be part way through fading
        // out.
        Assert.True(alpha > 0f && alpha < 1f);
        Host.Play(1f);
        Assert.True(canvas == null);
        Assert.Equal(1, _done);
    }

    [Fact]
    public void OK_TakesNoTapBeforeTenPercentVisible_RunsOnce_AndTheBackKeyActsAsOK()
    {
        Host.Clear();
        Play();
        Host.Play(0.2f);
        // At 0.2 s neither the tap nor the back key may finish the cutscene, which the count of 0
        // confirms after a further 2 s.
        OK().Tap();
        ViewController.BackPressed();
        Host.Play(2f);
        Assert.Equal(0, _done);

        OK().Tap();
        // A second tap on the same panel must not run the completion action again.
        OK().Tap();
        Host.Play(2f);
        Assert.Equal(1, _done);

        Play();
        Host.Play(1f);
        ViewController.BackPressed();
        Host.Play(2f);
        Assert.Equal(2, _done);

        // A panel set up again takes OK once its button is visible again.
        var canvas = Play();
        Host.Play(2f);
        canvas.OnSetup(null);
        canvas.OnStartAnimation(1f, Vector3.one);
        OK().Tap();
        Host.Play(2f);
        Assert.Equal(3, _done);
    }
}
