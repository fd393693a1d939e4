using System.Collections.Generic;
using UnityEngine;

namespace SoftEngine
{
    /// <summary>
    /// A screen. ViewController builds it and runs Setup, SetupTitleBar and ShouldEnterScene, then
    /// OnEnter and OnEnterDidFinish; switching away runs OnExit and OnExitDidFinish.
    /// </summary>
    public class View : MonoBehaviour
    {
        public class ViewData
        {
            public ViewIndex backViewIndex;
            readonly Dictionary<string, object> _params = new Dictionary<string, object>();

            public void setParamObject(string key, object value)
            {
                _params[key] = value;
            }

            public object getParamObject(string key)
            {
                object value;
                return _params.TryGetValue(key, out value) ? value : null;
            }
        }

        public MenuTitleBar titleBar;
        public ViewIndex viewIdentifier;
        protected ViewData viewData;
        protected string _titleName = "";

        public virtual void Setup(ViewData data = null)
        {
            viewData = data;
        }

        public virtual void SetupTitleBar()
        {
            titleBar.SetTitle(_titleName);
        }

        public virtual bool ShouldEnterScene()
        {
            return true;
        }

        /// <summary>
        /// Returns how long the entering takes, in seconds.
        /// </summary>
        public virtual float OnEnter()
        {
            return 0f;
        }

        public virtual void OnEnterDidFinish()
        {
        }

        public virtual float OnExit()
        {
            return 0f;
        }

        public virtual void OnExitDidFinish()
        {
        }

        public virtual void BackPressed()
        {
        }
    }
}
