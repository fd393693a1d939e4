using System;
using System.Collections;
using System.Collections.Generic;
using ResourcesManager;
using UnityEngine;

/// <summary>
/// Plays a cutscene from its own object: OnSetup; the start animation over the curves' length;
/// OnStay each frame until the cutscene completes; the leave animation; then it destroys the
/// cutscene and calls done.
/// </summary>
public class CutsceneAnimationController : MonoBehaviour
{
    /// <summary>
    /// The cutscene playing now, which takes the back key; a destroyed one compares equal to null.
    /// </summary>
    public static CutsceneAnimationBase playing;

    bool _completed;

    /// <summary>
    /// The reward cutscenes: each names what was received. The flags change nothing in this
    /// cutscene.
    /// </summary>
    public static class Create
    {
        public static void PurchaseCardCompensation(List<int> cardIds, Action done)
        {
            _Play(Locale.t("CUTSCENE_CARD_COMPENSATION", "@cards", string.Join(", ", cardIds)), done);
        }

        public static void MonsterSkinReward(int skinId, bool flag, Action done)
        {
            _Play(Locale.t("CUTSCENE_MONSTER_SKIN", "@skin", skinId), done);
        }

        public static void StaminaRecovery(bool flag, Action done)
        {
            _Play(Locale.t("CUTSCENE_STAMINA"), done);
        }

        public static void MultiPlayStaminaRecovery(bool flag, Action done)
        {
            _Play(Locale.t("CUTSCENE_MULTIPLAY_STAMINA"), done);
        }

        public static void ArenaStaminaRecovery(Action done)
        {
            _Play(Locale.t("CUTSCENE_ARENA_STAMINA"), done);
        }

        public static void MultiPurchase(string item, Action done, int quantity)
        {
            _Play(Locale.t("CUTSCENE_ITEM", "@item", item, "@quantity", quantity), done);
        }
    }

    static void _Play(string message, Action done)
    {
        var canvas = PrefabLoader.Load<CutsceneAnimationCanvas>(PrefabLoader.ID.CutsceneAnimationCanvas_Prefab);
        var controller = new GameObject("CutsceneAnimationController").AddComponent<CutsceneAnimationController>();
        canvas.Init(Locale.t("CUTSCENE_TITLE"), message, () => controller._completed = true);
        controller.StartCoroutine(controller._Play(canvas, done));
    }

    IEnumerator _Play(CutsceneAnimationBase cutscene, Action done)
    {
        playing = cutscene;
        cutscene.OnSetup(null);
        float length = Mathf.Max(_End(cutscene.curveX), Mathf.Max(_End(cutscene.curveY), _End(cutscene.curveZ)));
        yield return _Animate(length, time => cutscene.OnStartAnimation(time / length,
            new Vector3(cutscene.curveX.Evaluate(time), cutscene.curveY.Evaluate(time), cutscene.curveZ.Evaluate(time))));
        while (!_completed)
        {
            cutscene.OnStay();
            yield return null;
        }
        yield return _Animate(length, time => cutscene.OnLeaveAnimation(1f - time / length));
        Destroy(cutscene.gameObject);
        yield return null;
        Destroy(gameObject);
        done();
    }

    static float _End(AnimationCurve curve)
    {
        return curve[curve.length - 1].time;
    }

    /// <summary>
    /// Calls step each frame with the time played so far, until it reaches length.
    /// </summary>
    static IEnumerator _Animate(float length, Action<float> step)
    {
        for (float time = 0f; time < length; )
        {
            yield return null;
            time = Mathf.Min(time + Time.deltaTime, length);
            step(time);
        }
    }
}
