// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): graphics, texts and buttons that
// only hold what the game's scripts set, and LoopVerticalScrollRect, a replacement of the
// third-party scroll view that makes one cell a row from a placeholder prefab.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public Image image => GetComponent<Image>() ?? gameObject.AddComponent<Image>();
    }

    public class LoopVerticalScrollRect : MonoBehaviour
    {
        public string prefabName;
        public int totalCount;

        readonly List<GameObject> m_cells = new List<GameObject>();
        Action<GameObject, int> m_updateCell;

        public void SetUpdateCellEvent(Action<GameObject, int> updateCell)
        {
            m_updateCell = updateCell;
        }

        /// <summary>Drops every cell and makes totalCount new ones.</summary>
        public void RefillCells()
        {
            foreach (var cell in m_cells) Destroy(cell);
            m_cells.Clear();
            RefreshCells();
        }

        /// <summary>Adds or drops cells to match totalCount and hands each to the update event.</summary>
        public void RefreshCells()
        {
            while (m_cells.Count > totalCount)
            {
                Destroy(m_cells[m_cells.Count - 1]);
                m_cells.RemoveAt(m_cells.Count - 1);
            }
            var prefab = m_cells.Count < totalCount ? Resources.Load<GameObject>(prefabName) : null;
            while (m_cells.Count < totalCount)
            {
                var cell = Instantiate(prefab, transform, false);
                cell.name = m_cells.Count.ToString();
                m_cells.Add(cell);
            }
            for (int i = 0; i < m_cells.Count; i++) m_updateCell?.Invoke(m_cells[i], i);
        }
    }
}
