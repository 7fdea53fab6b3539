/*
 * Behaviour tests for the scene view controls, run end to end. Frames go in through
 * SceneView.InputVideoStream or DealVideoStreamData. Results are checked by painting the control
 * to a bitmap and sampling pixels, or by reading private fields such as m_cache_yuv. The tests
 * cover binding and unbinding grid cells of ManyScenceViewForm, registering controls with a
 * SceneView and passing rules on to them, frame size changes (one of them concurrent), the
 * signal-loss text, the hover border and the message timeout. Scene-based tests start from
 * TestHelper.NewScene, which resets the shared scene manager.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using BIMS_DataCache.IYUVCache;
using BIMS_GlobalSTR;
using BIMS_SCENE;
using Xunit;

namespace BIMS_SceneControls.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Two solid frames of different widths, 6x4 red and 8x4 blue, so switching between them
        /// changes the frame size.
        /// </summary>
        static readonly byte[] RED = TestHelper.I420(6, 4, 81, 90, 240);
        static readonly byte[] BLUE = TestHelper.I420(8, 4, 41, 240, 110);

        /// <summary>
        /// Builds a HARFS rule with GraphType 1 from two corner points given as fractions of the
        /// frame.
        /// </summary>
        static GSTR_VACoreRuleHARFS rectRule(float x0, float y0, float x1, float y1)
        {
            GSTR_VACoreRuleHARFS rule = new GSTR_VACoreRuleHARFS() { RuleID = 0, GraphType = 1 };
            rule.GraphPoints = new[] { new PointF(x0, y0), new PointF(x1, y1) };
            return rule;
        }

        /// <summary>
        /// IsInit serves as the sign that frames are reaching the control; the tests expect it
        /// false once the control stops.
        /// </summary>
        static bool isFed(SVControler_ViewBase ctl)
        {
            return ((CIYUVCache)TestHelper.Field(ctl, "m_cache_yuv")).IsInit;
        }

        [Fact]
        public void ManyViews_StartViewScan_ShowsLiveView_StopViewScan_ClosesIt()
        {
            // Views 1 and 2 of scene 1; views[1] is view 2.
            SceneView[] views = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1, 2);
            using (ManyScenceViewForm form = new ManyScenceViewForm())
            {
                form.Manager_Scenes = SceneManager.CreateInstance();
                form.curSelectedSceneID = 1;
                form.curSelectedViewID = 2;
                // The argument is the grid cell. Both cells bind to the selected view, 2.
                form.StartViewScan(1);
                form.StartViewScan(2);
                SVControler_ViewHARFS ctl1 = form.getCtlByID(1), ctl2 = form.getCtlByID(2);
                views[1].InputVideoStream(RED, RED.Length, 6, 4, 0);
                // The control caches frames at width 1024 rather than the stream's 6.
                Assert.Equal(1024, ((CIYUVCache)TestHelper.Field(ctl1, "m_cache_yuv")).YuvWidth);
                Assert.True(TestHelper.IsRed(TestHelper.Paint(ctl1).GetPixel(ctl1.Width / 2, ctl1.Height / 2)));

                // Stopping cell 2 unbinds only that cell: its ViewID becomes -1, its cache is
                // closed, and later frames of view 2 skip it. Cell 1 stays on view 2.
                form.StopViewScan(2);
                Assert.Equal(-1, ctl2.ViewID);
                Assert.False(isFed(ctl2));
                views[1].InputVideoStream(RED, RED.Length, 6, 4, 0);
                Assert.False(isFed(ctl2));
                Assert.Equal(2, ctl1.ViewID);

                // Restarting binds the cell to the selected view again.
                form.StartViewScan(2);
                Assert.Equal(2, ctl2.ViewID);

                //关闭窗口即注销各方格
                form.Dispose();
                // After Dispose the cells no longer receive frames and are dropped from the static
                // ctl_id_Dic. The using block then disposes the form a second time.
                views[1].InputVideoStream(RED, RED.Length, 6, 4, 0);
                Assert.False(isFed(ctl1));
                Assert.False(ManyScenceViewForm.ctl_id_Dic.ContainsKey(ctl2));
            }
        }

        [Fact]
        public void ManyViews_StopViewScan_AfterPageDown_StopsCell_AndRebinds()
        {
            SceneView[] views = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1, 2);
            using (ManyScenceViewForm form = new ManyScenceViewForm())
            {
                form.Manager_Scenes = SceneManager.CreateInstance();
                form.curSelectedSceneID = 1;
                form.curSelectedViewID = 1;
                // Cell 3 starts on view 1, and PageDown moves it on to view 2.
                form.StartViewScan(3);
                SVControler_ViewHARFS ctl = form.getCtlByID(3);
                TestHelper.Call(ctl, "OnKeyDown", new KeyEventArgs(Keys.PageDown));
                Assert.Equal(2, ctl.ViewID);

                // Stop unbinds the view the cell shows now (2), not the one it started on, so a
                // frame for view 2 no longer reaches it.
                form.StopViewScan(3);
                Assert.Equal(-1, ctl.ViewID);
                views[1].InputVideoStream(RED, RED.Length, 6, 4, 0);
                Assert.False(isFed(ctl));
                // A restart uses curSelectedViewID again, not the view reached by PageDown.
                form.StartViewScan(3);
                Assert.Equal(1, ctl.ViewID);
            }
        }

        [Fact]
        public void SceneView_RegisterHandsRules_SetRuleReachesControls_StopLeavesView()
        {
            SceneView view = TestHelper.NewScene(2, GSTR_eVACoreRuleType.bHARFS, 5)[0];
            List<GSTR_VACoreRuleModel> raised = null;
            // SetVACoreRule passes the new rule list on through Event_UpdateVARule.
            view.Event_UpdateVARule += delegate(GSTR_SCENEVIEW_CONFIG c, List<GSTR_VACoreRuleModel> l) { raised = l; };
            Assert.True(view.SetVACoreRule(new List<GSTR_VACoreRuleModel> { rectRule(0, 0, 1, 1) }));
            Assert.Single(raised);

            using (SVControler_ViewHARFS a = new SVControler_ViewHARFS())
            using (SVControler_ViewHARFS b = new SVControler_ViewHARFS())
            {
                // Each registration takes its own ID from ApplySVControlerID.
                int idA = view.ApplySVControlerID(), idB = view.ApplySVControlerID();
                Assert.NotEqual(idA, idB);
                view.RegisterSVControler(idA, a);
                view.RegisterSVControler(idB, b);
                // Registering binds the control to the view: it takes the view and scene IDs and a
                // StopViewCallback.
                Assert.Equal(5, a.ViewID);
                Assert.Equal(2, a.SVConfig.SceneID);
                Assert.NotNull(a.StopViewCallback);

                // Rules set after registration reach every registered control, so b's graph
                // manager now holds both.
                view.SetVACoreRule(new List<GSTR_VACoreRuleModel> { rectRule(0, 0, 1, 1), rectRule(0, 0, 0.5f, 0.5f) });
                Assert.Equal(2, ((BIMS_FormControlLibrary.CustomGraphs.CustomGGraphsManager)TestHelper.Field(b, "m_ruleGraphs_displayer")).GGraphNum);
                List<GSTR_VACoreRuleModel> seek = new List<GSTR_VACoreRuleModel>();
                // SeekVACoreRules fills the list with copies: changing seek[0] leaves the view's
                // rule at RuleID 0.
                Assert.True(view.SeekVACoreRules(seek));
                seek[0].RuleID = 9;
                List<GSTR_VACoreRuleModel> again = new List<GSTR_VACoreRuleModel>();
                view.SeekVACoreRules(again);
                Assert.Equal(0, again[0].RuleID);

                // A control can leave through DeregisterSVControler on the view or through
                // StopViewControl on itself. Either way it receives no further frames.
                view.DeregisterSVControler(idA);
                Assert.Equal(-1, a.ViewID);
                b.StopViewControl();
                view.InputVideoStream(RED, RED.Length, 6, 4, 0);
                Assert.False(isFed(a));
                Assert.False(isFed(b));
                // A stopped control can register again under a fresh ID.
                view.RegisterSVControler(view.ApplySVControlerID(), b);
                Assert.Equal(5, b.ViewID);
            }
        }

        [Fact]
        public void ViewControl_DrawsFrame_WithRulesInGreen()
        {
            SceneView view = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1)[0];
            // One rule covering the middle half of the frame in each direction.
            view.SetVACoreRule(new List<GSTR_VACoreRuleModel> { rectRule(0.25f, 0.25f, 0.75f, 0.75f) });
            using (SVControler_ViewHARFS ctl = new SVControler_ViewHARFS())
            {
                view.RegisterSVControler(view.ApplySVControlerID(), ctl);
                view.InputVideoStream(RED, RED.Length, 6, 4, 0);
                Bitmap bmp = TestHelper.Paint(ctl);
                // The point away from the rule shows the red frame, and the points on the rule's
                // outline are green.
                Assert.True(TestHelper.IsRed(bmp.GetPixel(176, 100)));
                Assert.True(TestHelper.IsGreen(bmp.GetPixel(88, 144)));
                Assert.True(TestHelper.IsGreen(bmp.GetPixel(176, 216)));

                // With bRuleViewEnable off the rule is not drawn, and the same point shows the
                // frame.
                ctl.bRuleViewEnable = false;
                Assert.True(TestHelper.IsRed(TestHelper.Paint(ctl).GetPixel(88, 144)));
            }
        }

        [Fact]
        public void ViewControl_TakesNewFrameSize_AndResizesToStreamWH()
        {
            using (SVControler_ViewHARFS ctl = new SVControler_ViewHARFS())
            {
                // Started directly with a config, without a SceneView.
                ctl.StartViewControl(new GSTR_SCENEVIEW_CONFIG() { SceneID = 1, ViewID = 1 }, 1);
                ctl.DealVideoStreamData(RED, RED.Length, 6, 4, 0);
                Assert.True(TestHelper.IsRed(TestHelper.Paint(ctl).GetPixel(176, 144)));
                // An 8-wide frame that follows a 6-wide one is taken and drawn, even though the
                // plain cache refuses a new size.
                ctl.DealVideoStreamData(BLUE, BLUE.Length, 8, 4, 0);
                Color c = TestHelper.Paint(ctl).GetPixel(176, 144);
                Assert.True(c.B > 230 && c.R < 30);

                //帧尺寸在另一线程中改变时绘图
                bool done = false;
                // The feeder alternates 6- and 8-wide frames while the test thread paints 200
                // times. The test passes if painting never throws while the size keeps changing.
                Thread feeder = new Thread(() => { for (int i = 0; !done; i++) ctl.DealVideoStreamData(i % 2 == 0 ? RED : BLUE, i % 2 == 0 ? RED.Length : BLUE.Length, i % 2 == 0 ? 6 : 8, 4, 0); });
                feeder.Start();
                try { for (int i = 0; i < 200; i++) TestHelper.Paint(ctl).Dispose(); }
                finally { done = true; feeder.Join(); }

                // After SetVideoStreamWH, frames are cached 32 wide whatever the input size.
                ctl.SetVideoStreamWH(32, 18);
                ctl.DealVideoStreamData(RED, RED.Length, 6, 4, 0);
                Assert.Equal(32, ((CIYUVCache)TestHelper.Field(ctl, "m_cache_yuv")).YuvWidth);
                Assert.True(TestHelper.IsRed(TestHelper.Paint(ctl).GetPixel(176, 144)));
            }
        }

        /// <summary>
        /// Counts the red pixels in r by checking each one.
        /// </summary>
        static int redPixels(Bitmap bmp, Rectangle r)
        {
            int n = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (TestHelper.IsRed(bmp.GetPixel(x, y))) n++;
            return n;
        }

        [Fact]
        public void ViewControl_SignalLossText_AndHoverBorder()
        {
            using (SVControler_ViewHARFS ctl = new SVControler_ViewHARFS())
            {
                ctl.StartViewControl(new GSTR_SCENEVIEW_CONFIG() { SceneID = 1, ViewID = 1 }, 1);
                ctl.DealVideoStreamData(BLUE, BLUE.Length, 8, 4, 0);
                // The middle band where the signal-loss text appears; the blue frame puts no red
                // there.
                Rectangle middle = new Rectangle(40, 100, 272, 88);
                Assert.Equal(0, redPixels(TestHelper.Paint(ctl), middle));
                ctl.UpdateVINStatus(GSTR_eVINSTATUS.VIN_SIGNAL_LOST);
                // VIN_SIGNAL_LOST draws red text over the frame, and VIN_READY removes it.
                Assert.True(redPixels(TestHelper.Paint(ctl), middle) > 50);
                ctl.UpdateVINStatus(GSTR_eVINSTATUS.VIN_READY);
                Assert.Equal(0, redPixels(TestHelper.Paint(ctl), middle));

                // The border at (1,1) is white by default and turns red on hover.
                Assert.Equal(Color.White.ToArgb(), TestHelper.Paint(ctl).GetPixel(1, 1).ToArgb());
                TestHelper.Call(ctl, "OnMouseHover", System.EventArgs.Empty);
                Assert.True(TestHelper.IsRed(TestHelper.Paint(ctl).GetPixel(1, 1)));
            }
        }

        [Fact]
        public void ViewControl_Message_Lasts3sFromTheLatest()
        {
            using (SVControler_ViewHARFS ctl = new SVControler_ViewHARFS())
            {
                // Timeline: the first message at 0 s, the second at 2 s. At 4 s the second is
                // still held (2 s old); at 5.5 s it is cleared (3.5 s old). So the 3 s run from
                // the latest message, not the first.
                ctl.DealRealTimeMessage("第一条");
                Thread.Sleep(2000);
                ctl.DealRealTimeMessage("第二条");
                Thread.Sleep(2000);
                Assert.Equal("第二条", TestHelper.Field(ctl, "m_strMessageBuff"));
                Thread.Sleep(1500);
                Assert.Null(TestHelper.Field(ctl, "m_strMessageBuff"));
            }
        }
    }
}
