/*
 * Shows assessment results in the notify strip beside a video view and turns keyboard input into
 * assessment commands. Feature flags and smile display rules are read once from ConfigManager in
 * the static constructor, and they decide which lines the text template holds. Callers push
 * employee info, state, final and real-time scores and ASR text through the Update methods, which
 * write shared fields under m_lock_obj and invalidate the notify rectangle.
 * draw_rect_NotifyDisplay later formats those fields into one text block. Key handling starts or
 * ends assessment through the registered callbacks, moves this controller to another scene view,
 * and builds a two-digit manual smile score from number-pad presses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BIMS_ISceneControler;
using BIMS_GlobalHelper;
using BIMS_GlobalSTR;
using BIMS_SCENE;
using BIMS_SCENE.Interface;
using BIMS_RuntimeObject;

namespace BIMS_SceneControls
{
    /// <summary>
    /// 与HARFS考核算法结合的考核结果展示控件
    /// </summary>
    public partial class SVControler_ViewHARFS : SVControler_ViewBase, ISVViewControler_HARFS
    {
        /// <summary>
        /// Feature flags shared by every instance; each is set once from a bit of
        /// ConfigManager.iAbilityList and gates one line of the notify text.
        /// </summary>
        private static bool hasHandup;
        private static bool hasTurnBody;
        private static bool hasSmile;
        private static bool hasByeCar;
        private static bool hasNod;
        private static bool hasASR;

        /// <summary>
        /// Smile display settings: true shows the raw score, false maps it to a label through the
        /// three configured ranges.
        /// </summary>
        private static bool smileScoreShow;
        private static string[] smileScoreShowList;
        private static string[] i_Smile1ScoreRange;
        private static string[] i_Smile2ScoreRange;
        private static string[] i_Smile3ScoreRange;

        /// <summary>
        /// Runs before any instance exists, so the flags are already set when the instance field
        /// initializer of baseNotifyContext reads them.
        /// </summary>
        static SVControler_ViewHARFS()
        {
            // Bits 1, 2, 4, 8 and 16 enable hand-up, turn-body, smile, bye-car and nod. For
            // example, iAbilityList = 5 (binary 101) enables hand-up and smile only.
            hasHandup = (ConfigManager.iAbilityList & 1) == 1;
            hasTurnBody = (ConfigManager.iAbilityList & 2) == 2;
            hasSmile = (ConfigManager.iAbilityList & 4) == 4;
            hasByeCar = (ConfigManager.iAbilityList & 8) == 8;
            hasNod = (ConfigManager.iAbilityList & 16) == 16;
            // Speech text is not tied to a configuration bit, so its line is always in the
            // template.
            hasASR = true;

            // Only a show type of 0 gives the numeric display; any other value selects the label
            // lookup in GetShowSmileScore.
            smileScoreShow = ConfigManager.i_SmileScoreShowType == 0;
            smileScoreShowList = ConfigManager.i_SmileScoreDesc.Split(';');
            // Each range is expected as "low,high". Entry i of smileScoreShowList is the label for
            // range i+1.
            i_Smile1ScoreRange = ConfigManager.i_Smile1ScoreRange.Split(',');
            i_Smile2ScoreRange = ConfigManager.i_Smile2ScoreRange.Split(',');
            i_Smile3ScoreRange = ConfigManager.i_Smile3ScoreRange.Split(',');
        }

        #region Callback Functions

        /// <summary>
        /// Stored but not invoked anywhere in this class.
        /// </summary>
        private CALLBACK_SetEmployeeInfo m_proc_setEmployeeInfo = null;
        public CALLBACK_SetEmployeeInfo SetEmployee
        {
            get { return m_proc_setEmployeeInfo; }
            set { m_proc_setEmployeeInfo = value; }
        }

        /// <summary>
        /// Invoked with 1 on key E and with 0 on key L. A false return is reported as a failure
        /// message.
        /// </summary>
        private CALLBACK_SetHARFSAssessmentStatus m_proc_setAssessmentStatus = null;
        public CALLBACK_SetHARFSAssessmentStatus SetHARFSAssessment
        {
            get { return m_proc_setAssessmentStatus; }
            set { m_proc_setAssessmentStatus = value; }
        }
        /// <summary>
        /// Invoked with (tens, units) once two number-pad digits have been pressed, e.g. (80, 5)
        /// for a score of 85.
        /// </summary>
        private CALLBACK_SetSmileScore m_proc_setSmileScore = null;

        public CALLBACK_SetSmileScore SetSmileScore
        {
            get { return m_proc_setSmileScore; }
            set { m_proc_setSmileScore = value; }
        }


        #endregion

        #region Constructors

        public SVControler_ViewHARFS()
            : base()
        {
            InitializeComponent();

            // The base class receives (3, 0) here. UpdateEmployeeInfo later calls it with (3, 1)
            // while m_rate_notifyDisplay is still 0, and on_stop_view calls it with (1, 0).
            set_rect_VideoNotifyDisplay(3, 0);
        }

        #endregion

        #region Instance Methods
        
        // 提供设置员工信息
        public void UpdateEmployeeInfo(string EM_workID, string EM_Name)
        {
            // The lock keeps ID and name consistent with each other against other Update calls.
            lock (m_lock_obj)
            {
                m_strEM_workID = EM_workID;
                m_strEM_name = EM_Name;
            }
            // 尚未在通知区显示
            if (0 == m_rate_notifyDisplay)
            {
                // Changing the layout affects the whole control, so the full control is
                // invalidated; otherwise only the notify strip is repainted.
                this.set_rect_VideoNotifyDisplay(3, 1);
                this.Invalidate();
            }
            else
                this.Invalidate(m_rect_NotifyDisplay);
        }

        // 提供清除视频区的所有考核状态
        public void UpdateAssessmentStatus(byte bt_assessmentStatus)
        {
            // Starts a fresh state by zeroing the invalid flag and all scores. The employee,
            // assess count and ASR text are kept.
            lock (m_lock_obj)
            {
                m_btAssessState = bt_assessmentStatus;
                m_btAssessInvalidFlag = 0;
                m_iSmileScore = 0;
                m_iADDItem1 = 0;
                m_iADDItem2 = 0;
                m_iADDItem3 = 0;
                m_iADDItem4 = 0;
            }
            this.Invalidate(m_rect_NotifyDisplay);
        }

        
        /// <summary>
        /// 提供设置考核结果
        /// </summary>
        /// <param name="_assessInvalidFlag">考核结果无效区分</param>
        /// <param name="_assessResult">考核结果</param>
        /// <param name="_assessCount">已考次数</param>
        /// <param name="_assessStatus">考核状态</param>
        public void UpdateAssessResult(byte _assessInvalidFlag, GSTR_VACoreResultHARFS _assessResult, int _assessCount, byte _assessStatus)
        {
            lock (m_lock_obj)
            {
                m_iAssessCount = _assessCount;
                m_btAssessState = _assessStatus;
                m_btAssessInvalidFlag = _assessInvalidFlag;

                // A smile score of -1 leaves the previous value on screen. For example, a stored
                // 72 survives a result carrying -1, while the four gesture scores are always
                // overwritten.
                if (-1 != _assessResult.iSmileScore)
                    m_iSmileScore = _assessResult.iSmileScore;

                m_iADDItem1 = _assessResult.iHandupScore;
                m_iADDItem2 = _assessResult.iTurnScore;
                m_iADDItem3 = _assessResult.iWaveScore;
                m_iADDItem4 = _assessResult.iNodScore;
            }
            this.Invalidate(m_rect_NotifyDisplay);
        }
        // 更新实时计算结果
        public void UpdateRealTimeScore(int smileScore, int handupScore,int turnScore, int waveScore, int nodScore)
        {
            lock (m_lock_obj)
            {
                // Only positive smile scores replace the stored one, so a real-time 0 or -1 keeps
                // the last shown value, e.g. 75.
                if (-1 != smileScore && smileScore > 0)
                {
                    m_iSmileScore = smileScore;
                }

                m_iADDItem1 = handupScore;
                m_iADDItem2 = turnScore;
                m_iADDItem3 = waveScore;
                m_iADDItem4 = nodScore;
            }
            this.Invalidate(m_rect_NotifyDisplay);
        }
        // 接收ASR结果
        public void UpdateASRResult(string asr_content)
        {
            lock (m_lock_obj)
            {
                // Null or empty text is ignored, but the strip is still invalidated.
                if (!string.IsNullOrEmpty(asr_content))
                {
                    // The duplicate test is a substring match on the whole accumulated text, so
                    // "ok" is dropped if "okay" was already added. Each kept entry is indented by
                    // five spaces and ends in a newline.
                    if (!m_asrStr.Contains(asr_content))
                    {
                        // 去重后加入、
                        m_asrStr += "     " + asr_content + "\n";
                    }
                }
            }
            this.Invalidate(m_rect_NotifyDisplay);
        }

        #endregion

        #region Implementation and Events
        // 工号
        private string m_strEM_workID = string.Empty;
        /// <summary>
        /// Employee fields: empty values are shown as "---" when drawn.
        /// </summary>
        private string m_strEM_name = string.Empty;
        // 考核次数
        private int m_iAssessCount = 0;
        // 考核状态
        private byte m_btAssessState = 0;
        // 考核结果无效区分
        private byte m_btAssessInvalidFlag = 0;
        // 微笑分数
        private int m_iSmileScore = 0;
        // 举手
        private int m_iADDItem1 = 0;
        // 转体
        private int m_iADDItem2 = 0;
        // 挥手
        private int m_iADDItem3 = 0;
        // 点头
        private int m_iADDItem4 = 0;
        // asr语音内容
        private string m_asrStr = "\n";
        /// <summary>
        /// Manual number-pad score entry; -1 in tens means no first digit is pending.
        /// </summary>
        private int m_iManualScore_tens = -1;
        private int m_iManualScore_units = -1;

        /// <summary>
        /// Built once per instance from the static flags. Placeholders {0} to {9} are always
        /// supplied, and string.Format ignores those whose line was left out.
        /// </summary>
        private string baseNotifyContext = "============\n" +
                "工号:{0}\n" +
                "姓名:{1}\n" +
                "累计:{2}\n" +
                "状态:{3}\n" +
                "============\n" +
                (hasSmile ? "微笑:{4}\n" : "") +
                (hasHandup ? "举手:{5}\n" : "") +
                (hasTurnBody ? "转体:{6}\n" : "") +
                (hasByeCar ? "送车:{7}\n" : "") +
                (hasNod ? "点头:{8}\n" : "") +
                (hasASR ? "语音:{9}\n" : "") +
                "============";

        /// <summary>
        /// Toggled by Ctrl+Alt+M. While false, every other shortcut is refused with a message.
        /// </summary>
        private bool m_bControlEnable = true;

        /// <summary>
        /// Returns an int in numeric mode and a label string in range mode; the caller only uses
        /// ToString() on the result.
        /// </summary>
        protected object GetShowSmileScore()
        {
            if (smileScoreShow)
            {
                return m_iSmileScore;
            }
            else
            {
                // Ranges are tested in order 1, 2, 3 with inclusive bounds, and the first match
                // wins. With ranges "0,59", "60,79", "80,100", a score of 65 returns label index
                // 1. A range without two integers makes the indexing or Convert.ToInt32 throw.
                if (Convert.ToInt32(i_Smile1ScoreRange[0]) <= m_iSmileScore && m_iSmileScore <= Convert.ToInt32(i_Smile1ScoreRange[1]))
                {
                    return smileScoreShowList[0];
                }
                else if (Convert.ToInt32(i_Smile2ScoreRange[0]) <= m_iSmileScore && m_iSmileScore <= Convert.ToInt32(i_Smile2ScoreRange[1]))
                {
                    return smileScoreShowList[1];
                }
                else if (Convert.ToInt32(i_Smile3ScoreRange[0]) <= m_iSmileScore && m_iSmileScore <= Convert.ToInt32(i_Smile3ScoreRange[1]))
                {
                    return smileScoreShowList[2];
                }
                else
                {
                    // A score outside all three ranges shows as 0.
                    return 0;
                }
            }
        }

        // show harfs result in form
        protected override void draw_rect_NotifyDisplay(Graphics pe)
        {
            // 检查区域是否有效
            if (m_rate_notifyDisplay > 0)
            {
                // 重新设置绘制区域为通知区
                pe.SetClip(m_rect_NotifyDisplay);
                // 清楚原来绘图区背景
                pe.Clear(this.BackColor);

                // 重新计算绘制文字的大小
                float scalex = m_rect_NotifyDisplay.Width * 1f / (352f * ((m_rate_notifyDisplay * 1f) / (m_rate_videoDisplayRect + m_rate_notifyDisplay)));
                // scalex compares the strip width with 352 times the notify share of the layout
                // rates, and scaley compares the control height with 288. For example, notify rate
                // 1, video rate 3, strip width 88 and height 288 give 88 / (352 × 0.25) = 1 and 1,
                // so scale is 1 and the font is 8 pt. At height 576, scale is 0.67 + 0.66 = 1.33.
                float scaley = this.Height * 1f / 288f;
                float scale = 0.67f * scalex + 0.33f * scaley;
                //使用字符串格式化方式绘制
                using (Font font1 = new Font("Courier New", 8 * scale, FontStyle.Regular))
                using (StringFormat format = new StringFormat())//格式化文本
                using (Brush brush = new SolidBrush(ForeColor))//画刷
                {
                    // Text is left-aligned and centred vertically in the strip.
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;

                    // Painting while the state is 0 discards the accumulated ASR text, so speech
                    // lines persist only while the state is nonzero.
                    if (m_btAssessState == 0)
                    {
                        m_asrStr = "\n";
                    }

                    // An empty work ID or name is shown as "---". A state of 1 reads as "考核"; any
                    // other value reads as "等待".
                    //绘制内容
                    string str = string.Format(baseNotifyContext,
                           string.IsNullOrEmpty(m_strEM_workID) ? "---" : m_strEM_workID,
                           string.IsNullOrEmpty(m_strEM_name) ? "---" : m_strEM_name,
                           m_iAssessCount, (m_btAssessState == 1 ? "考核" : "等待"), (hasSmile ? GetShowSmileScore().ToString() : "0"), (hasHandup ? m_iADDItem1 : 0), (hasTurnBody ? m_iADDItem2 : 0), (hasByeCar ? m_iADDItem3 : 0), (hasNod ? m_iADDItem4 : 0), (hasASR ? m_asrStr : ""));

                    // The whole block is drawn in one call inside the clip set above, so text past
                    // the strip edges is cut off.
                    pe.DrawString(str, font1, brush, m_rect_NotifyDisplay, format);
                }
            }
        }

        /// <summary>
        /// Clears the displayed employee, state and scores. The ASR text and any pending manual
        /// digit are left as they are.
        /// </summary>
        protected override void on_stop_view()
        {
            m_strEM_workID = string.Empty;
            m_strEM_name = string.Empty;
            m_btAssessState = 0;
            m_btAssessInvalidFlag = 0;
            m_iAssessCount = 0;
            m_iSmileScore = 0;
            m_iADDItem1 = 0;
            m_iADDItem2 = 0;
            m_iADDItem3 = 0;
            m_iADDItem4 = 0;

            // Called with a first argument of 1 here, against 3 in the constructor and in
            // UpdateEmployeeInfo.
            set_rect_VideoNotifyDisplay(1, 0);
        }

        protected override void onDealKeyDownEvent(KeyEventArgs e)
        {
            // With the base shortcut switch off, no key is handled, including the Ctrl+Alt+M
            // toggle.
            if (!m_enabled_ShortcutKey) return;

            // Ctrl+Alt+M 配置组合快捷键可用不可用
            if ((Keys.Control | Keys.Alt) == e.Modifiers && Keys.M == e.KeyCode)
            {
                // The new state is reported through DealRealTimeMessage.
                m_bControlEnable = !m_bControlEnable;

                string str = m_bControlEnable ? "启用控制" : "禁用控制";
                DealRealTimeMessage(str);
            }
            else if (!m_bControlEnable)
            {    
                DealRealTimeMessage("设置考核状态失败：未启用快捷键(Ctrl+M)");
            }
            else
            {
                // KeyData includes modifiers, so only unmodified keys match; Shift+E or
                // Ctrl+PageDown fall through with no action.
                switch (e.KeyData)
                {
                    case Keys.E:
                        if (null != m_proc_setAssessmentStatus)
                        {
                            // The callback is invoked first. The rule-box and employee checks run
                            // only after it returned true, so they report a message but do not
                            // undo the call.
                            if (!m_proc_setAssessmentStatus(1))
                            {
                                DealRealTimeMessage("设置考核状态失败：回调函数返回false");
                            }
                            else if (0 == m_ruleGraphs_displayer.GGraphNum)
                            {
                                DealRealTimeMessage("设置考核状态失败：未设置规则框");
                            }
                            else if (string.IsNullOrWhiteSpace(m_strEM_workID))
                            {
                                DealRealTimeMessage("设置考核状态失败：未设置员工信息");
                            }
                        }
                        else
                        {
                            DealRealTimeMessage("设置考核状态失败：未注册回调函数");
                        }
                        break;
                    // Moves this controller to the next view of its scene.
                    case Keys.PageDown:
                        if (ViewID >= 0)
                        {
                            // The scene is looked up by the configured SceneID on the manager
                            // returned by CreateInstance.
                            SceneManager managerSV = SceneManager.CreateInstance();
                            IScene sceneSV = managerSV[m_sv_config.SceneID];
                            ISceneView viewnext = null;
                            ISceneView viewnext_first = null;
                            foreach (KeyValuePair<int, ISceneView> pair in sceneSV.ViewsDic)
                            {
                                if (null == viewnext_first)
                                {
                                    viewnext_first = pair.Value;
                                }
                                // Chooses the first enumerated entry whose key exceeds the current
                                // view ID, while remembering the first entry for wrap-around. With
                                // keys 0, 1, 2 and current 1 this gives 2; with current 2 it wraps
                                // to 0.
                                if (pair.Key <= m_sv_config.ViewID)
                                    continue;

                                viewnext = pair.Value;
                                break;
                            }
                            // With a single view, the wrap selects the current view itself, so the
                            // controller is stopped and registered on the same view again.
                            if (null == viewnext)
                            {
                                viewnext = viewnext_first;
                            }

                            // The current view is stopped before registering on the new one. If
                            // ApplySVControlerID returns a negative ID, the controller stays
                            // stopped and unregistered.
                            if (null != viewnext)
                            {
                                // 先暂停当前控制
                                StopViewControl();

                                int iSVViewControlerID = viewnext.ApplySVControlerID();
                                if (iSVViewControlerID >= 0)
                                {
                                    viewnext.RegisterSVControler(iSVViewControlerID, this);
                                }
                            }
                        }
                        break;
                    // Moves this controller to the previous view of its scene.
                    case Keys.PageUp:
                        if (ViewID >= 0)
                        {
                            SceneManager managerSV = SceneManager.CreateInstance();
                            IScene sceneSV = managerSV[m_sv_config.SceneID];
                            ISceneView viewprev = null;
                            foreach (KeyValuePair<int, ISceneView> pair in sceneSV.ViewsDic)
                            {
                                // Keeps the last enumerated entry whose key is below the current
                                // ID. With keys 0, 1, 2 and current 1 this is 0; with current 0 it
                                // wraps to 2.
                                if (pair.Key >= m_sv_config.ViewID)
                                    continue;
                                viewprev = pair.Value;
                            }
                            if (null == viewprev)
                            {
                                // Reached only when no view key is below the current one; wraps to
                                // the last view enumerated.
                                foreach (ISceneView view in sceneSV.ViewsDic.Values)
                                {
                                    viewprev = view;
                                }
                            }

                            if (null != viewprev)
                            {
                                // 先暂停当前控制
                                StopViewControl();

                                int iSVViewControlerID = viewprev.ApplySVControlerID();
                                if (iSVViewControlerID >= 0)
                                {
                                    viewprev.RegisterSVControler(iSVViewControlerID, this);
                                }
                            }
                        }
                        break;
                    // Ends assessment with status 0. Unlike E, it checks no rule boxes or employee
                    // data.
                    case Keys.L:
                        if (null != m_proc_setAssessmentStatus)
                        {
                            if (!m_proc_setAssessmentStatus(0))
                            {
                                DealRealTimeMessage("设置考核状态失败：回调函数返回false");
                            }
                        }
                        else
                        {
                            DealRealTimeMessage("设置考核状态失败：未注册回调函数");
                        }
                        break;
                    // 号码键
                    case Keys.NumPad0:
                        // The first digit press stores digit × 10 as tens. The second press stores
                        // the units, sends both to the smile-score callback and clears the pending
                        // entry. For example, NumPad8 then NumPad5 sends (80, 5).
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 0;
                        }
                        else
                        {
                            m_iManualScore_units = 0;
                            // If no callback is registered, the two-digit entry is silently
                            // dropped, but the pending state is still reset.
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            // Resetting both fields to -1 makes the next number-pad press start a
                            // new tens digit. Other keys pressed between digits do not clear a
                            // pending tens value.
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad1:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 10;
                        }
                        else
                        {
                            m_iManualScore_units = 1;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad2:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 20;
                        }
                        else
                        {
                            m_iManualScore_units = 2;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad3:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 30;
                        }
                        else
                        {
                            m_iManualScore_units = 3;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad4:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 40;
                        }
                        else
                        {
                            m_iManualScore_units = 4;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad5:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 50;
                        }
                        else
                        {
                            m_iManualScore_units = 5;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad6:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 60;
                        }
                        else
                        {
                            m_iManualScore_units = 6;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad7:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 70;
                        }
                        else
                        {
                            m_iManualScore_units = 7;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    case Keys.NumPad8:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 80;
                        }
                        else
                        {
                            m_iManualScore_units = 8;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                    // Same two-step entry as NumPad0 to NumPad8: 90 as tens on the first press, or
                    // 9 as units on the second.
                    case Keys.NumPad9:
                        if (m_iManualScore_tens == -1)
                        {
                            m_iManualScore_tens = 90;
                        }
                        else
                        {
                            m_iManualScore_units = 9;
                            if (null != m_proc_setSmileScore)
                            {
                                m_proc_setSmileScore(m_iManualScore_tens, m_iManualScore_units);
                            }
                            m_iManualScore_tens = m_iManualScore_units = -1;
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
