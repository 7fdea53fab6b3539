/*
 * Tests the HARFS view controller after it is registered on a scene view, so it receives the
 * view's rules. Keys go straight to OnKeyDown, which calls the host callbacks SetHARFSAssessment
 * and SetSmileScore; the resulting status text is read from the private m_strMessageBuff. Other
 * tests check the side panel's painted pixels, the smile-score labels, the text template and
 * PageUp/PageDown switching between views.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BIMS_GlobalSTR;
using BIMS_SCENE;
using Xunit;

namespace BIMS_SceneControls.Tests
{
    //测试配置（App.config）：iAbilityList=21（举手、微笑、点头），i_SmileScoreShowType=1
    public class HARFSTests
    {
        static SVControler_ViewHARFS boundControl(SceneView view)
        {
            SVControler_ViewHARFS ctl = new SVControler_ViewHARFS();
            // Registration starts the controller and gives it a copy of the view's current rules.
            view.RegisterSVControler(view.ApplySVControlerID(), ctl);
            return ctl;
        }

        static void key(Control ctl, Keys k)
        {
            TestHelper.Call(ctl, "OnKeyDown", new KeyEventArgs(k));
        }

        static string message(Control ctl)
        {
            return (string)TestHelper.Field(ctl, "m_strMessageBuff");
        }

        static List<GSTR_VACoreRuleModel> oneRule()
        {
            // One rule spanning (0,0) to (1,1), so the controller has a rule frame.
            return new List<GSTR_VACoreRuleModel> { new GSTR_VACoreRuleHARFS() { RuleID = 0, GraphType = 1, GraphPoints = new[] { new PointF(0, 0), new PointF(1, 1) } } };
        }

        [Fact]
        public void Keys_CallHostCallbacks_AndCtrlAltMSwitchesControl()
        {
            SceneView view = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1)[0];
            view.SetVACoreRule(oneRule());
            using (SVControler_ViewHARFS ctl = boundControl(view))
            {
                List<int> status = new List<int>();
                List<string> scores = new List<string>();
                bool answer = true;
                ctl.SetHARFSAssessment = delegate(int s) { status.Add(s); return answer; };
                ctl.SetSmileScore = delegate(int tens, int units) { scores.Add(tens + "+" + units); };
                ctl.UpdateEmployeeInfo("E01", "张三");

                // A successful E leaves no message and reports status 1; L reports 0.
                key(ctl, Keys.E);
                Assert.Null(message(ctl));
                key(ctl, Keys.L);
                Assert.Equal(new[] { 1, 0 }, status);
                answer = false;
                key(ctl, Keys.E);
                // A false return from the callback is reported, but the callback was still called,
                // so status now holds three entries.
                Assert.Equal("设置考核状态失败：回调函数返回false", message(ctl));

                // Digits pair up as tens then units: 7,5 gives (70, 5) and 3,0 gives (30, 0).
                key(ctl, Keys.NumPad7);
                key(ctl, Keys.NumPad5);
                key(ctl, Keys.NumPad3);
                key(ctl, Keys.NumPad0);
                Assert.Equal(new[] { "70+5", "30+0" }, scores);

                // Ctrl+Alt+M toggles control off and then back on.
                key(ctl, Keys.M | Keys.Control | Keys.Alt);
                Assert.Equal("禁用控制", message(ctl));
                key(ctl, Keys.E);
                Assert.Equal("设置考核状态失败：未启用快捷键(Ctrl+M)", message(ctl));
                // While control is off, E does not reach the callback, so the count stays 3.
                Assert.Equal(3, status.Count);
                key(ctl, Keys.M | Keys.Control | Keys.Alt);
                Assert.Equal("启用控制", message(ctl));
            }
        }

        [Fact]
        public void KeyE_ReportsMissingRules_Employee_AndCallback()
        {
            SceneView view = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1)[0];
            using (SVControler_ViewHARFS ctl = boundControl(view))
            {
                // The checks run in order: callback, then rule frame, then employee info.
                key(ctl, Keys.E);
                Assert.Equal("设置考核状态失败：未注册回调函数", message(ctl));
                ctl.SetHARFSAssessment = delegate(int s) { return true; };
                key(ctl, Keys.E);
                Assert.Equal("设置考核状态失败：未设置规则框", message(ctl));
                view.SetVACoreRule(oneRule());
                key(ctl, Keys.E);
                Assert.Equal("设置考核状态失败：未设置员工信息", message(ctl));
            }
        }

        [Fact]
        public void Panel_OpensAtOnce_AndShowsEmployeeScoresAndSpeech()
        {
            SceneView view = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1)[0];
            using (SVControler_ViewHARFS ctl = boundControl(view))
            {
                // The side panel area; an employee update is expected to invalidate part of it at
                // once.
                Rectangle notify = new Rectangle(265, 0, 88, 288);
                List<Rectangle> invalidated = new List<Rectangle>();
                ctl.CreateControl();
                ctl.Invalidated += delegate(object s, InvalidateEventArgs e) { invalidated.Add(e.InvalidRect); };
                ctl.UpdateEmployeeInfo("E01", "张三");
                Assert.Contains(invalidated, r => r.IntersectsWith(notify));

                ctl.UpdateAssessmentStatus(1);
                ctl.UpdateRealTimeScore(85, 1, 2, 3, 4);
                ctl.UpdateASRResult("你好");
                // The same speech text sent twice is expected to appear once.
                ctl.UpdateASRResult("你好");
                ctl.UpdateAssessResult(0, new GSTR_VACoreResultHARFS() { iSmileScore = -1, iHandupScore = 5, iNodScore = 6 }, 2, 1);

                // Expected panel text: the smile line reads 优秀 although the result's iSmileScore
                // is -1, and 举手 and 点头 show 5 and 6.
                string expected = "============\n工号:E01\n姓名:张三\n累计:2\n状态:考核\n============\n" +
                    "微笑:优秀\n举手:5\n点头:6\n语音:\n     你好\n\n============";
                using (Bitmap shown = TestHelper.Paint(ctl))
                using (Bitmap want = new Bitmap(ctl.Width, ctl.Height))
                using (Graphics g = Graphics.FromImage(want))
                using (Font font = new Font("Courier New", 8))
                using (StringFormat sf = new StringFormat() { LineAlignment = StringAlignment.Center })
                {
                    g.SetClip(notify);
                    g.Clear(Color.Black);
                    g.DrawString(expected, font, Brushes.White, notify, sf);
                    // Compares x 265 to 346 and y 4 to 283 against the same text drawn in Courier
                    // New 8, white on black, vertically centred.
                    for (int x = notify.Left; x < 347; x++)
                        for (int y = 4; y < 284; y++)
                            Assert.Equal(want.GetPixel(x, y), shown.GetPixel(x, y));
                }
            }
        }

        [Fact]
        public void SmileScore_ShowsLabelOfItsRange_OrNumberByConfig()
        {
            using (SVControler_ViewHARFS ctl = new SVControler_ViewHARFS())
            {
                int[] scores = { 59, 60, 80, 101 };
                // The default ranges 0-59, 60-79 and 80-100 give the three labels; 101 lies in
                // none and gives 0.
                object[] labels = { "一般", "良好", "优秀", 0 };
                for (int i = 0; i < scores.Length; i++)
                {
                    ctl.UpdateAssessResult(0, new GSTR_VACoreResultHARFS() { iSmileScore = scores[i] }, 0, 1);
                    Assert.Equal(labels[i], TestHelper.Call(ctl, "GetShowSmileScore"));
                }
                // With the static flag set, the raw score is returned; the flag is reset in
                // finally because a static persists across tests.
                TestHelper.SetStatic(typeof(SVControler_ViewHARFS), "smileScoreShow", true);
                try
                {
                    Assert.Equal(101, TestHelper.Call(ctl, "GetShowSmileScore"));
                }
                finally
                {
                    TestHelper.SetStatic(typeof(SVControler_ViewHARFS), "smileScoreShow", false);
                }
            }
        }

        [Fact]
        public void Template_HoldsLinesOfTheAbilityBits()
        {
            using (SVControler_ViewHARFS ctl = new SVControler_ViewHARFS())
            {
                // With ability bits 21 (举手, 微笑, 点头), the 转体 and 送车 lines are absent, and
                // placeholders {6} and {7} are skipped.
                Assert.Equal("============\n工号:{0}\n姓名:{1}\n累计:{2}\n状态:{3}\n============\n" +
                    "微笑:{4}\n举手:{5}\n点头:{8}\n语音:{9}\n============", TestHelper.Field(ctl, "baseNotifyContext"));
            }
        }

        [Fact]
        public void PageDownAndPageUp_WrapWithinTheScene()
        {
            SceneView[] views = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1, 2, 3);
            using (SVControler_ViewHARFS ctl = boundControl(views[0]))
            {
                // PageUp from view 1 wraps to view 3.
                key(ctl, Keys.PageUp);
                Assert.Equal(3, ctl.ViewID);
                // A 2x2 I420 frame is 6 bytes; sent to view 1, it is expected not to reach the
                // moved controller's cache.
                views[0].InputVideoStream(new byte[6], 6, 2, 2, 0);
                Assert.False(((BIMS_DataCache.IYUVCache.CIYUVCache)TestHelper.Field(ctl, "m_cache_yuv")).IsInit);
                // PageDown from view 3 wraps to view 1.
                key(ctl, Keys.PageDown);
                Assert.Equal(1, ctl.ViewID);
                key(ctl, Keys.PageDown);
                Assert.Equal(2, ctl.ViewID);
                key(ctl, Keys.PageUp);
                Assert.Equal(1, ctl.ViewID);
            }
        }
    }
}
