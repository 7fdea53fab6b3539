/*
 * Shows a live video preview for one registered scene view as a WinForms control, with overlays
 * for analysis rule graphics, short text messages and a selection or hover border. Frames pushed
 * into DealVideoStreamData are optionally resized to the size given by SetVideoStreamWH and stored
 * in a YUV cache. A UI timer only invalidates the video rectangle, and the paint pass then pulls
 * the latest frame, converts it to RGB24 through the FFmpeg helper into a reused bitmap and
 * stretches it into place. StartViewControl registers a view ID and config and turns the preview
 * on through bViewEnable; StopViewControl must run before another start, and it turns the preview
 * off, releases the draw buffers and drops the rules and callbacks. m_lock_obj guards the draw
 * buffers, the message text and the rule graphics, which are touched from the UI thread, the
 * thread-pool message timer and the threads that push data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

using BIMS_GlobalSTR;
using BIMS_GlobalHelper.GHelper_WinBase;

using BIMS_ISceneControler;

using BIMS_DataCache.IYUVCache;

using BIMS_RuntimeHelper;
using BIMS_MediaAPI;

namespace BIMS_SceneControls
{
    public partial class SVControler_ViewBase : Control, ISVViewControler
    {
#region （ｖｐｑ）通道配置属性

        //（ｖｐｑ）通道的全屏标志
        private ushort ViewScreen = 0X00;
        //录像回放界面用
        private DockStyle normDock;
        //录像回放界面用
        private Point normLocation;
        //录像回放界面用
        private Size normSize;
        //录像回放界面用
        private IntPtr normParent;

#endregion

#region （ｖｐｑ）私有成员

        //同步锁
        protected readonly object m_lock_obj = new object();

        /// <summary>
        /// A negative value means no view is registered: StartViewControl refuses to start while
        /// this is zero or more, and the video paint shows the unregistered text instead of a frame
        /// while it is negative.
        /// </summary>
        protected int m_iViewID = -1;//当前视角ID

        /// <summary>
        /// Changed only through bViewEnable, whose setter starts or stops the display timer and
        /// closes the cache when the value turns false.
        /// </summary>
        protected bool m_bViewEnable = false;//当前视角视频预览开关

        /// <summary>
        /// Read by drawRuleData; the displayer is rebuilt by UpdateVideoAnalyzeRules and emptied by
        /// StopViewControl.
        /// </summary>
        protected bool m_bRuleViewEnable = true;//实时分析规则显示开关
        protected BIMS_FormControlLibrary.CustomGraphs.CustomGGraphsManager m_ruleGraphs_displayer = null;//实时分析规则数据显示器

        protected bool m_bAnalyzeViewEnable = true;//实时分析数据显示开关
        protected List<GSTR_VACoreResultModel> mAnalyzeDataList = null;//实时分析数据（表格）显示器

        protected bool m_bAlarmViewEnable = false;//报警数据显示开关

        /// <summary>
        /// Checked only when a double-click would enter full screen; leaving full screen works even
        /// when this is false.
        /// </summary>
        protected bool m_enabled_FullScreen = true;
        /// <summary>
        /// When false, OnKeyDown stops forwarding keys to onDealKeyDownEvent.
        /// </summary>
        protected bool m_enabled_ShortcutKey = true;

        protected bool m_bSVConfigViewEnable = false;
        /// <summary>
        /// Created in the constructor and filled by Copy in StartViewControl, so SVConfig hands out
        /// the same object for the life of the control.
        /// </summary>
        protected GSTR_SCENEVIEW_CONFIG m_sv_config = null;

        /// <summary>
        /// Set by UpdateVINStatus for any status other than VIN_READY; drawYuvFrame then writes red
        /// interrupted-signal text over the last frame. StopViewControl resets it.
        /// </summary>
        protected bool m_bFrameMiss = false;

        //1.6接口新增的变量

        protected int m_id = -1;
        /// <summary>
        /// When true, drawBorder paints a green border, which wins over the red hover border.
        /// </summary>
        protected bool m_bChecked = false;
        /// <summary>
        /// Set on mouse hover and cleared on mouse leave; each change repaints so drawBorder can
        /// switch the border color.
        /// </summary>
        protected bool m_bMouseHover = false;

        #endregion

#region （ｖｐｑ）视频显示方格配比与辅消息显示

        protected Rectangle m_rect_VideoDisplay;        //视频显示方格（当配比比例为０时，显示方格为此控件的窗口大小）
        protected Rectangle m_rect_NotifyDisplay;       //辅消息显示方格（当配比比例为０时，显示方格为０）
        protected int m_rate_videoDisplayRect = 1;      //视频显示方格和辅消息显示方格的配比比例
        protected int m_rate_notifyDisplay = 0;         //辅消息显示方格和视频显示方格的配比比例

#endregion

#region （ｖｐｑ）视频显示声明及实现

        //视频缓存区（去掉RGB缓存区）
        private CIYUVCache m_cache_yuv = null;

        /// <summary>
        /// True while the bitmap, the managed frame array and the unmanaged frame buffer all exist
        /// and match the cache's frame size; initYUVDraw sets it and clearYUVDraw clears it.
        /// </summary>
        private bool m_bYuvDrawInit = false;
        private int m_iYuvFrameWidth = 0;
        private int m_iYuvFrameHeight = 0;
        /// <summary>
        /// Byte count of one YUV420 frame, width * height * 3 / 2; for 352x288 that is 152064.
        /// </summary>
        private int m_iYuvFrameSize = 0;
        private Bitmap mYuvFrameBitmap = null;
        private byte[] mYuvFrameDataARR = null;
        /// <summary>
        /// Unmanaged copy of the frame handed to the FFmpeg conversion; it comes from AllocHGlobal
        /// and is released only in clearYUVDraw.
        /// </summary>
        private IntPtr mYuvFrameDataPTR = IntPtr.Zero;

        /// <summary>
        /// Target frame size set by SetVideoStreamWH; when either dimension is zero,
        /// DealVideoStreamData stores frames at their incoming size.
        /// </summary>
        private int m_dst_width = 0;
        private int m_dst_height = 0;
        private int m_dst_yuv_size = 0;
        /// <summary>
        /// Output buffer for resized frames; it is reallocated only when a larger target size needs
        /// more room, otherwise reused frame after frame.
        /// </summary>
        private byte[] m_dst_data = null;

#endregion

#region （ｖｐｑ）实时消息声明及实现

        private string m_strMessageBuff = null;                     //消息缓存区
        private readonly int iMessageMaxShowSeconds = 3;            //消息最大显示时间
        /// <summary>
        /// Created without a due time, so it stays idle until DealRealTimeMessage arms it; its
        /// callback runs on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer m_messageDisplayTimer = null;        //消息显示定时器

#endregion

#region （ｖｐｑ）回调函数

        /// <summary>
        /// Set through the public properties; StopViewControl calls the stop callback with the
        /// current view ID and then sets all five to null.
        /// </summary>
        protected CALLBACK_StopViewControl mStopViewCallback = null;
        protected CALLBACK_VideoCapture mVideoCaptureCallback = null;
        protected CALLBACK_VideoContinuousCapture mVideoContinuousCaptureCallback = null;
        protected CALLBACK_VideoRecord mVideoRecordCallback = null;
        protected CALLBACK_SetManualMode mSetManualModeCallback = null;

#endregion

#region （ｐｕｂｌｉｃ）构造函数和析构函数

        /// <summary>
        /// The default size of 352x288 is also the reference size in the font scale formulas, so
        /// text starts at its base point size.
        /// </summary>
        public SVControler_ViewBase()
        {
            InitializeComponent();

            // Kept off until bViewEnable turns true; while it is off, the video paint shows the
            // preview-off text or a message instead of a frame.
            this.timer_videoDisplay.Enabled = false;

            // Painting everything in WM_PAINT with double buffering avoids flicker from the
            // repaint on each timer tick, and ResizeRedraw repaints the whole control when its
            // size changes.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.BackColor = Color.Black;
            this.ForeColor = Color.White;

            this.Width = 352;
            this.Height = 288;
            // Same split as OnResize and set_rect_VideoNotifyDisplay: with a zero notify ratio the
            // video rectangle fills the control and the notify rectangle is empty.
            if (0 == m_rate_notifyDisplay)
            {
                m_rect_VideoDisplay = new Rectangle(0, 0, this.Width, this.Height);
                m_rect_NotifyDisplay = new Rectangle(0, 0, 0, 0);
            }
            else
            {
                float rate = m_rate_videoDisplayRect * 1.0f / (m_rate_videoDisplayRect + m_rate_notifyDisplay);
                int w1 = (int)(this.Width * rate);
                int w2 = this.Width - w1;
                m_rect_VideoDisplay = new Rectangle(0, 0, w1, this.Height);
                m_rect_NotifyDisplay = new Rectangle(w1 + 1, 0, w2, this.Height);
            }

            // These four objects are created here so that painting, message handling and
            // StartViewControl find them present; the finalizer releases the cache and the message
            // timer.
            m_cache_yuv = new CIYUVCache();
            m_ruleGraphs_displayer = new BIMS_FormControlLibrary.CustomGraphs.CustomGGraphsManager();
            m_messageDisplayTimer = new System.Threading.Timer(onMessageDisplayTimerCallback);
            m_sv_config = new GSTR_SCENEVIEW_CONFIG();
        }

        /// <summary>
        /// Runs on the finalizer thread, so it takes the same lock before disposing the message
        /// timer, clearing the rule graphics and disposing the cache.
        /// </summary>
        ~SVControler_ViewBase()
        {
            lock (m_lock_obj)
            {
                if (null != m_messageDisplayTimer)
                {
                    m_messageDisplayTimer.Dispose();
                    m_messageDisplayTimer = null;
                }
                if (null != m_ruleGraphs_displayer)
                {
                    m_ruleGraphs_displayer.ClearGGraphs();
                }
                if (null != m_cache_yuv)
                {
                    m_cache_yuv.Dispose();
                    m_cache_yuv = null;
                }
            }
        }

#endregion

        /// <summary>
        /// The default of zero for either value turns resizing off; the new size is applied from
        /// the next DealVideoStreamData call.
        /// </summary>
        public void SetVideoStreamWH(int _width = 0, int _height = 0)
        {
            m_dst_width = _width;
            m_dst_height = _height;
        }

#region （ｐｕｂｌｉｃ）重载函数

        /// <summary>
        /// The notify area is drawn first and the border last, so the border sits on top of the
        /// video; each draw call sets its own clip, and drawBorder widens it back to the whole
        /// client area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            this.draw_rect_NotifyDisplay(pe.Graphics);
            this.draw_rect_VideoDisplay(pe.Graphics);
            drawBorder(pe.Graphics);
        }

        /// <summary>
        /// The rectangles are recomputed before base.OnResize so that the repaint it triggers
        /// through ResizeRedraw already uses the new layout.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (0 == m_rate_notifyDisplay)
            {
                m_rect_VideoDisplay = new Rectangle(0, 0, this.Width, this.Height);
                m_rect_NotifyDisplay = new Rectangle(0, 0, 0, 0);
            }
            else
            {
                float rate = m_rate_videoDisplayRect * 1.0f / (m_rate_videoDisplayRect + m_rate_notifyDisplay);
                int w1 = (int)(this.Width * rate);
                int w2 = this.Width - w1;
                m_rect_VideoDisplay = new Rectangle(0, 0, w1, this.Height);
                m_rect_NotifyDisplay = new Rectangle(w1 + 1, 0, w2, this.Height);
            }
            base.OnResize(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            // Taking focus on hover lets keyboard shortcuts reach OnKeyDown without a click first.
            Focus();
            m_bMouseHover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_bMouseHover = false;
            Invalidate();
        }

#endregion

#region （ｐｒｉｖａｔｅ）绘图函数（视图显示）

        //设置显示方格比例
        protected void set_rect_VideoNotifyDisplay(int rate_video, int rate_notify)
        {
            // Stores the ratios and rebuilds both rectangles but does not repaint; the new layout
            // shows at the next paint. Example: ratios 3 and 1 on a 400-pixel-wide control give
            // rate 0.75, a 300-pixel video rectangle and a 100-pixel notify rectangle starting at
            // x = 301.
            lock (m_lock_obj)
            {
                m_rate_videoDisplayRect = rate_video;
                m_rate_notifyDisplay = rate_notify;
                if (0 == m_rate_notifyDisplay)
                {
                    m_rect_VideoDisplay = new Rectangle(0, 0, this.Width, this.Height);
                    m_rect_NotifyDisplay = new Rectangle(0, 0, 0, 0);
                }
                else
                {
                    float rate = m_rate_videoDisplayRect * 1.0f / (m_rate_videoDisplayRect + m_rate_notifyDisplay);
                    int w1 = (int)(this.Width * rate);
                    int w2 = this.Width - w1;
                    m_rect_VideoDisplay = new Rectangle(0, 0, w1, this.Height);
                    m_rect_NotifyDisplay = new Rectangle(w1 + 1, 0, w2, this.Height);
                }
            }
        }

        //视频显示方格-绘图函数
        protected void draw_rect_VideoDisplay(Graphics pe)
        {
            // Clipping keeps the clear and the centered text inside the video rectangle so they do
            // not paint over the notify area.
            pe.SetClip(m_rect_VideoDisplay);
            pe.Clear(this.BackColor);

            // The width scale compares the video rectangle with 352 pixels times the video share
            // of the ratio, and the height scale compares the control with 288 pixels. Example: at
            // 704x576 with ratios 1 and 0, rate = 704 / 352 = 2 and scale_h = 2, so the font is 16
            // * 2 = 32 points.
            float rate = m_rect_VideoDisplay.Width * 1.0f / (352 * (m_rate_videoDisplayRect * 1.0f / (m_rate_videoDisplayRect + m_rate_notifyDisplay)));
            float scale_h = (this.Height * 1.0f / 288);
            float scale = 0.67f * rate + 0.33f * scale_h;
            using (Font fnt = new Font("Courier New", 16 * scale, FontStyle.Regular))
            {
                using (StringFormat sf = new StringFormat())
                {
                    using (Brush fb = new SolidBrush(this.ForeColor))
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        // Three cases in order: with the timer off, show the message or the
                        // preview-off text; with no view registered, show the message or the
                        // unregistered text; otherwise draw the frame, then the rules, then any
                        // message on top.
                        if (!timer_videoDisplay.Enabled)
                        {
                            if (null != m_strMessageBuff)
                            {
                                this.drawMessage(pe);
                            }
                            else
                            {
                                pe.DrawString("预览关闭", fnt, fb, m_rect_VideoDisplay, sf);
                            }
                        }
                        else if (m_iViewID < 0)
                        {
                            if (null != m_strMessageBuff)
                            {
                                this.drawMessage(pe);
                            }
                            else
                            {
                                pe.DrawString("未注册场景视角", fnt, fb, m_rect_VideoDisplay, sf);
                            }
                        }
                        else
                        {
                            drawYuvFrame(pe);
                            drawRuleData(pe);
                            if (null != m_strMessageBuff)
                            {
                                this.drawMessage(pe);
                            }
                        }
                    }
                }
            }
        }

        //辅消息显示方格-绘图函数
        protected virtual void draw_rect_NotifyDisplay(Graphics pe)
        {
            // Nothing is drawn while the notify ratio is zero; otherwise the area gets placeholder
            // text, left-aligned, at a base size of 10 points scaled the same way as the video
            // text.
            if (m_rate_notifyDisplay > 0)
            {
                pe.SetClip(m_rect_NotifyDisplay);
                pe.Clear(this.BackColor);
                float rate = m_rect_NotifyDisplay.Width * 1.0f / (352 * (m_rate_notifyDisplay * 1.0f / (m_rate_videoDisplayRect + m_rate_notifyDisplay)));
                float scale_h = (this.Height * 1.0f / 288);
                float scale = 0.67f * rate + 0.33f * scale_h;
                using (Font fnt = new Font("Courier New", 10 * scale, FontStyle.Regular))
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        using (Brush fb = new SolidBrush(this.ForeColor))
                        {
                            sf.Alignment = StringAlignment.Near;
                            sf.LineAlignment = StringAlignment.Center;
                            pe.DrawString("未设置附加消息格式", fnt, fb, this.m_rect_NotifyDisplay, sf);
                        }
                    }
                }
            }
            return;
        }

#endregion

#region （ｖｐｑ）私有函数（响应属性设置）

        /// <summary>
        /// Hook for derived controls, called when the preview is switched off, after the timer
        /// stops and before the two rectangles are repainted.
        /// </summary>
        protected virtual void on_stop_view()
        {
            return;
        }

#endregion

#region （ｖｐｑ）视频显示函数实现

        /// <summary>
        /// The 3-pixel pen is drawn one pixel in from the edge with a size three pixels smaller, so
        /// the whole stroke stays inside the client area. Color priority is green when checked, red
        /// when hovered, white otherwise.
        /// </summary>
        protected virtual void drawBorder(Graphics _gh)
        {
            _gh.SetClip(this.ClientRectangle);
            if (m_bChecked)
            {
                using (Pen p = new Pen(Color.Green, 3))
                {
                    _gh.DrawRectangle(p, 1, 1, Width - 3, Height - 3);
                }
            }
            else if (m_bMouseHover)
            {
                using (Pen p = new Pen(Color.Red, 3))
                {
                    _gh.DrawRectangle(p, 1, 1, Width - 3, Height - 3);
                }
            }
            else
            {
                using (Pen p = new Pen(Color.White, 3))
                {
                    _gh.DrawRectangle(p, 1, 1, Width - 3, Height - 3);
                }
            }
        }

        //双击全屏
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // ViewScreen 0 means the normal layout and 1 means full screen; each double-click
            // switches between them.
            this.Focus();

            //非全屏->全屏显示
            if (ViewScreen == 0x00)
            {
                if (!bEnabledFullScreen) return;
                // Dock, location, size and the parent window handle are saved so the second
                // double-click can put the control back exactly where it was.
                normDock = this.Dock;
                normLocation = this.Location;
                normSize = this.Size;
                if (this.Parent != null)
                    normParent = this.Parent.Handle;
                else
                    normParent = IntPtr.Zero;
                // Dock must be cleared first, or docking would override the position and size set
                // next.
                this.Dock = DockStyle.None;              
                this.Left = 0;
                this.Top = 0;
                // Full screen uses the primary screen's full width but only its working-area
                // height.
                this.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                // The control is given a zero parent handle here, and the saved parent handle is
                // passed back when leaving full screen.
                WinBaseHelper.SetParent(this.Handle, IntPtr.Zero);
                ViewScreen = 0x01;
            }
            //全屏->平铺
            else
            {
                // The parent is restored only when one was saved; the saved layout is then
                // reapplied in the same order it was taken.
                if (IntPtr.Zero != normParent)
                    WinBaseHelper.SetParent(this.Handle, normParent);
                this.Dock = normDock;
                this.Left = normLocation.X;
                this.Top = normLocation.Y;
                this.Width = normSize.Width;
                this.Height = normSize.Height;
                
                ViewScreen = 0x00;         
            }
        }

        //设置视频预览开关
        private void onViewEnableChangeValue(bool is_view)
        {
            //关闭视频预览
            if (!is_view)
            {
                // Turning the preview off closes the cache and frees the draw buffers, so the next
                // frames rebuild both from their own size.
                if (null != m_cache_yuv)
                {
                    m_cache_yuv.YUVCache_Close();
                }

                clearYUVDraw();
            }

            // The timer is the only thing that drives frame repaints, so this line is what
            // actually starts or stops the video.
            timer_videoDisplay.Enabled = is_view;

            //预览未开启时，刷新视频预览绘图区域
            if (!is_view)
            {
                // After the hook runs, both rectangles are invalidated so the preview-off text
                // replaces the last frame.
                this.on_stop_view();
                Invalidate(m_rect_NotifyDisplay);
                Invalidate(m_rect_VideoDisplay);
            }
        }

        /// <summary>
        /// Sizes everything from the cache's current frame dimensions and does nothing once built.
        /// It is called from drawYuvFrame while the lock is held. For a 352x288 frame it allocates
        /// a 352x288 24-bit bitmap and two 152064-byte buffers.
        /// </summary>
        private void initYUVDraw()
        {
            if (!m_bYuvDrawInit)
            {
                m_iYuvFrameWidth = m_cache_yuv.YuvWidth;
                m_iYuvFrameHeight = m_cache_yuv.YuvHeight;
                m_iYuvFrameSize = (m_iYuvFrameWidth * m_iYuvFrameHeight * 3) >> 1;
                mYuvFrameBitmap = new System.Drawing.Bitmap(m_iYuvFrameWidth, m_iYuvFrameHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                mYuvFrameDataARR = new byte[m_iYuvFrameSize];
                mYuvFrameDataPTR = Marshal.AllocHGlobal(m_iYuvFrameSize);
                m_bYuvDrawInit = true;
            }
        }

        /// <summary>
        /// Called when the preview stops and when incoming frames change size, so the next paint
        /// runs initYUVDraw again with the cache's new dimensions.
        /// </summary>
        private void clearYUVDraw()
        {
            // Frames arrive on another thread: freeing waits for a paint that uses the buffers.
            lock (m_lock_obj)
            if (m_bYuvDrawInit)
            {
                m_bYuvDrawInit = false;
                if (null != mYuvFrameBitmap)
                {
                    mYuvFrameBitmap.Dispose();
                    mYuvFrameBitmap = null;
                }
                if (IntPtr.Zero != mYuvFrameDataPTR)
                {
                    Marshal.FreeHGlobal(mYuvFrameDataPTR);
                    mYuvFrameDataPTR = IntPtr.Zero;
                }
                mYuvFrameDataARR = null;
                m_iYuvFrameWidth = 0;
                m_iYuvFrameHeight = 0;
                m_iYuvFrameSize = 0;
            }
        }

        //yuv缓存区贴图（与clearYUVDraw互斥）
        protected virtual void drawYuvFrame(Graphics _gh)
        {
            // The lock spans the whole draw, so clearYUVDraw cannot free the bitmap or buffers
            // while a frame is being converted or drawn. Each early exit writes its status text
            // only when no message is waiting, because drawMessage will draw the message instead.
            float rate = m_rect_VideoDisplay.Width * 1.0f / (352 * (m_rate_videoDisplayRect * 1.0f / (m_rate_videoDisplayRect + m_rate_notifyDisplay)));
            float scale_h = (this.Height * 1.0f / 288);
            float scale = 0.67f * rate + 0.33f * scale_h;
            lock (m_lock_obj)
            using (Font fnt = new Font("Courier New", 16 * scale, FontStyle.Regular))
            {
                using (StringFormat sf = new StringFormat())
                {
                    using (Brush fb = new SolidBrush(this.ForeColor), ferr = new SolidBrush(Color.Red))
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        if (!timer_videoDisplay.Enabled)
                        {
                            if (null == m_strMessageBuff)
                            {
                                _gh.DrawString("预览关闭", fnt, fb, m_rect_VideoDisplay, sf);
                            }
                            return;
                        }
                        if (null == m_cache_yuv)
                        {
                            if (null == m_strMessageBuff)
                            {
                                _gh.DrawString("未创建视频缓存区", fnt, fb, m_rect_VideoDisplay, sf);
                            }
                            return;
                        }
                        if (!m_cache_yuv.IsInit)
                        {
                            if (null == m_strMessageBuff)
                            {
                                _gh.DrawString("视频缓冲区未初始化", fnt, fb, m_rect_VideoDisplay, sf);
                            }
                            return;
                        }
                        if (!m_bYuvDrawInit)
                        {
                            // The buffers are built lazily on the first paint after the cache has
                            // been initialized, since only then are the frame dimensions known.
                            initYUVDraw();
                        }
                        // When fetching the latest frame fails and no message is waiting, the
                        // no-data text is shown and the method returns; with a message waiting, it
                        // goes on to convert whatever the array holds.
                        if (!m_cache_yuv.YUVCache_GetLastData(mYuvFrameDataARR, m_iYuvFrameSize) && null == m_strMessageBuff)
                        {
                            if (null == m_strMessageBuff)
                            {
                                _gh.DrawString("未获取到视频数据", fnt, fb, m_rect_VideoDisplay, sf);
                            }
                            return;
                        }
                        //YUV420到RGB24
                        Marshal.Copy(mYuvFrameDataARR, 0, mYuvFrameDataPTR, m_iYuvFrameSize);
                        // The bitmap bits are locked for the whole frame so the FFmpeg call can
                        // write RGB24 pixels directly into Scan0; they must be unlocked before
                        // DrawImage uses the bitmap.
                        System.Drawing.Imaging.BitmapData tmp_bitmapData = mYuvFrameBitmap.LockBits(new Rectangle(0, 0, m_iYuvFrameWidth, m_iYuvFrameHeight), System.Drawing.Imaging.ImageLockMode.ReadWrite, mYuvFrameBitmap.PixelFormat);
                        MediaAPI_FFmpeg.YUV2RGB24_FFmpeg(mYuvFrameDataPTR, tmp_bitmapData.Scan0, m_iYuvFrameWidth, m_iYuvFrameHeight);
                        mYuvFrameBitmap.UnlockBits(tmp_bitmapData);
                        //绘制图片
                        _gh.DrawImage(mYuvFrameBitmap, m_rect_VideoDisplay, new RectangleF(0, 0, m_iYuvFrameWidth, m_iYuvFrameHeight), GraphicsUnit.Pixel);
                        // The signal-loss warning is drawn over the last frame in red instead of
                        // replacing it.
                        if (m_bFrameMiss)
                        {
                            if (null == m_strMessageBuff)
                            {
                                _gh.DrawString("视频信号中断", fnt, ferr, m_rect_VideoDisplay, sf);
                            }
                        }
                    }
                }
            }
        }

        //定时获取yuv并绘至控件
        private void timer_videoDisplay_Tick(object sender, EventArgs e)
        {
            // At the default 40 ms interval this requests about 25 repaints a second; the frame
            // itself is fetched and converted during the paint, not here.
            Invalidate(m_rect_VideoDisplay);
        }

        //规则图像显示函数
        protected virtual void drawRuleData(Graphics _gh)
        {
            // Taken under the lock because UpdateVideoAnalyzeRules clears and refills the same
            // displayer from the caller's thread.
            lock (m_lock_obj)
            {
                if ((!m_bRuleViewEnable) || (null == m_ruleGraphs_displayer))
                {
                    return;
                }
                m_ruleGraphs_displayer.DrawAllGraphs(_gh, Pens.Green, false);
            }
        }

        //定时关闭消息显示
        private void onMessageDisplayTimerCallback(object state)
        {
            // This runs on a thread-pool thread. The message is cleared under the lock so it does
            // not race with drawMessage, and the repaint is handed to the UI thread, since an
            // Invalidate from here races with a paint in progress.
            lock (m_lock_obj)
            {
                m_strMessageBuff = null;
                // BeginInvoke needs a window handle, so the repaint is skipped when none has been
                // created yet.
                if (IsHandleCreated) BeginInvoke(new MethodInvoker(delegate { Invalidate(m_rect_VideoDisplay); }));
                // Disarms the timer so it fires once per message; DealRealTimeMessage re-arms it
                // after setting a new message, so the disarm stays with the clear under the lock.
                this.m_messageDisplayTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        //消息显示函数
        protected virtual void drawMessage(Graphics _gh)
        {
            // Holding the lock keeps the timer callback from clearing the text in the middle of a
            // draw. The message uses a base size of 8 points, scaled like the other text, and is
            // centered in the video rectangle.
            lock (m_lock_obj)
            {
                if (m_strMessageBuff != null)
                {
                    float rate = m_rect_VideoDisplay.Width * 1.0f / (352 * (m_rate_videoDisplayRect * 1.0f / (m_rate_videoDisplayRect + m_rate_notifyDisplay)));
                    float scale_h = (this.Height * 1.0f / 288);
                    float scale = (0.67f * rate + 0.33f * scale_h);
                    using (Font fnt = new Font("Courier New", 8 * scale, FontStyle.Regular))
                    using (Brush b = new SolidBrush(this.ForeColor))
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        _gh.DrawString(m_strMessageBuff, fnt, b, m_rect_VideoDisplay, sf);
                    }
                }
            }
        }

#endregion

#region （ｐｕｂｌｉｃ）属性

        /// <summary>
        /// The setter acts only when the value changes, so setting the current value again neither
        /// restarts the timer nor closes the cache.
        /// </summary>
        public bool bViewEnable
        {
            get
            {
                return m_bViewEnable;
            }
            set
            {
                if (m_bViewEnable != value)
                {
                    m_bViewEnable = value;
                    this.onViewEnableChangeValue(value);
                }
            }
        }

        /// <summary>
        /// This setter and the three that follow only store the flag and repaint the video
        /// rectangle when the value changes.
        /// </summary>
        public bool bRuleViewEnable
        {
            get
            {
                return m_bRuleViewEnable;
            }
            set
            {
                if (m_bRuleViewEnable != value)
                {
                    m_bRuleViewEnable = value;
                    Invalidate(m_rect_VideoDisplay);
                }
            }
        }

        public bool bAnalyzeViewEnable
        {
            get
            {
                return m_bAnalyzeViewEnable;
            }
            set
            {
                if (m_bAnalyzeViewEnable != value)
                {
                    m_bAnalyzeViewEnable = value;
                    Invalidate(m_rect_VideoDisplay);
                }
            }
        }

        public bool bAlarmViewEnable
        {
            get
            {
                return m_bAlarmViewEnable;
            }
            set
            {
                if (m_bAlarmViewEnable != value)
                {
                    m_bAlarmViewEnable = value;
                    Invalidate(m_rect_VideoDisplay);
                }
            }
        }

        public bool bSVConfigViewEnable
        {
          get
          {
            return m_bSVConfigViewEnable;
          }
          set
          {
            if (m_bSVConfigViewEnable != value)
            {
              m_bSVConfigViewEnable = value;
              Invalidate(m_rect_VideoDisplay);
            }
          }
        }

        /// <summary>
        /// Read only when entering full screen; changing it does not restore a control that is
        /// already full screen.
        /// </summary>
        public bool bEnabledFullScreen
        {
            get
            {
                return m_enabled_FullScreen;
            }
            set
            {
                if (m_enabled_FullScreen != value)
                {
                    m_enabled_FullScreen = value;
                }
            }
        }

        public bool bEnabledShortcutKey
        {
            get
            {
                return m_enabled_ShortcutKey;
            }
            set
            {
                if (m_enabled_ShortcutKey != value)
                {
                    m_enabled_ShortcutKey = value;
                }
            }
        }

        /// <summary>
        /// Milliseconds between repaint requests of the display timer, 40 by default.
        /// </summary>
        public int mVideoInterval
        {
            get
            {
                return timer_videoDisplay.Interval;
            }
            set
            {
                if (timer_videoDisplay.Interval != value)
                {
                    timer_videoDisplay.Interval = value;
                }
            }
        }

        /// <summary>
        /// Returns -1 while no view is registered.
        /// </summary>
        public int ViewID
        {
            get
            {
                return this.m_iViewID;
            }
        }

        public GSTR_SCENEVIEW_CONFIG SVConfig
        {
          get
          {
            return this.m_sv_config;
          }
        }

  /// <summary>
  /// Called by StopViewControl with the current view ID before the preview is turned off;
  /// StopViewControl clears it afterwards.
  /// </summary>
  public BIMS_ISceneControler.CALLBACK_StopViewControl StopViewCallback
        {
            get
            {
                return mStopViewCallback;
            }
            set
            {
                mStopViewCallback = value;
            }
        }

  /// <summary>
  /// This callback and the next three are only stored and returned here; StopViewControl sets them
  /// all to null.
  /// </summary>
  public BIMS_ISceneControler.CALLBACK_VideoCapture VideoCaptureCallback
        {
            get
            {
                return mVideoCaptureCallback;
            }
            set
            {
                mVideoCaptureCallback = value;
            }
        }

  public BIMS_ISceneControler.CALLBACK_VideoContinuousCapture VideoContinuousCaptureCallback
        {
            get
            {
                return mVideoContinuousCaptureCallback;
            }
            set
            {
                mVideoContinuousCaptureCallback = value;
            }
        }

  public BIMS_ISceneControler.CALLBACK_VideoRecord VideoRecordCallback
        {
            get
            {
                return mVideoRecordCallback;
            }
            set
            {
                mVideoRecordCallback = value;
            }
        }

  public BIMS_ISceneControler.CALLBACK_SetManualMode SetManualModeCallback
        {
            get
            {
                return mSetManualModeCallback;
            }
            set
            {
                mSetManualModeCallback = value;
            }
        }

#endregion

#region （ｐｕｂｌｉｃ）扩展函数

        //开启视角控制（视频预览开关通过bViewEnable属性设置）
        public void StartViewControl(GSTR_SCENEVIEW_CONFIG sv_config, int view_id)
        {
          // Checks run in order: a null config, a negative ID, then a view still registered; the
          // last one means StopViewControl has to be called before starting again.
          if (null == sv_config)
          {
            throw new GSTR_AppException("SVControler：执行StartViewControl()函数时传入的参数sv_config为null");
          }
          if (view_id < 0)
          {
            throw new GSTR_AppException("SVControler：执行StartViewControl()函数时传入的参数view_id无效");
          }
          if (m_iViewID >= 0)
          {
            throw new GSTR_AppException("SVControler：执行StartViewControl()函数时未注销上次ViewControl");
          }

          lock (m_lock_obj)
          {
            m_iViewID = view_id;
            // The fields of the given config are copied into the control's own object instead of
            // keeping a reference to the caller's.
            this.m_sv_config.Copy(sv_config);
          }
          // Set outside the lock; the setter starts the display timer, so repaints begin with the
          // new ID already stored.
          this.bViewEnable = true;
          return;
        }

        //关闭视角控制（视频预览开关通过bViewEnable属性设置）
        public void StopViewControl()
        {
            // Does nothing when no view is registered, so calling it twice is harmless.
            if (m_iViewID < 0)
            {
                return;
            }

            if (null != this.mStopViewCallback)
            {
                // Called before anything is torn down, so the callback still sees the registered
                // ID and a running preview.
                this.mStopViewCallback(m_iViewID);
            }

            // Turning the preview off here closes the cache and frees the draw buffers before the
            // view state is reset under the lock.
            this.bViewEnable = false;
            lock (m_lock_obj)
            {
                if (null != m_ruleGraphs_displayer)
                {
                    m_ruleGraphs_displayer.ClearGGraphs();
                }
                m_iViewID = -1;
                this.mStopViewCallback = null;
                this.mVideoCaptureCallback = null;
                this.mVideoContinuousCaptureCallback = null;
                this.mVideoRecordCallback = null;
                this.mSetManualModeCallback = null;
                this.m_bFrameMiss = false;
            }
        }

        //更新实时消息
        public void DealRealTimeMessage(string _msg)
        {
            // Replaces any current message; a later message restarts the countdown so it stays up
            // for the full three seconds.
            lock (m_lock_obj)
            {
                m_strMessageBuff = _msg;
            }
            Invalidate(m_rect_VideoDisplay);
            // A due time of 3000 ms with a period of 0 makes the timer fire once, and its callback
            // clears the message.
            m_messageDisplayTimer.Change(iMessageMaxShowSeconds * 1000, 0);
        }

        public void UpdateVINStatus(GSTR_eVINSTATUS _status)
        {
            lock (m_lock_obj)
            {
                // Any status other than VIN_READY counts as lost signal.
                if (_status == GSTR_eVINSTATUS.VIN_READY)
                {
                    m_bFrameMiss = false;
                }
                else
                {
                    m_bFrameMiss = true;
                }
            }
            this.Invalidate(m_rect_VideoDisplay);
        }

        //更新视频分析规则
        public void UpdateVideoAnalyzeRules(List<GSTR_VACoreRuleModel> _rules)
        {
            // Throws when there is no displayer; otherwise old graphics are always cleared, and a
            // null list leaves the displayer empty. It does not repaint, so the new rules appear
            // on the next timer tick.
            lock (m_lock_obj)
            {
                if (null == m_ruleGraphs_displayer)
                {
                    throw new GSTR_AppException("SVControler：更新视频分析规则图形失败（未创建规则图形显示器）");
                }
              m_ruleGraphs_displayer.ClearGGraphs();

              if (null != _rules)
              {
                // Each rule is converted into a graph object and added under its position in the
                // list, from 0 to count - 1.
                int i = 0;
                foreach (GSTR_VACoreRuleModel t in _rules)
                {
                  BIMS_FormControlLibrary.CustomGraphs.CustomGGraphObject ggo
                      = new BIMS_FormControlLibrary.CustomGraphs.CustomGGraphObject();
                  RuntimeHelper.VARuleTransToGGraph(t, ggo);
                  m_ruleGraphs_displayer.AddGGrapph(i, ggo);
                  i++;
                }
              }
            }
        }

        //更新视频分析参数
        public void UpdateVideoAnalyzeParam(List<GSTR_VACoreParamModel> _param)
        {
          return;
        }

        //处理视频流数据
        public void DealVideoStreamData(byte[] data, int size, int width, int height, int type_data)
        {
            // Incoming data is treated as YUV420 with width * height * 3 / 2 bytes. When a target
            // size is set, the frame is resized into m_dst_data and width, height and size are
            // replaced, so everything after this block works on the resized frame. Example: target
            // 352x288 with a 704x576 input gives a 152064-byte frame.
            bool bConverted = false;
            if (m_dst_width > 0 && m_dst_height > 0)
            {
                m_dst_yuv_size = m_dst_width * m_dst_height * 3 >> 1;
                if (null == m_dst_data || m_dst_data.Length < m_dst_yuv_size) m_dst_data = new byte[m_dst_yuv_size];
                MediaAPI_FFmpeg.YUVResize(data, width, height, m_dst_data, m_dst_width, m_dst_height);
                bConverted = true;
                width = m_dst_width;
                height = m_dst_height;
                size = m_dst_yuv_size;
            }

          int rel = -1;
          // The cache is set up from the first frame's size and dimensions, and that frame is
          // inserted right away.
          if (!m_cache_yuv.IsInit)
          {
              if (!m_cache_yuv.YUVCache_Init(3, size, width, height))
              {
                  System.Diagnostics.Trace.TraceError("CTL_VideoChannelView：函数m_cache_yuv.YUVCache_Init()执行失败");
                  return;
              }
              rel = m_cache_yuv.YUVCache_Insert(bConverted ? m_dst_data : data, size, width, height);
          }
          else
          {
              // A change in frame dimensions closes and reopens the cache at the new size, then
              // frees the draw buffers so the next paint rebuilds them to match; if either step
              // fails, the frame is dropped after a trace message.
              if ((m_cache_yuv.YuvWidth != width) || (m_cache_yuv.YuvHeight != height))
              {
                  if (!m_cache_yuv.YUVCache_Close())
                  {
                      System.Diagnostics.Trace.TraceError("CTL_VideoChannelView：函数m_cache_yuv.YUVCache_Close()执行失败");
                      return;
                  }
                  if (!m_cache_yuv.YUVCache_Init(3, size, width, height))
                  {
                      System.Diagnostics.Trace.TraceError("CTL_VideoChannelView：函数m_cache_yuv.YUVCache_Init()执行失败");
                      return;
                  }
                  clearYUVDraw();
              }
              rel = m_cache_yuv.YUVCache_Insert(bConverted ? m_dst_data : data, size, width, height);
          }
          // A negative insert result is only traced; the frame is lost and the last stored frame
          // keeps being shown.
          if (rel < 0)
          {
              System.Diagnostics.Trace.TraceError("CTL_VideoChannelView：函数m_cache_yuv.YUVCache_Insert()执行失败");
          }
        }

        //处理视频分析结果
        public void DealVideoAnalyzeData(List<GSTR_VACoreResultModel> _results)
        {
          return;
        }

#endregion

#region （ｐｕｂｌｉｃ）响应快捷键

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handler runs first; after that, every key goes to onDealKeyDownEvent unless
            // shortcut keys are turned off.
            base.OnKeyDown(e);
            if (!m_enabled_ShortcutKey) return;
            switch (e.KeyData)
            {
                default:
                    onDealKeyDownEvent(e);
                    break;
            }
        }

        /// <summary>
        /// Hook for derived controls to handle shortcut keys; the base version does nothing.
        /// </summary>
        protected virtual void onDealKeyDownEvent(KeyEventArgs e)
        {
            return;
        }

#endregion
    }
}
