/*
 * Stores rule graphs by ID, in a fixed range, in ascending ID order. It also tracks at most one
 * active ID. Callers check or fetch a free ID and then add, update or remove graphs by that ID.
 * Drawing iterates in ID order, and highlights the active graph and labels each graph with its ID.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BIMS_FormControlLibrary.CustomGraphs
{
    /// <summary>
    /// 按编号管理规则图形
    /// </summary>
    public class CustomGGraphsManager
    {
        public const int MaxGGraphNum = 16;     //图形编号为0~MaxGGraphNum-1

        /// <summary>
        /// A SortedDictionary makes iteration, and so drawing order, run in ascending ID order.
        /// </summary>
        private readonly SortedDictionary<int, CustomGGraphObject> m_graphs = new SortedDictionary<int, CustomGGraphObject>();
        private int m_iActiveGGraphID = -1;

        public int GGraphNum
        {
            get { return m_graphs.Count; }
        }

        public int ActiveGGraphID
        {
            get { return m_iActiveGGraphID; }
        }

        public CustomGGraphObject this[int _id]
        {
            get { return m_graphs[_id]; }
        }

        /// <summary>
        /// Fails when the ID is out of range or already taken. The object is stored as given, not
        /// copied.
        /// </summary>
        public bool AddGGrapph(int _id, CustomGGraphObject _graph)
        {
            if (!IsFreeGGraphID(_id))
            {
                return false;
            }
            m_graphs.Add(_id, _graph);
            return true;
        }

        /// <summary>
        /// Only replaces an existing ID. It never adds one, and it does not change which ID is
        /// active.
        /// </summary>
        public bool UpdateGGrapph(int _id, CustomGGraphObject _graph)
        {
            if (!m_graphs.ContainsKey(_id))
            {
                return false;
            }
            m_graphs[_id] = _graph;
            return true;
        }

        public bool RemoveGGraph(int _id)
        {
            // The active mark is cleared before removal, so it never points at a missing graph.
            if (m_iActiveGGraphID == _id)
            {
                m_iActiveGGraphID = -1;
            }
            return m_graphs.Remove(_id);
        }

        public void ClearGGraphs()
        {
            m_graphs.Clear();
            m_iActiveGGraphID = -1;
        }

        /// <summary>
        /// Valid IDs run from 0 to 15. A negative ID or 16 is never free.
        /// </summary>
        public bool IsFreeGGraphID(int _id)
        {
            return _id >= 0 && _id < MaxGGraphNum && !m_graphs.ContainsKey(_id);
        }

        //从0开始最小的空闲编号，已满返回-1
        public int GetFreeGGraphID()
        {
            // Returns the smallest free ID. If IDs 0, 1 and 3 are taken, the result is 2. If all
            // 16 are taken, it returns -1.
            for (int i = 0; i < MaxGGraphNum; i++)
            {
                if (!m_graphs.ContainsKey(i))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool SetActiveGGraph(int _id, bool _bActive)
        {
            // Activation requires an existing ID. Deactivation only clears the mark when _id is
            // the current active ID, and returns true even when nothing changed.
            if (_bActive)
            {
                if (!m_graphs.ContainsKey(_id))
                {
                    return false;
                }
                m_iActiveGGraphID = _id;
            }
            else if (m_iActiveGGraphID == _id)
            {
                m_iActiveGGraphID = -1;
            }
            return true;
        }

        //在_gh的可见裁剪区内绘制所有图形，激活的图形加粗红色显示
        public void DrawAllGraphs(Graphics _gh, Pen _pen, bool _bDrawID)
        {
            RectangleF rect = _gh.VisibleClipBounds;
            // The active pen is 2 px wider than the given pen. The pen, font and brush are created
            // and disposed on every call.
            using (Pen activePen = new Pen(Color.Red, _pen.Width + 2))
            using (Font fnt = new Font("Courier New", 10))
            using (Brush fb = new SolidBrush(_pen.Color))
            {
                foreach (KeyValuePair<int, CustomGGraphObject> pair in m_graphs)
                {
                    // The indexer throws for an ID that is not stored, so callers should check
                    // before fetching.
                    pair.Value.Draw(_gh, pair.Key == m_iActiveGGraphID ? activePen : _pen, rect);
                    if (_bDrawID && pair.Value.Points.Count > 0)
                    {
                        // The ID label sits at the graph's first vertex, and graphs without points
                        // get no label.
                        _gh.DrawString(pair.Key.ToString(), fnt, fb, rect.X + pair.Value.Points[0].X * rect.Width, rect.Y + pair.Value.Points[0].Y * rect.Height);
                    }
                }
            }
        }
    }
}
