using System;
using System.Collections.Generic;
using ResourcesManager;
using UnityEngine;

namespace SoftEngine
{
    /// <summary>
    /// Switches the shown screen. A screen that this code holds is built from its prefab; any other
    /// index is switched to by the index alone.
    /// </summary>
    public static class ViewController
    {
        static readonly Dictionary<ViewIndex, PrefabLoader.ID> _viewPrefabs = new Dictionary<ViewIndex, PrefabLoader.ID>
        {
            { ViewIndex.GUILD_MEMBER_LIST, PrefabLoader.ID.Guild_MemberList_View_Prefab },
        };

        public static ViewIndex currentViewIndex;
        public static View currentView;
        /// <summary>
        /// Set while a request that SwitchView(Action) started is waiting for its answer.
        /// </summary>
        public static bool waiting;
        /// <summary>
        /// What lies over the screen (dialogs, prompts, pop-ups), oldest first, each with what the
        /// back key does to it; a destroyed one compares equal to null.
        /// </summary>
        static readonly List<KeyValuePair<GameObject, Action>> _overlays = new List<KeyValuePair<GameObject, Action>>();

        public static void SwitchView(ViewIndex index, View.ViewData data = null)
        {
            waiting = false;
            View view = null;
            PrefabLoader.ID prefab;
            if (_viewPrefabs.TryGetValue(index, out prefab))
            {
                view = PrefabLoader.Load<View>(prefab);
                view.viewIdentifier = index;
                view.Setup(data);
                view.SetupTitleBar();
                if (!view.ShouldEnterScene())
                {
                    UnityEngine.Object.Destroy(view.gameObject);
                    return;
                }
            }
            if (currentView != null)
            {
                currentView.OnExit();
                currentView.OnExitDidFinish();
                UnityEngine.Object.Destroy(currentView.gameObject);
            }
            currentView = view;
            currentViewIndex = index;
            Debug.Log("[view] " + index);
            if (view != null)
            {
                view.OnEnter();
                view.OnEnterDidFinish();
            }
        }

        /// <summary>
        /// Shows the waiting state and runs the action, which sends a request; its answer ends the
        /// waiting.
        /// </summary>
        public static void SwitchView(Action action)
        {
            waiting = true;
            action();
        }

        /// <summary>
        /// Puts the overlay in front of the screen; the back key runs back while it is the newest.
        /// </summary>
        public static void Overlay(GameObject overlay, Action back)
        {
            _overlays.Add(new KeyValuePair<GameObject, Action>(overlay, back));
        }

        /// <summary>
        /// The device's back key: a playing cutscene takes it first, then the newest overlay, then
        /// the shown view.
        /// </summary>
        public static void BackPressed()
        {
            _overlays.RemoveAll(overlay => overlay.Key == null);
            if (CutsceneAnimationController.playing != null)
                CutsceneAnimationController.playing.OnBackPress();
            else if (_overlays.Count > 0)
            {
                Action back = _overlays[_overlays.Count - 1].Value;
                _overlays.RemoveAt(_overlays.Count - 1);
                back();
            }
            else if (currentView != null)
                currentView.BackPressed();
        }
    }
}
