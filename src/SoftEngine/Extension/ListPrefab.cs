using System;
using System.Collections;
using System.Collections.Generic;
using ResourcesManager;
using UnityEngine;

namespace SoftEngine.Extension
{
    /// <summary>
    /// A vertical scrolling list: one row per adapter entry, ROW_SPACING apart, shifted up by the
    /// scroll position. Rows outside the scroll area are hidden. Tapping a row calls the list view's
    /// OnItemTapped with that row's data.
    /// </summary>
    public class ListPrefab : MonoBehaviour
    {
        public const float ROW_SPACING = 122f;

        public Rect scrollAreaRect;
        public Rect canvasAreaRect;

        ListView _view;
        Action<float> _onPosition;
        PrefabLoader.ID _rowPrefab;
        float _margin;
        float _position;
        readonly List<ScrollMenuOption> _rows = new List<ScrollMenuOption>();

        public static ListPrefab Create(Transform parent, Action<float> onPosition)
        {
            var list = new GameObject("ListPrefab").AddComponent<ListPrefab>();
            list.transform.parent = parent;
            list.transform.localPosition = Vector3.zero;
            list._view = parent.GetComponent<ListView>();
            list._onPosition = onPosition;
            return list;
        }

        /// <summary>
        /// Builds the rows from rowPrefab and scrolls to position. The list is vertical (horizontal
        /// false) and LEFT aligned, margin from the area's left edge.
        /// </summary>
        public void Setup(ListViewAdapter adapter, PrefabLoader.ID rowPrefab, float position, bool horizontal, ScrollAlign align, float margin)
        {
            _rowPrefab = rowPrefab;
            _margin = margin;
            _position = position;
            Refresh(adapter);
        }

        public void Refresh(ListViewAdapter adapter)
        {
            foreach (var row in _rows)
                Destroy(row.gameObject);
            _rows.Clear();
            foreach (var item in adapter.items)
            {
                var row = PrefabLoader.Load<ScrollMenuOption>(_rowPrefab, transform);
                row.SetData(item.data);
                row.onTap = () => _view.OnItemTapped(row.data, row);
                _rows.Add(row);
            }
            RefreshScrollArea();
        }

        /// <summary>
        /// Places the rows for the scroll position and the scroll area, showing those inside it.
        /// </summary>
        public void RefreshScrollArea()
        {
            float top = -scrollAreaRect.y;
            float bottom = -(scrollAreaRect.y + scrollAreaRect.height);
            for (int i = 0; i < _rows.Count; i++)
            {
                float y = top - i * ROW_SPACING + _position;
                _rows[i].transform.localPosition = new Vector3(scrollAreaRect.x + _margin, y, 0f);
                _rows[i].gameObject.SetActive(y <= top && y - ROW_SPACING >= bottom);
            }
        }

        public void ForceTop()
        {
            _SetPosition(0f);
        }

        /// <summary>
        /// Scrolls to the position over the returned number of seconds, then calls done.
        /// </summary>
        public float GoToPosition(float position, Action done)
        {
            float duration = Mathf.Clamp(Mathf.Abs(position - _position) / 1000f, 0.1f, 0.5f);
            StartCoroutine(_Scroll(_position, position, duration, done));
            return duration;
        }

        IEnumerator _Scroll(float from, float to, float duration, Action done)
        {
            for (float elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
            {
                _SetPosition(Mathf.Lerp(from, to, elapsed / duration));
                yield return null;
            }
            _SetPosition(to);
            done();
        }

        void _SetPosition(float position)
        {
            _position = position;
            RefreshScrollArea();
            _onPosition(position);
        }
    }
}
