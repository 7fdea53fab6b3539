/*
 * Drives the video-analysis settings form and its rule drawing control through private handlers
 * and mouse overrides called by name via TestHelper, with positions given as fractions of the
 * control's client size. Each test builds a view with TestHelper.NewScene, opens the form on it,
 * edits rules, and reads the stored rules back from the view through SeekVACoreRules. The tests
 * read shown message text from ModalAnswer's All and Messages and answer pop-up forms through its
 * OnForm delegate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BIMS_FormControlLibrary.CustomGraphs;
using BIMS_GlobalSTR;
using BIMS_SCENE;
using BIMS_SceneControls.RuleParamControls;
using Xunit;

namespace BIMS_SceneControls.Tests
{
    public class AnalyzeSetTests
    {
        static SVControlForm_VideoAnalyzeSet open(SceneView view)
        {
            // Show is non-modal, so the test keeps running with the form open.
            SVControlForm_VideoAnalyzeSet form = new SVControlForm_VideoAnalyzeSet();
            form.SetTarget(view);
            form.Show();
            return form;
        }

        static void click(Form form, string handler)
        {
            // Handlers are invoked by name, with the form as sender.
            TestHelper.Call(form, handler, form, EventArgs.Empty);
        }

        static CTL_RuleGraphsDraw drawCtl(Form form)
        {
            return (CTL_RuleGraphsDraw)TestHelper.Field(form, "m_CTL_RuleGraphsDraw");
        }

        static ListView ruleList(Form form)
        {
            return (ListView)TestHelper.Field(form, "listViewRule");
        }

        //鼠标位置以控件大小为基准（0~1）
        static void mouse(Control ctl, string evt, MouseButtons b, float x, float y)
        {
            // A fraction becomes a pixel by rounding; on 200x100, (0.25, 0.5) becomes (50, 50).
            TestHelper.Mouse(ctl, evt, b, (int)Math.Round(x * ctl.ClientSize.Width), (int)Math.Round(y * ctl.ClientSize.Height));
        }

        /// <summary>
        /// A drag: press at the start, move and release at the end.
        /// </summary>
        static void drawRect(Control ctl, float x0, float y0, float x1, float y1)
        {
            mouse(ctl, "OnMouseDown", MouseButtons.Left, x0, y0);
            mouse(ctl, "OnMouseMove", MouseButtons.Left, x1, y1);
            mouse(ctl, "OnMouseUp", MouseButtons.Left, x1, y1);
        }

        /// <summary>
        /// Left-clicks each vertex, then right-clicks at the first point to close the polygon.
        /// </summary>
        static void drawPolygon(Control ctl, params float[] xy)
        {
            for (int i = 0; i < xy.Length; i += 2)
                mouse(ctl, "OnMouseDown", MouseButtons.Left, xy[i], xy[i + 1]);
            mouse(ctl, "OnMouseDown", MouseButtons.Right, xy[0], xy[1]);
        }

        /// <summary>
        /// The 0.005 tolerance absorbs the pixel rounding in mouse.
        /// </summary>
        static void near(float x, float y, PointF p)
        {
            Assert.InRange(p.X, x - 0.005f, x + 0.005f);
            Assert.InRange(p.Y, y - 0.005f, y + 0.005f);
        }

        static List<GSTR_VACoreRuleModel> seek(SceneView view)
        {
            List<GSTR_VACoreRuleModel> rules = new List<GSTR_VACoreRuleModel>();
            view.SeekVACoreRules(rules);
            return rules;
        }

        /// <summary>
        /// A small triangle whose first point lies at x, so rules built with different x can be
        /// told apart.
        /// </summary>
        static GSTR_VACoreRuleModel rule(GSTR_eVACoreRuleType type, int id, float x)
        {
            GSTR_VACoreRuleModel r = GSTR_VACoreDataHelper.CreateVACoreRuleObject(type);
            r.RuleID = id;
            r.GraphType = (int)eCustomGraphDrawType.bPolygon;
            r.GraphPoints = new[] { new PointF(x, 0.1f), new PointF(x + 0.05f, 0.1f), new PointF(x, 0.3f) };
            return r;
        }

        static void select(Form form, int index)
        {
            // Selecting an item is how the tests choose the row that the menu handlers act on.
            ruleList(form).Items[index].Selected = true;
        }

        [Fact]
        public void HARFSRule_NewDrawCompleteSubmit_TargetHoldsIt()
        {
            SceneView view = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1)[0];
            using (ModalAnswer answer = new ModalAnswer())
            using (SVControlForm_VideoAnalyzeSet form = open(view))
            {
                // A freshly opened form is expected to show the ready status.
                Assert.Equal("状态：已就绪", ((ToolStripStatusLabel)TestHelper.Field(form, "tsStatusLabelMain")).Text);
                click(form, "tsMenuItemNewHARFSRule_Click");
                drawRect(drawCtl(form), 0.1f, 0.1f, 0.5f, 0.5f);
                click(form, "btCompleteRuleSet_Click");
                // One completed graph is expected before submitting.
                Assert.Equal(1, drawCtl(form).GGraphManager.GGraphNum);
                click(form, "btSubmitRuleList_Click");
                Assert.Equal("提交数据成功", answer.All);

                GSTR_VACoreRuleHARFS rule = (GSTR_VACoreRuleHARFS)seek(view).Single();
                Assert.Equal(0, rule.RuleID);
                // A new rule whose confidence was never changed is expected to carry smilePra 0.4.
                Assert.Equal(0.4f, rule.smilePra);
                Assert.Equal((int)eCustomGraphDrawType.bRectangle, rule.GraphType);
                // The stored points are the drag's start and end corners, normalised to 0..1.
                near(0.1f, 0.1f, rule.GraphPoints[0]);
                near(0.5f, 0.5f, rule.GraphPoints[1]);
            }
        }

        [Fact]
        public void Drawing_StartRefusedWhenDisabledOrMidDrawing_PolygonClosesWithThree()
        {
            using (CTL_RuleGraphsDraw ctl = new CTL_RuleGraphsDraw() { Size = new Size(200, 100) })
            {
                // Drawing is refused while bGraphDrawOrModifyEnable is false.
                Assert.False(ctl.StartRuleGraphDraw(eCustomGraphDrawType.bPolygon));
                ctl.bGraphDrawOrModifyEnable = true;
                Assert.False(ctl.StartRuleGraphDraw(eCustomGraphDrawType.bNULL));
                Assert.True(ctl.StartRuleGraphDraw(eCustomGraphDrawType.bPolygon));
                // Starting the same type again before any point is placed is accepted.
                Assert.True(ctl.StartRuleGraphDraw(eCustomGraphDrawType.bPolygon));
                mouse(ctl, "OnMouseDown", MouseButtons.Left, 0.1f, 0.1f);
                mouse(ctl, "OnMouseDown", MouseButtons.Left, 0.5f, 0.1f);
                // Once points exist, starting another shape is refused.
                Assert.False(ctl.StartRuleGraphDraw(eCustomGraphDrawType.bRectangle));
                // A right-click with only two vertices leaves the polygon drawing.
                mouse(ctl, "OnMouseDown", MouseButtons.Right, 0, 0);
                Assert.Equal(eCustomGraphStatus.bDrawing, ctl.ActiveGraph.GraphStatus);
                mouse(ctl, "OnMouseDown", MouseButtons.Left, 0.5f, 0.9f);
                mouse(ctl, "OnMouseDown", MouseButtons.Right, 0, 0);
                Assert.Equal(eCustomGraphStatus.bCompleted, ctl.ActiveGraph.GraphStatus);
                // Three vertices and a right-click close the polygon; the right-click position is
                // not added, and points come out normalised (20 px of 200 gives 0.1).
                Assert.Equal(new[] { new PointF(0.1f, 0.1f), new PointF(0.5f, 0.1f), new PointF(0.5f, 0.9f) }, ctl.ActiveGGraph.Points);
                Assert.True(ctl.StartRuleGraphDraw(eCustomGraphDrawType.bRectangle));
            }
        }

        [Fact]
        public void Drawing_RectangleNeedsADrag_AndItsVertexCanBeMoved()
        {
            using (CTL_RuleGraphsDraw ctl = new CTL_RuleGraphsDraw() { Size = new Size(200, 100), bGraphDrawOrModifyEnable = true })
            {
                ctl.StartRuleGraphDraw(eCustomGraphDrawType.bRectangle);
                // A drag of zero size adds no points and keeps the rectangle in the drawing state.
                drawRect(ctl, 0.25f, 0.5f, 0.25f, 0.5f);
                Assert.Empty(ctl.ActiveGraph.Points);
                Assert.Equal(eCustomGraphStatus.bDrawing, ctl.ActiveGraph.GraphStatus);
                drawRect(ctl, 0.1f, 0.1f, 0.5f, 0.5f);
                Assert.Equal(eCustomGraphStatus.bCompleted, ctl.ActiveGraph.GraphStatus);
                // Pixel (102, 52) lies next to the vertex at (100, 50), so this drag moves that
                // vertex to (0.7, 0.7) instead of starting a new shape.
                drawRect(ctl, 0.51f, 0.52f, 0.7f, 0.7f);
                Assert.Equal(new[] { new PointF(0.1f, 0.1f), new PointF(0.7f, 0.7f) }, ctl.ActiveGGraph.Points);
            }
        }

        [Fact]
        public void Complete_RefusesUnfinishedDrawing_AndConfidenceOutside1To99()
        {
            SceneView view = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1)[0];
            using (ModalAnswer answer = new ModalAnswer())
            using (SVControlForm_VideoAnalyzeSet form = open(view))
            {
                click(form, "tsMenuItemNewHARFSRule_Click");
                click(form, "btCompleteRuleSet_Click");
                Assert.Contains("完成规则失败", answer.All);

                drawRect(drawCtl(form), 0.1f, 0.1f, 0.5f, 0.5f);
                RuleParamCTL_HARFS param = (RuleParamCTL_HARFS)TestHelper.Field(form, "m_ruleParamCTL_HARFS");
                param.smileParam = 100;
                click(form, "btCompleteRuleSet_Click");
                Assert.Contains("[1,99]", answer.All);
                Assert.Empty(ruleList(form).Items);

                param.smileParam = 1;
                click(form, "btCompleteRuleSet_Click");
                Assert.Single(ruleList(form).Items);
                Assert.Equal(0.01f, ((GSTR_VACoreRuleHARFS)ruleList(form).Items[0].Tag).smilePra);
            }
        }

        [Fact]
        public void Modify_AfterDeleteAndNew_ChangesTheChosenRule()
        {
            SceneView view = TestHelper.NewScene(1, GSTR_eVACoreRuleType.bHARFS, 1)[0];
            // Rules 0, 1 and 2 are triangles whose first points lie at x 0.1, 0.4 and 0.7.
            view.SetVACoreRule(new List<GSTR_VACoreRuleModel> {
                rule(GSTR_eVACoreRuleType.bHARFS, 0, 0.1f), rule(GSTR_eVACoreRuleType.bHARFS, 1, 0.4f), rule(GSTR_eVACoreRuleType.bHARFS, 2, 0.7f) });
            using (ModalAnswer answer = new ModalAnswer())
            using (SVControlForm_VideoAnalyzeSet form = open(view))
            {
                select(form, 1);
                // Deleting row 1 leaves rules 0 and 2 in rows 0 and 1.
                click(form, "tsMenuItemDeleteRule_Click");
                click(form, "tsMenuItemNewHARFSRule_Click");
                drawRect(drawCtl(form), 0.1f, 0.1f, 0.5f, 0.5f);
                // The new rectangle becomes row 2; the submitted list shows that it takes the
                // freed ID 1.
                click(form, "btCompleteRuleSet_Click");

                select(form, 2);
                click(form, "tsMenuItemModifyRule_Click");
                // Dragging from the corner (0.1, 0.1) moves it to (0.05, 0.05); this modifies row
                // 2, the new rule.
                drawRect(drawCtl(form), 0.1f, 0.1f, 0.05f, 0.05f);
                click(form, "btCompleteRuleSet_Click");
                select(form, 1);
                click(form, "tsMenuItemModifyRule_Click");
                // This modifies row 1, which is now rule 2, moving its vertex (0.7, 0.1) to (0.75,
                // 0.1).
                drawRect(drawCtl(form), 0.7f, 0.1f, 0.75f, 0.1f);
                click(form, "btCompleteRuleSet_Click");
                click(form, "btSubmitRuleList_Click");
                Assert.Equal("提交数据成功", answer.All);

                List<GSTR_VACoreRuleModel> rules = seek(view);
                // Rules are submitted in list order; the checks below show that each edit reached
                // the selected row and not a stale index.
                Assert.Equal(new[] { 0, 2, 1 }, rules.Select(r => r.RuleID));
                near(0.05f, 0.05f, rules[2].GraphPoints[0]);
                near(0.75f, 0.1f, rules[1].GraphPoints[0]);
                near(0.7f, 0.3f, rules[1].GraphPoints[2]);
            }
        }

        [Fact]
        public void ItemsRule_WithEmployeeAndItems_IsSubmittedAndShownAgain()
        {
            SceneView view = TestHelper.NewScene(2, GSTR_eVACoreRuleType.bItemsPlaced, 1)[0];
            using (ModalAnswer answer = new ModalAnswer())
            {
                using (SVControlForm_VideoAnalyzeSet form = open(view))
                {
                    ContextMenuStrip items = (ContextMenuStrip)TestHelper.Field(form, "ctMenuStrip1");
                    click(form, "tsMenuItemNewItemsPlaceRule_Click");
                    // With the default menu (cup, monitor, printer) this picks printer and then
                    // cup.
                    items.Items[2].PerformClick();
                    items.Items[0].PerformClick();
                    // With the new rule drawing, this left-click is the polygon's first vertex at
                    // (0.1, 0.1).
                    mouse(drawCtl(form), "OnMouseDown", MouseButtons.Left, 0.1f, 0.1f);
                    items.Items[1].PerformClick();
                    // Picking monitor after that click replaces the cup, which gives the types 2,
                    // 1 and -1 checked below.
                    Assert.Equal("将杯子替换成显示器", answer.All);

                    // Fills the employee dialog: first text box the ID, second the name, then OK.
                    answer.OnForm = delegate(Form f)
                    {
                        TextBox[] boxes = f.Controls.OfType<TextBox>().ToArray();
                        boxes[0].Text = "E01";
                        boxes[1].Text = "张三";
                        f.DialogResult = DialogResult.OK;
                    };
                    RuleParamCTL_ItemsPlaced param = (RuleParamCTL_ItemsPlaced)TestHelper.Field(form, "m_ruleParamCTL_ItemsPlaced");
                    TestHelper.Call(param, "btnAddRuleEmployeeInfo_Click", param, EventArgs.Empty);
                    Assert.Equal("张三", param.EmployeeName);

                    // Two more vertices plus the earlier click make the three points checked
                    // below.
                    drawPolygon(drawCtl(form), 0.5f, 0.1f, 0.5f, 0.5f);
                    click(form, "btCompleteRuleSet_Click");
                    click(form, "btSubmitRuleList_Click");
                }
                GSTR_VACoreRuleItemsPlaced rule = (GSTR_VACoreRuleItemsPlaced)seek(view).Single();
                Assert.Equal("E01", rule.EmployeeId);
                // SourceId is expected to equal EmployeeId.
                Assert.Equal("E01", rule.SourceId);
                Assert.Equal("张三", rule.EmployeeName);
                Assert.Equal(0, rule.RectId);
                Assert.Equal(3, rule.GraphPoints.Length);
                Assert.Equal(new[] { 2, 1, -1 }, rule.ItemsParams.Take(3).Select(p => p.Type));
                Assert.Equal("打印机", rule.ItemsParams[0].TypeName);
                Assert.Equal("显示器", rule.ItemsParams[1].TypeName);

                // A second form on the same view shows the stored rule's employee once that row is
                // selected.
                using (SVControlForm_VideoAnalyzeSet form = open(view))
                {
                    select(form, 0);
                    Assert.Equal("E01", ((RuleParamCTL_ItemsPlaced)TestHelper.Field(form, "m_ruleParamCTL_ItemsPlaced")).EmployeeId);
                }
            }
        }

        [Fact]
        public void ItemsMenu_IsBuiltFromConfig_OnlyWhenCountsMatch()
        {
            SceneView view = TestHelper.NewScene(2, GSTR_eVACoreRuleType.bItemsPlaced, 1)[0];
            try
            {
                TestHelper.SetAppSetting("ItemsTypeDesc", "A;B;C");
                TestHelper.SetAppSetting("ItemTypeIndex", "2,0,1");
                using (SVControlForm_VideoAnalyzeSet form = open(view))
                {
                    // Menu item i takes the label at ItemTypeIndex[i], so indexes 2,0,1 over A;B;C
                    // give C, A, B.
                    Assert.Equal(new[] { "C", "A", "B" }, ((ContextMenuStrip)TestHelper.Field(form, "ctMenuStrip1")).Items.Cast<ToolStripItem>().Select(i => i.Text));
                }
                TestHelper.SetAppSetting("ItemTypeIndex", "2,0");
                using (SVControlForm_VideoAnalyzeSet form = open(view))
                {
                    // Two indexes for three labels do not match, so the whole menu falls back to
                    // the default labels, even though ItemsTypeDesc is A;B;C.
                    Assert.Equal(new[] { "杯子", "显示器", "打印机" }, ((ContextMenuStrip)TestHelper.Field(form, "ctMenuStrip1")).Items.Cast<ToolStripItem>().Select(i => i.Text));
                }
            }
            finally
            {
                // Empty values count as missing in ConfigManager, which restores the defaults for
                // later tests.
                TestHelper.SetAppSetting("ItemsTypeDesc", "");
                TestHelper.SetAppSetting("ItemTypeIndex", "");
            }
        }

        [Fact]
        public void ItemsRule_RefusesMissingOrDuplicateEmployee_ButNotItsOwn()
        {
            SceneView view = TestHelper.NewScene(2, GSTR_eVACoreRuleType.bItemsPlaced, 1)[0];
            GSTR_VACoreRuleItemsPlaced old = (GSTR_VACoreRuleItemsPlaced)rule(GSTR_eVACoreRuleType.bItemsPlaced, 1, 0.1f);
            old.EmployeeId = "E01";
            view.SetVACoreRule(new List<GSTR_VACoreRuleModel> { old });
            using (ModalAnswer answer = new ModalAnswer())
            using (SVControlForm_VideoAnalyzeSet form = open(view))
            {
                RuleParamCTL_ItemsPlaced param = (RuleParamCTL_ItemsPlaced)TestHelper.Field(form, "m_ruleParamCTL_ItemsPlaced");
                click(form, "tsMenuItemNewItemsPlaceRule_Click");
                drawPolygon(drawCtl(form), 0.5f, 0.1f, 0.5f, 0.5f, 0.6f, 0.5f);
                click(form, "btCompleteRuleSet_Click");
                // A new rule with no employee is refused.
                Assert.Contains("规则中没有设置员工", answer.All);
                param.EmployeeId = "E01";
                click(form, "btCompleteRuleSet_Click");
                // E01 already belongs to the existing rule, so it is refused as a duplicate.
                Assert.Contains("规则中设置了重复的员工", answer.All);
                click(form, "btCancelRuleSet_Click");

                answer.Messages.Clear();
                select(form, 0);
                click(form, "tsMenuItemModifyRule_Click");
                // Completing the existing rule with its own employee is accepted with no message,
                // and no row is added.
                click(form, "btCompleteRuleSet_Click");
                Assert.Empty(answer.Messages);
                Assert.Single(ruleList(form).Items);
            }
        }
    }
}
