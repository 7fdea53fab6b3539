/*
 * A WinForms control that repaints on a 40 ms timer while video display is on. Each paint shows
 * the newest frame from a CIYUVCache, the manager's graphs and the graph being edited on top.
 * Mouse handlers build a rectangle by press, drag and release, or a polygon by left clicks closed
 * with a right click. Points are stored normalized to 0~1 of the client area, and completed graphs
 * can be edited by dragging a vertex. m_activeGraph and m_iDragVertex carry the state shared
 * between the mouse handlers and painting.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using BIMS_DataCache.IYUVCache;
using BIMS_MediaAPI;

namespace BIMS_FormControlLibrary.CustomGraphs
{
    /// <summary>
    /// 规则绘制控件：显示缓存区的最新视频帧、图形管理器中的图形与正在绘制的图形；
    /// 矩形按下拖动松开绘制，多边形左键加顶点、右键（至少3点）完成，已完成的图形可拖动顶点修改
    /// </summary>
    public class CTL_RuleGraphsDraw : Control
    {
        /// <summary>
        /// The tolerance is measured in pixels on each axis, so a click within 6 px horizontally
        /// and vertically of a vertex selects it.
        /// </summary>
        private const int iVertexHitPixels = 6;     //拖动顶点时的命中范围

        private readonly Timer m_timer_videoDisplay = new Timer();
        private readonly CustomGGraphsManager m_ggraphManager = new CustomGGraphsManager();
        private CustomGGraphObject m_activeGraph = null;    //正在绘制或修改的图形
        private int m_iDragVertex = -1;                     //正在拖动的顶点
        private bool m_bVideoDisplay = false;

        private byte[] m_yuvData = null;
        private Bitmap m_frameBitmap = null;

        public CTL_RuleGraphsDraw()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // 40 ms gives about 25 repaints per second. The timer only invalidates the control,
            // and the frame is fetched during painting.
            m_timer_videoDisplay.Interval = 40;
            m_timer_videoDisplay.Tick += delegate(object sender, EventArgs e) { Invalidate(); };
        }

        public CIYUVCache _IYUVCache { get; set; }
        public bool bDrawGGraphsManager { get; set; }
        public bool bGraphDrawOrModifyEnable { get; set; }
        public Keys DownKey { get; set; }

        /// <summary>
        /// Turning display on also starts the timer, and turning it off stops it. In both cases the
        /// control repaints once immediately.
        /// </summary>
        public bool bVideoDisplay
        {
            get { return m_bVideoDisplay; }
            set
            {
                m_bVideoDisplay = value;
                m_timer_videoDisplay.Enabled = value;
                Invalidate();
            }
        }

        public CustomGGraphsManager GGraphManager
        {
            get { return m_ggraphManager; }
        }

        public CustomGGraphObject ActiveGraph
        {
            get { return m_activeGraph; }
        }

        public CustomGGraphObject ActiveGGraph
        {
            get { return m_activeGraph; }
        }

        /// <summary>
        /// Drops the graph being edited and every graph in the manager.
        /// </summary>
        public void InitControl()
        {
            ClearAllRuleGraphDraw();
            m_ggraphManager.ClearGGraphs();
        }

        //开始绘制新图形；正在绘制且已有顶点时不允许
        public bool StartRuleGraphDraw(eCustomGraphDrawType _type)
        {
            if (_type == eCustomGraphDrawType.bNULL || !bGraphDrawOrModifyEnable)
            {
                return false;
            }
            // A new graph can replace one that is still being drawn only if that one has no points
            // yet. Completed graphs may always be replaced.
            if (null != m_activeGraph && m_activeGraph.GraphStatus == eCustomGraphStatus.bDrawing && m_activeGraph.Points.Count > 0)
            {
                return false;
            }
            // A new graph starts in the drawing state with no points.
            m_activeGraph = new CustomGGraphObject();
            m_activeGraph.GraphType = _type;
            m_iDragVertex = -1;
            Invalidate();
            return true;
        }

        public bool CancelRuleGraphDraw()
        {
            if (null == m_activeGraph)
            {
                return false;
            }
            ClearAllRuleGraphDraw();
            return true;
        }

        public void ClearAllRuleGraphDraw()
        {
            m_activeGraph = null;
            m_iDragVertex = -1;
            Invalidate();
        }

        //取图形管理器中图形的副本进行修改
        public bool SetActiveGGraph(int _id)
        {
            if (!m_ggraphManager.SetActiveGGraph(_id, true))
            {
                return false;
            }
            // Editing works on a copy, so the manager's graph stays unchanged until it is
            // replaced, for example through UpdateGGrapph. The manager also marks this ID as
            // active, so it is drawn in red.
            m_activeGraph = new CustomGGraphObject(m_ggraphManager[_id]);
            m_iDragVertex = -1;
            Invalidate();
            return true;
        }

        private PointF toGraphPoint(Point _pt)
        {
            // Clamps the point into the client area and divides by the size, using at least 1 to
            // avoid division by zero. With width 640, X 320 becomes 0.5 and X -5 becomes 0.
            float x = Math.Max(0, Math.Min(_pt.X, ClientSize.Width)) * 1.0f / Math.Max(1, ClientSize.Width);
            float y = Math.Max(0, Math.Min(_pt.Y, ClientSize.Height)) * 1.0f / Math.Max(1, ClientSize.Height);
            return new PointF(x, y);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!bGraphDrawOrModifyEnable || null == m_activeGraph)
            {
                return;
            }
            PointF pt = toGraphPoint(e.Location);
            // On a completed graph, a press only picks the first vertex within range for dragging.
            // It never adds points.
            if (m_activeGraph.GraphStatus == eCustomGraphStatus.bCompleted)
            {
                //修改：按下已完成图形的顶点
                for (int i = 0; i < m_activeGraph.Points.Count; i++)
                {
                    // The normalized difference is scaled back to pixels. At width 640, a gap of
                    // 0.005 is 3.2 px, which is within range.
                    if (Math.Abs(m_activeGraph.Points[i].X - pt.X) * ClientSize.Width <= iVertexHitPixels
                        && Math.Abs(m_activeGraph.Points[i].Y - pt.Y) * ClientSize.Height <= iVertexHitPixels)
                    {
                        m_iDragVertex = i;
                        break;
                    }
                }
                return;
            }
            if (m_activeGraph.GraphType == eCustomGraphDrawType.bRectangle)
            {
                // A rectangle starts as two identical corners. Corner 1 then follows the mouse
                // while the button is held.
                if (e.Button == MouseButtons.Left && m_activeGraph.Points.Count == 0)
                {
                    m_activeGraph.Points.Add(pt);
                    m_activeGraph.Points.Add(pt);
                    m_iDragVertex = 1;
                }
            }
            else if (m_activeGraph.GraphType == eCustomGraphDrawType.bPolygon)
            {
                // Polygon vertices are added on click, not by dragging, so polygon drawing never
                // sets m_iDragVertex.
                if (e.Button == MouseButtons.Left)
                {
                    m_activeGraph.Points.Add(pt);
                }
                else if (e.Button == MouseButtons.Right && m_activeGraph.Points.Count >= 3)
                {
                    // A right click with fewer than 3 points is ignored, and the polygon stays in
                    // the drawing state.
                    m_activeGraph.GraphStatus = eCustomGraphStatus.bCompleted;
                }
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The index is checked against the point count so that a stale drag index cannot write
            // outside the list.
            if (null != m_activeGraph && m_iDragVertex >= 0 && m_iDragVertex < m_activeGraph.Points.Count)
            {
                m_activeGraph.Points[m_iDragVertex] = toGraphPoint(e.Location);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releases that did not start a drag are ignored, which includes every click while
            // drawing a polygon.
            if (null == m_activeGraph || m_iDragVertex < 0)
            {
                return;
            }
            m_iDragVertex = -1;
            // A release with zero size clears the points, so the next press starts the rectangle
            // again. Any other release completes it.
            if (m_activeGraph.GraphType == eCustomGraphDrawType.bRectangle && m_activeGraph.GraphStatus == eCustomGraphStatus.bDrawing)
            {
                //松开时两点重合则重新开始
                if (m_activeGraph.Points[0] == m_activeGraph.Points[1])
                    m_activeGraph.Points.Clear();
                else
                    m_activeGraph.GraphStatus = eCustomGraphStatus.bCompleted;
            }
            // After editing a completed graph, only the drag ends. The graph keeps its completed
            // state.
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics gh = pe.Graphics;
            // Clipping to the client rectangle makes VisibleClipBounds equal that rectangle.
            // Graphs are then mapped onto the same area that the frame is stretched over.
            gh.SetClip(this.ClientRectangle);
            gh.Clear(this.BackColor);
            if (m_bVideoDisplay)
            {
                drawVideoFrame(gh);
            }
            if (bDrawGGraphsManager)
            {
                // Saved graphs are drawn in green with their IDs, and the graph being edited is
                // drawn in yellow on top.
                m_ggraphManager.DrawAllGraphs(gh, Pens.Green, true);
            }
            if (null != m_activeGraph)
            {
                using (Pen p = new Pen(Color.Yellow, 2))
                {
                    m_activeGraph.Draw(gh, p, gh.VisibleClipBounds);
                }
            }
        }

        private void drawVideoFrame(Graphics _gh)
        {
            // The property is read once into a local, so a change during painting does not affect
            // this frame.
            CIYUVCache cache = _IYUVCache;
            if (null == cache || !cache.IsInit)
            {
                return;
            }
            int w = cache.YuvWidth;
            int h = cache.YuvHeight;
            // Computes the 4:2:0 frame size of 1.5 bytes per pixel. For 640×360 that is 345600
            // bytes.
            int size = (w * h * 3) >> 1;
            // The bitmap and the YUV buffer are reallocated only when the cache's dimensions
            // change, and the old bitmap is disposed first.
            if (null == m_frameBitmap || m_frameBitmap.Width != w || m_frameBitmap.Height != h)
            {
                if (null != m_frameBitmap) m_frameBitmap.Dispose();
                m_frameBitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);
                m_yuvData = new byte[size];
            }
            // Returns without drawing when the cache has no frame yet, or when its frame size
            // exceeds the computed buffer.
            if (!cache.YUVCache_GetLastData(m_yuvData, size))
            {
                return;
            }
            // The YUV buffer is pinned so its address stays fixed while the native converter reads
            // it.
            GCHandle hData = GCHandle.Alloc(m_yuvData, GCHandleType.Pinned);
            BitmapData bmpData = m_frameBitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            try
            {
                // Passes the pinned YUV address and the locked bitmap's Scan0 to the converter,
                // with the width and height.
                MediaAPI_FFmpeg.YUV2RGB24_FFmpeg(hData.AddrOfPinnedObject(), bmpData.Scan0, w, h);
            }
            finally
            {
                // The bits are unlocked and the pin is freed even if the conversion throws.
                m_frameBitmap.UnlockBits(bmpData);
                hData.Free();
            }
            // The frame is stretched to fill the whole client area, matching the normalized point
            // mapping.
            _gh.DrawImage(m_frameBitmap, this.ClientRectangle);
        }

        /// <summary>
        /// The timer and the cached bitmap are owned here, so they are released with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_timer_videoDisplay.Dispose();
                if (null != m_frameBitmap) m_frameBitmap.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
