/*
 * Lets a user view, draw, edit and submit video analysis rules over live video for one target.
 * SetTarget subscribes to the target's video, rule and parameter events: frames go into a YUV
 * cache that the drawing control reads, and rule lists are copied into mTempRuleList, counted per
 * type in mTempRuleNums and shown both as list rows and as graphs keyed by IDs from DecodeRuleID.
 * Editing is a small state machine in m_workStatus: a new-rule menu item or the modify item leaves
 * bFree, the drawing control and a parameter panel collect the shape and values, and complete or
 * cancel return to bFree through resetWorkStatus. Completed edits change only the local cache and
 * set m_bNeedSubmitRuleList; submit sends the whole cache to the target, while closing and
 * refreshing ask before discarding it. SetTarget has to be called before the form loads, because
 * OnLoad builds its menus from the target's rule type and enables the controls only when a target
 * is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using BIMS_ISceneControler;
using BIMS_FormControlLibrary;
using BIMS_FormControlLibrary.CustomGraphs;
using BIMS_GlobalSTR;
using BIMS_DataCache;
using BIMS_RuntimeHelper;
using BIMS_RuntimeObject;
using BIMS_GlobalHelper;

namespace BIMS_SceneControls
{
    /// <summary>
    /// Rule-editing window bound to at most one ISVToVideoAnalyzeSet at a time; most user handlers
    /// and the public target methods take mLockObject before touching the shared edit state.
    /// </summary>
    public class SVControlForm_VideoAnalyzeSet : Form
    {
        //描述：视频分析设置窗口
        //日志：2013-10-16 添加警告事件关联规则绘图颜色
        //     2013-11-01 添加操作事件图规则类型
        //     2013-12-14 添加物品放置状态规则类型
        //               替换视频格式转换的缓存类型
        //               添加物品类型（Profile）
        public SVControlForm_VideoAnalyzeSet()
        {
            // InitializeComponent must run first, since the steps below set properties on
            // m_CTL_RuleGraphsDraw and btSetGraphDrawType, which it creates.
            InitializeComponent();

            //设置事件代理
            mOnDealVideoStreamEvent = new ISVVAS_Proc_UpdateVideoStream(onDealVideoStream);

            // The delegates are kept in fields so that setTarget attaches and resetTarget detaches
            // the same instances; rule pushes reach onDealAnalyzeRule, which applies them only
            // while no edit is in progress.
            mOnDealAnalyzeRuleEvent = new ISVVAS_Proc_UpdateVARule(onDealAnalyzeRule);

            // Parameter pushes are routed to onDealAnalyzeParam, which only writes a trace
            // message.
            mOnDealAnalyzeParamEvent = new ISVVAS_Proc_UpdateVAParam(onDealAnalyzeParam);

            //视频缓存器初始化
            mIYUVCache = new BIMS_DataCache.IYUVCache.CIYUVCache();

            //规则列表初始化
            mTempRuleList = new List<GSTR_VACoreRuleModel>();
            
            //规则计数器初始化
            mTempRuleNums = new int[7];
            // Seven counter slots, which updateTempRuleList indexes with
            // GSTR_VACoreDataHelper.GetVACoreID and which DecodeRuleID reads when it turns a rule
            // ID into a graph ID; zeroTempRuleNums resets the same seven slots.
            for (int i = 0; i < 7; i++)
            {
                mTempRuleNums[i] = 0;
            }

            //规则绘制控件初始化
            m_CTL_RuleGraphsDraw.bDrawGGraphsManager = true;
            // Drawing and modifying are switched on here, but setFormControlsEnable later decides
            // whether the user can reach the control at all.
            m_CTL_RuleGraphsDraw.bGraphDrawOrModifyEnable = true;
            // The control reads frames from the same cache that onDealVideoStream fills; video
            // stays off until setTarget or OnLoad with a target turns it on.
            m_CTL_RuleGraphsDraw._IYUVCache = mIYUVCache;
            m_CTL_RuleGraphsDraw.bVideoDisplay = false;

            //图形绘制类型设置初始化
            btSetGraphDrawType.Visible = false;
        }

        //安全操作
        #region
        public bool SetTarget(ISVToVideoAnalyzeSet _target)
        {
            lock (mLockObject)
            {
                // Returns false, after showing a message, when _target is null or a target is
                // already set, so ResetTarget has to come first when switching targets.
                return setTarget(_target);
            }
        }
        public void ResetTarget()
        {
            lock (mLockObject)
            {
                // Does nothing when no target is set, so calling it twice is harmless.
                resetTarget();
            }
        }
        #endregion

        //----窗口事件----------------------------------------------------------------------------------

        protected override void OnLoad(EventArgs e)
        {
            // The new-rule menu is rebuilt to hold just the item that matches m_RuleType, which
            // setTarget copies from the target; a form loaded without a target keeps bNULL and
            // gets an empty menu.
            ctMenuStripNewRuleType.Items.Clear();
            switch (m_RuleType)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    ctMenuStripNewRuleType.Items.Add(tsMenuItemNewHARFSRule);
                    break;
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    ctMenuStripNewRuleType.Items.Add(tsMenuItemNewItemsPlaceRule);
                    //初始化物品放置规则的物品列表
                    loadItemsInfo();
                    break;
            }

            // bNULL matches neither panel, so both parameter panels start hidden.
            setRuleParamControlVisible(GSTR_eVACoreRuleType.bNULL, false);

            m_CTL_RuleGraphsDraw.InitControl();

            if (m_bSetTarget) //已设置目标
            {
                //从目标获取数据
                List<GSTR_VACoreRuleModel> tempRuleList = new List<GSTR_VACoreRuleModel>();
                // SeekVACoreRules fills the supplied list; when it returns false the cache keeps
                // its current contents (empty on a fresh form), and the controls are still enabled
                // below.
                if (mTarget.SeekVACoreRules(tempRuleList))
                {
                    updateTempRuleList(tempRuleList);
                }

                //释放对象
                tempRuleList.Clear();
                tempRuleList = null;

                //设置控件状态
                m_CTL_RuleGraphsDraw.bVideoDisplay = true;
                tsStatusLabelMain.Text = "状态：已就绪";
                // With a target set, all editing controls are enabled together.
                setFormControlsEnable(true);
            }
            else //未设置目标
            {
                //设置控件状态
                tsStatusLabelMain.Text = "状态：未设置目标，无法进行任何操作";
                // Without a target the buttons, combo box, drawing control and list are all
                // disabled, so none of the edit handlers can be reached from the window.
                setFormControlsEnable(false);
            }
        }
        /// <summary>
        /// Builds the item-type context menu ctMenuStrip1 and the ItemsTypeInfo map from two
        /// configuration strings. Any exception, such as a non-numeric index in Convert.ToInt32 or
        /// a repeated index reaching Dictionary.Add, is traced and ends the build, keeping whatever
        /// was added before it.
        /// </summary>
        private void loadItemsInfo()
        {
            try
            {
                string[] itemsNameList = ConfigManager.ItemsTypeDesc.Split(new string[]{";"},StringSplitOptions.RemoveEmptyEntries);
                string[] itemsIndexList = ConfigManager.ItemTypeIndex.Split(new string[]{","},StringSplitOptions.RemoveEmptyEntries);

                // Names are split on ';' and indices on ','. Both lists must have the same count,
                // otherwise no menu is built at all. Each index then selects its name by value, so
                // "2,0,1" with names "A;B;C" gives the menu C, A, B.
                if (itemsIndexList.Length != itemsNameList.Length)
                {
                    Trace.TraceError("SVControlForm_VideoAnalyzeSet_loadItemsInfo_物品名称和物品类型数量不相等");
                    return;
                }

                // Clearing here removes the three placeholder items the designer put in
                // ctMenuStrip1; on the count mismatch above the method returns before this point,
                // so those placeholders remain.
                ctMenuStrip1.Items.Clear();
                ItemsTypeInfo.Clear();

                List<string> indexList = new List<string>(itemsIndexList);
                List<string> nameList = new List<string>(itemsNameList);
                for (int i = 0; i < indexList.Count; i++)
                {
                    // The index is used both as the map key and as a position in nameList; with
                    // three names, an index of 3 or more is traced and that entry skipped while
                    // the loop goes on.
                    int indexTemp = Convert.ToInt32(indexList[i]);
                    if (indexTemp >= nameList.Count)
                    {
                        Trace.TraceError("SVControlForm_VideoAnalyzeSet_loadItemsInfo_物品类型Id超出物品名称列表总数");
                        continue;
                    }
                    ToolStripMenuItem menuItem = new ToolStripMenuItem();
                    menuItem.Name = "Items" + indexList[i] + "ToolStripMenuItem";
                    menuItem.Size = new Size(152, 22);
                    menuItem.Text = nameList[indexTemp];
                    // Tag carries the integer index that ItemsToolStripMenuItem_Click reads back
                    // and records in ItemsTypeIds.
                    menuItem.Tag = indexTemp;
                    menuItem.Click += new EventHandler(ItemsToolStripMenuItem_Click);
 
                    ctMenuStrip1.Items.Add(menuItem);
                    ItemsTypeInfo.Add(indexTemp, nameList[indexTemp]);
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("SVControlForm_VideoAnalyzeSet_loadItemsInfo_" + ex.ToString());
            }

        }
        /// <summary>
        /// Records the item type chosen for the shape being drawn: each click appends the tagged
        /// index to ItemsTypeIds, which completeNewRule and completeModifyRule later copy by
        /// position into ItemsParams. It first asks the drawing control to start another graph;
        /// when that returns false and a type is already recorded, the last type is dropped and a
        /// message names the old and new types, so the click replaces rather than adds. Example:
        /// ids [0, 2], start refused, click on tag 1 gives [0, 1].
        /// </summary>
        private void ItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem currentItem = (ToolStripMenuItem)sender;
            if (!m_CTL_RuleGraphsDraw.StartRuleGraphDraw(CustomGraphsHelper.ChineseTransToGraphType(cbBoxDrawType.Text)))
            {
                if (ItemsTypeIds.Count > 0)
                {
                    // The last recorded id is looked up in ItemsTypeInfo; ids come from menu tags,
                    // which loadItemsInfo also added as map keys.
                    string labelText = "将" + ItemsTypeInfo[ItemsTypeIds[ItemsTypeIds.Count - 1]] + "替换成{0}";
                    ItemsTypeIds.RemoveAt(ItemsTypeIds.Count - 1);
                    MessageBox.Show(string.Format(labelText, ItemsTypeInfo[(int)currentItem.Tag]));
                }
            }
            ItemsTypeIds.Add((int)currentItem.Tag);

            
        }

        /// <summary>
        /// Closing can be stopped at either of two confirmations; once both pass it stops video,
        /// clears the cache and graphs, and detaches the target. If the first prompt is accepted
        /// and the second cancelled, the work status has already been reset by resetWorkStatus.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // 5.如果当前有操作正在进行且未完成,提示操作将中断
            if (m_workStatus != eWorkStatus.bFree)
            {
                if (DialogResult.Cancel == MessageBox.Show("当前有操作未完成，继续将取消这些操作", "操作提示", MessageBoxButtons.OKCancel))
                {
                    e.Cancel = true;
                    return;
                }

                //重置工作状态
                resetWorkStatus();
            }

            //6.如果有需要更新的规则列表未提交，警告
            if (m_bNeedSubmitRuleList)
            {
                if (DialogResult.Cancel == MessageBox.Show("当前更新的数据未提交，继续将丢失这些数据", "操作提示", MessageBoxButtons.OKCancel))
                {
                    e.Cancel = true;
                    return;
                }
                // The flag is cleared so the discarded edits are not reported again; the cache
                // itself is emptied just below by updateTempRuleList(null).
                m_bNeedSubmitRuleList = false;
            }

            //停止视频展示
            m_CTL_RuleGraphsDraw.bVideoDisplay = false;

            //更新规则列表
            updateTempRuleList(null);

            //重置目标
            resetTarget();
        }

        protected override void OnClosed(EventArgs e)
        {
        }

        #region 界面控件操作

        /// <summary>
        /// Switches every editing control on or off as one group; the status label text is set
        /// separately by the callers.
        /// </summary>
        private void setFormControlsEnable(bool _bEnable)
        {
            btNewRule.Enabled = _bEnable;
            btSetGraphDrawType.Enabled = _bEnable;
            btRestartDrawGraph.Enabled = _bEnable;
            btCompleteRuleSet.Enabled = _bEnable;
            btCancelRuleSet.Enabled = _bEnable;
            btSubmitRuleList.Enabled = _bEnable;
            btUpdateRuleList.Enabled = _bEnable;
            cbBoxDrawType.Enabled = _bEnable;
            
            m_CTL_RuleGraphsDraw.Enabled = _bEnable;

            listViewRule.Enabled = _bEnable;
        }

        /// <summary>
        /// Hides both panels, then shows the one for _ruleType and sets its edit mode; any other
        /// type, bNULL included, leaves both hidden. Unlike showRuleParamControl it imports no
        /// values, so a shown panel keeps whatever it held before.
        /// </summary>
        private void setRuleParamControlVisible(GSTR_eVACoreRuleType _ruleType, bool _bEnable)
        {
            m_ruleParamCTL_HARFS.Visible = false;
            m_ruleParamCTL_ItemsPlaced.Visible = false;
            switch (_ruleType)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    m_ruleParamCTL_HARFS.Visible = true;
                    m_ruleParamCTL_HARFS.SetRuleParamEditEnable(_bEnable);
                    break;
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    m_ruleParamCTL_ItemsPlaced.Visible = true;
                    m_ruleParamCTL_ItemsPlaced.SetRuleParamEditEnable(_bEnable);
                    break;
            }
        }

        /// <summary>
        /// Changes only the edit mode of the panel for _ruleType; visibility is left as it is and
        /// unknown types change nothing.
        /// </summary>
        private void setRuleParamControlEnable(GSTR_eVACoreRuleType _ruleType, bool _bEnable)
        {
            switch (_ruleType)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    m_ruleParamCTL_HARFS.SetRuleParamEditEnable(_bEnable);
                    break;
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    m_ruleParamCTL_ItemsPlaced.SetRuleParamEditEnable(_bEnable);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Picks the panel by the form's m_RuleType rather than by the rule's own type. A null rule
        /// leaves the HARFS panel hidden, while for items-placed it builds an empty rule with blank
        /// employee fields so the panel is shown cleared.
        /// </summary>
        private void showRuleParamControl(GSTR_VACoreRuleModel _rule,bool _bEnable)
        {
            //1.更新规则参数控件显示==================
            m_ruleParamCTL_HARFS.Visible = false;
            m_ruleParamCTL_ItemsPlaced.Visible = false;
            switch (m_RuleType)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    if (null == _rule)//2013-10-17 添加，选择多个规则时，控件数据置为默认值
                    {
                        break;
                    }
                    m_ruleParamCTL_HARFS.Visible = true;
                    m_ruleParamCTL_HARFS.SetRuleParamEditEnable(_bEnable);
                    m_ruleParamCTL_HARFS.ImportRuleParam(_rule);
                    break;
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    if (null == _rule)
                    {
                        // The blank rule gives the panel empty employee values to import, which is
                        // how a new items-placed rule starts with a clear panel.
                        GSTR_VACoreRuleItemsPlaced itemsPlaced = new GSTR_VACoreRuleItemsPlaced();
                        itemsPlaced.EmployeeId = "";
                        itemsPlaced.EmployeeName = "";
                        _rule = itemsPlaced;
                    }
                    m_ruleParamCTL_ItemsPlaced.Visible = true;
                    m_ruleParamCTL_ItemsPlaced.SetRuleParamEditEnable(_bEnable);
                    m_ruleParamCTL_ItemsPlaced.ImportRuleParam(_rule);
                    break;
            }

        }

        /// <summary>
        /// Fills the given rule from the panel chosen by m_RuleType; for any other rule type bRet
        /// stays false, so the failure message is shown and false returned.
        /// </summary>
        private bool exportRuleParam(GSTR_VACoreRuleModel _rule)
        {
            //1.传入参数检测
            if (null == _rule)
            {
                MessageBox.Show("导出规则参数失败：传入规则对象为null", "错误提示");
                return false;
            }

            //2.导出规则参数===================
            bool bRet = false;
            switch (m_RuleType)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    bRet = m_ruleParamCTL_HARFS.ExportRuleParam(_rule);
                    break;
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    bRet = m_ruleParamCTL_ItemsPlaced.ExportRuleParam(_rule);
                    break;
            }

            //3.检测参数面板返回参数导出结果
            if (!bRet)
            {
                MessageBox.Show("导出规则参数失败!");
            }
            
            return bRet;
        }

        /// <summary>
        /// Replaces the cache, counters, list rows and graphs with the given rules. Null clears all
        /// of them and returns without a redraw; a list, even an empty one, has each rule passed
        /// through CopyVACoreRuleObject, the result stored in the cache, and the counter slot for
        /// its type raised by one. Example: two HARFS rules and one items-placed rule raise two
        /// slots by 2 and 1. The counters must be filled before updateRuleGraphsDrawCTL, because
        /// DecodeRuleID reads them.
        /// </summary>
        private void updateTempRuleList(List<GSTR_VACoreRuleModel> _ruleList)
        {
            //1.缓存参数检测
            if (null == _ruleList)//2013-10-17 添加，选择多个规则时，控件数据置为默认值
            {
                mTempRuleList.Clear();
                zeroTempRuleNums();
                //更新规则列表界面控件
                listViewRule.BeginUpdate();
                listViewRule.Items.Clear();
                listViewRule.EndUpdate();
                //更新规则绘制界面控件
                m_CTL_RuleGraphsDraw.ClearAllRuleGraphDraw();
                m_CTL_RuleGraphsDraw.GGraphManager.ClearGGraphs();
                return;
            }

            //2.更新缓存参数===================
            mTempRuleList.Clear();
            zeroTempRuleNums();
            if (null != _ruleList)//2013-10-17 添加，选择多个规则时，控件数据置为默认值
            {
                foreach (GSTR_VACoreRuleModel ruleTemp in _ruleList)
                {
                    mTempRuleList.Add(GSTR_VACoreDataHelper.CopyVACoreRuleObject(ruleTemp));
                    //更新缓存计数
                    mTempRuleNums[GSTR_VACoreDataHelper.GetVACoreID(ruleTemp.RuleType)]++;
                }
            }

            //3.更新界面控件=====================
            
            //1>.更新规则列表界面控件
            updateListViewRule();

            //2>.更新规则绘制界面控件
            updateRuleGraphsDrawCTL();
        }

        /// <summary>
        /// Rebuilds the list rows from mTempRuleList. Called from another thread, it re-invokes
        /// itself through Control.Invoke, which runs the rebuild on the thread that owns
        /// listViewRule and makes the caller wait until it is done.
        /// </summary>
        private void updateListViewRule()
        {
            //1.跨线程样例：
            //线程句柄 = 新线程函数(新线程委托) : System.Thread.ParameterizedThreadStart(函数1)
            //新线程委托 = 当前窗口句柄|控件句柄.Invoke(代理函数1，函数1参数)
            //代理函数1：
                //函数1(函数1参数)

            if (listViewRule.InvokeRequired) //其他线程调用此方法
            {
                DE_UpdateListViewRule _updateListViewRule = new DE_UpdateListViewRule(updateListViewRule);
                listViewRule.Invoke(_updateListViewRule, null);
            }
            else 
            {
                //2.更新界面===============================
                listViewRule.BeginUpdate();
                listViewRule.Items.Clear();
                foreach (GSTR_VACoreRuleModel ruleTemp in mTempRuleList)
                {
                    ListViewItem listViewItemTemp = new ListViewItem();
                    // The tag holds the cached rule object itself, so the modify and delete
                    // handlers can reach and remove it by reference.
                    listViewItemTemp.Tag = ruleTemp;//规则对象
                    //列表维度数据：
                    listViewItemTemp.SubItems.Add(ruleTemp.RuleID.ToString());
                    listViewItemTemp.SubItems.Add(GSTR_VACoreDataHelper.RuleTypeTransToChinese(ruleTemp.RuleType));
                    //添加到列表
                    listViewRule.Items.Add(listViewItemTemp);
                }
                listViewRule.EndUpdate();
            }
        }

        /// <summary>
        /// Resets the same seven slots the constructor allocated.
        /// </summary>
        private void zeroTempRuleNums()
        {
            for (int i = 0; i < 7; i++)
            {
                mTempRuleNums[i] = 0;
            }
        }

        /// <summary>
        /// Pauses video, clears the graph layers and rebuilds one graph per cached rule, then turns
        /// video back on. A rule whose decoded ID is already taken is traced and gets no graph,
        /// though it stays in the cache and the list.
        /// </summary>
        private void updateRuleGraphsDrawCTL()
        {
            m_CTL_RuleGraphsDraw.bVideoDisplay = false;

            //1.清空所有图层
            m_CTL_RuleGraphsDraw.ClearAllRuleGraphDraw();
            m_CTL_RuleGraphsDraw.GGraphManager.ClearGGraphs();

            //2.将指定规则类型的规则列表创建成图层显示
            foreach (GSTR_VACoreRuleModel ruleTemp in mTempRuleList)
            {
                CustomGGraphObject graphObject = new CustomGGraphObject();
                RuntimeHelper.VARuleTransToGGraph(ruleTemp, graphObject);
                // DecodeRuleID depends on mTempRuleNums, so the counts must match the cache at
                // this point.
                int graphID = GSTR_VACoreDataHelper.DecodeRuleID(ruleTemp.RuleType, ruleTemp.RuleID, mTempRuleNums);//2013-10-17 添加，列表显示编号转换为绘图编号
                if (m_CTL_RuleGraphsDraw.GGraphManager.IsFreeGGraphID(graphID))
                {
                    m_CTL_RuleGraphsDraw.GGraphManager.AddGGrapph(graphID, graphObject);//2013-10-17 添加，设置编号
                }
                else
                {
                    Trace.TraceError("SVControlForm_VideoAnalyzeSet：执行updatem_CTL_RuleGraphsDraw()函数失败（向规则图形绘制控件添加规则图形时失败）");
                }
            }

            m_CTL_RuleGraphsDraw.bVideoDisplay = true;
        }

        #endregion

        #region 功能函数

        /// <summary>
        /// Rejects a null target or a second target with a message. On success it attaches the
        /// three handlers, marks the form as bound, copies the target's rule type into m_RuleType
        /// for OnLoad to use, and reattaches the cache that resetTarget detached.
        /// </summary>
        private bool setTarget(ISVToVideoAnalyzeSet _target)
        {
            if (null == _target)
            {
                MessageBox.Show("SVControlForm_VideoAnalyzeSet：执行setTarget()函数失败（参数_target=null）");
                return false;
            }
            if (m_bSetTarget)
            {
                MessageBox.Show("SVControlForm_VideoAnalyzeSet：执行setTarget()函数失败（当前状态不予许调用该函数）");
                return false;
            }

            mTarget = _target;
            mTarget.Event_UpdateVideoStream += mOnDealVideoStreamEvent;
            mTarget.Event_UpdateVARule += mOnDealAnalyzeRuleEvent;
            mTarget.Event_UpdateVAParam += mOnDealAnalyzeParamEvent;
            m_bSetTarget = true;

            m_RuleType = _target.RuleType;

            // resetTarget sets this property to null, so it is set again for a target bound after
            // an earlier reset.
            m_CTL_RuleGraphsDraw._IYUVCache = mIYUVCache;  
            
            m_CTL_RuleGraphsDraw.bVideoDisplay = true;

            return true;
        }

        /// <summary>
        /// Undoes setTarget: detaches the same handler instances, drops the target, detaches the
        /// cache from the drawing control and closes it. When no target is set it does nothing.
        /// </summary>
        private void resetTarget()
        {
            if (m_bSetTarget)
            {
                mTarget.Event_UpdateVideoStream -= mOnDealVideoStreamEvent;
                mTarget.Event_UpdateVARule -= mOnDealAnalyzeRuleEvent;
                mTarget.Event_UpdateVAParam -= mOnDealAnalyzeParamEvent;
                mTarget = null;
                m_bSetTarget = false;
                m_CTL_RuleGraphsDraw._IYUVCache = null;
                m_CTL_RuleGraphsDraw.bVideoDisplay = false;
                mIYUVCache.YUVCache_Close();
            }
        }

        /// <summary>
        /// Runs on whichever thread raises the target's event and takes no lock. The cache is
        /// initialised lazily from the first frame, with 3 and that frame's size and dimensions,
        /// and then each frame, the first included, is inserted.
        /// </summary>
        private void onDealVideoStream(GSTR_SCENEVIEW_CONFIG sv_config, byte[] video_data, int data_size, int video_width, int video_height, int video_dataType)
        {
            if (null != mIYUVCache)
            {
                if (!mIYUVCache.IsInit)
                {
                    // Initialisation happens once; later frames with a different size or
                    // dimensions are inserted without initialising again.
                    mIYUVCache.YUVCache_Init(3, data_size, video_width, video_height);
                }
                mIYUVCache.YUVCache_Insert(video_data, data_size, video_width, video_height);
                
            }
        }
        /// <summary>
        /// While idle, a pushed list replaces the cache, even when m_bNeedSubmitRuleList is set,
        /// and the flag is left as it is. During a new or modify edit the push is traced and
        /// dropped, not queued, so the cache can differ from the target until the next refresh.
        /// </summary>
        private void onDealAnalyzeRule(GSTR_SCENEVIEW_CONFIG sv_config, List<GSTR_VACoreRuleModel> list_rule)
        {
            if (m_workStatus == eWorkStatus.bFree)
            {
                updateTempRuleList(list_rule);
            }
            else
            {
                Trace.TraceInformation("在IMCoreRuleSetForm对象中，执行onDealAnalyzeRule()函数时，未更新规则列表(m_eVINStatus!=eVINStatus.bFree)");
            }
        }

        private void onDealAnalyzeParam(GSTR_SCENEVIEW_CONFIG sv_config, List<GSTR_VACoreParamModel> list_param)
        {
            Trace.TraceInformation("在IMCoreRuleSetForm对象中，执行onDealAnalyzeParam()函数时，未定义实现方案");
        }

        //工作状态
        #region 重置工作状态
        private void resetWorkStatus()
        {
            // Returns to idle with no current rule (-1). With bNULL the combo box gets no items,
            // and only ClearAllRuleGraphDraw is called here, unlike updateTempRuleList, which also
            // calls GGraphManager.ClearGGraphs.
            m_workStatus = eWorkStatus.bFree;
            m_currentRuleType = GSTR_eVACoreRuleType.bNULL;
            m_currentRuleID = -1;
            cbBoxDrawType_SetItemValues(GSTR_eVACoreRuleType.bNULL);
            m_CTL_RuleGraphsDraw.ClearAllRuleGraphDraw();
        }
        #endregion

        #region cbBoxDrawType相关函数
        /// <summary>
        /// Setting SelectedIndex to 0 raises SelectedIndexChanged, so
        /// cbBoxDrawType_SelectedIndexChanged starts a draw at once. The new-rule handlers set
        /// m_workStatus before calling this so that handler does not reject the change, and its
        /// lock on mLockObject is re-entered on the same thread, which Monitor allows.
        /// </summary>
        private void cbBoxDrawType_SetItemValues(GSTR_eVACoreRuleType _ruleType)
        {
            cbBoxDrawType.Items.Clear();
            switch (_ruleType)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    cbBoxDrawType.Items.Add(CustomGraphsHelper.GraphTypeTransToChinese(eCustomGraphDrawType.bRectangle));
                    cbBoxDrawType.Items.Add(CustomGraphsHelper.GraphTypeTransToChinese(eCustomGraphDrawType.bPolygon));
                    cbBoxDrawType.SelectedIndex = 0;
                    break;
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    cbBoxDrawType.Items.Add(CustomGraphsHelper.GraphTypeTransToChinese(eCustomGraphDrawType.bPolygon));
                    cbBoxDrawType.SelectedIndex = 0;
                    break;
            }
        }
        #endregion

        #region 完成新建或修改规则
        /// <summary>
        /// Builds a new rule of m_currentRuleType, fills it from the parameter panel, applies the
        /// items-placed checks and item types, takes the shape from the active graph and appends
        /// the rule to the cache. Each failure shows a message and returns false with the cache
        /// unchanged; the work status is reset only by the caller on success, so the user can
        /// correct the input and press complete again.
        /// </summary>
        private bool completeNewRule()
        {
            //0.检测规则图形状态
            if (eCustomGraphStatus.bCompleted != m_CTL_RuleGraphsDraw.ActiveGraph.GraphStatus)
            {
                MessageBox.Show("完成规则失败[提示：规则绘制控件中ActiveGraph.GraphStatus != eCustomGraphStatus.BeFree]", "错误提示");
                return false;
            }

            //1.获取新规则参数=======================
            GSTR_VACoreRuleModel newRule = GSTR_VACoreDataHelper.CreateVACoreRuleObject(m_currentRuleType);
            // Both IDs get the free graph ID that the new-rule handler took from GetFreeGGraphID.
            newRule.RuleID = m_currentRuleID;
            newRule.RuleTempID = m_currentRuleID;
            if (null == newRule)
            {
                MessageBox.Show("完成规则失败[提示：创建指定类型的新规则失败]", "错误提示");
                return false;
            }

            if (!exportRuleParam(newRule))//导出规则参数
            {
                return false;
            }
            //2013-01-07
            if (newRule.RuleType == GSTR_eVACoreRuleType.bItemsPlaced)
            {
                GSTR_VACoreRuleItemsPlaced itemsPlaced = (GSTR_VACoreRuleItemsPlaced)newRule;
                // The rectangle ID is tied to the same number as the rule ID.
                itemsPlaced.RectId = m_currentRuleID;
                if (string.IsNullOrEmpty(itemsPlaced.EmployeeId))
                {
                    MessageBox.Show("完成规则失败[提示：规则中没有设置员工]", "错误提示");
                    return false;
                }

                #region 是否有规则的EmployeeId重复

                // The employee must not appear on any cached rule; the new rule is not in
                // mTempRuleList yet, so it cannot match itself.
                if (mTempRuleList.Count > 0)
                {
                    foreach (GSTR_VACoreRuleItemsPlaced item in mTempRuleList)
                    {
                        if (item.EmployeeId == itemsPlaced.EmployeeId)
                        {
                            MessageBox.Show("完成规则失败[提示：规则中设置了重复的员工]", "错误提示");
                            return false;
                        }
                    }
                }
                #endregion

                // The i-th recorded item type goes into the i-th entry of ItemsParams, which the
                // export above has to have sized. Example: ItemsTypeIds [2, 0] sets entries 0 and
                // 1 to types 2 and 0, with their names from ItemsTypeInfo.
                for (int i = 0; i < ItemsTypeIds.Count; i++)
                {
                    itemsPlaced.ItemsParams[i].Type = ItemsTypeIds[i];
                    itemsPlaced.ItemsParams[i].TypeName = ItemsTypeInfo[ItemsTypeIds[i]];
                }
            }
            //3.添加规则到缓存====================
            RuntimeHelper.GGraphTransToVARule(newRule,m_CTL_RuleGraphsDraw.ActiveGGraph);
            mTempRuleList.Add(newRule);
            return true;
        }

        /// <summary>
        /// Follows completeNewRule step for step, except for the duplicate-employee rule and the
        /// last step, which writes the result onto the cached rule instead of appending it.
        /// </summary>
        private bool completeModifyRule()
        {
            //0.检测规则图形状态
            if (eCustomGraphStatus.bCompleted != m_CTL_RuleGraphsDraw.ActiveGraph.GraphStatus)
            {
                MessageBox.Show("完成规则失败[提示：规则绘制控件中ActiveGraph.GraphStatus != eCustomGraphStatus.BeFree]", "错误提示");
                return false;
            }

            //1.获取新规则参数==================
            GSTR_VACoreRuleModel newRule = GSTR_VACoreDataHelper.CreateVACoreRuleObject(m_currentRuleType);
            // The Find below matches this value against cached RuleID values, so the stored graph
            // ID and the rule's RuleID have to be equal for the lookup to hit.
            newRule.RuleID = m_currentRuleID;
            newRule.RuleTempID = m_currentRuleID;
            if (null == newRule)
            {
                MessageBox.Show("完成规则失败[提示：创建指定类型的新规则失败]", "错误提示");
                return false;
            }

            if (!exportRuleParam(newRule))//导出规则参数
            {
                return false;
            }
            //2013-01-07
            if ( newRule.RuleType == GSTR_eVACoreRuleType.bItemsPlaced)
            {
                GSTR_VACoreRuleItemsPlaced itemsPlaced = (GSTR_VACoreRuleItemsPlaced)newRule;
                itemsPlaced.RectId = m_currentRuleID;
                if (string.IsNullOrEmpty(itemsPlaced.EmployeeId))
                {
                    MessageBox.Show("完成规则失败[提示：规则中没有设置员工]", "错误提示");
                    return false;
                }
                #region 是否有规则的EmployeeId重复

                if (mTempRuleList.Count > 0)
                {
                    // A rule whose employee matches only passes when it is the rule being edited.
                    foreach (GSTR_VACoreRuleItemsPlaced item in mTempRuleList)
                    {
                        if (item.EmployeeId == itemsPlaced.EmployeeId)
                        {
                            if (m_currentRuleID != item.RuleID)
                            {
                                MessageBox.Show("完成规则失败[提示：规则中设置了重复的员工]", "错误提示");
                                return false;
                            }
                        }
                    }
                }
                #endregion

                // Item types are copied by position as in completeNewRule; ItemsTypeIds is not
                // cleared when a modify starts, so it still holds whatever was last recorded.
                for (int i = 0; i < ItemsTypeIds.Count;i++ )
                {
                    itemsPlaced.ItemsParams[i].Type = ItemsTypeIds[i];
                    itemsPlaced.ItemsParams[i].TypeName = ItemsTypeInfo[ItemsTypeIds[i]];
                }
            }

            //3.修改缓存规则参数
            RuntimeHelper.GGraphTransToVARule(newRule, m_CTL_RuleGraphsDraw.ActiveGGraph);
            // The rule with ID m_currentRuleID is overwritten in place, which keeps list order.
            mTempRuleList.Find(r => r.RuleID == m_currentRuleID).Copy(newRule);//对于修改的规则其顺序不变

            return true;
        }
        #endregion
        #endregion

        #region 控件事件

        /// <summary>
        /// Starts drawing the selected graph type, but only during a new or modify edit. For
        /// items-placed, the first selection after a new-rule click starts the draw and sets
        /// NewRuleFirstDrawFlag; later selections open the item-type menu at the cursor instead.
        /// For rule types other than items-placed and HARFS it does nothing.
        /// </summary>
        private void cbBoxDrawType_SelectedIndexChanged(object sender, EventArgs e)
        {
            lock (mLockObject)
            {

                if (eWorkStatus.bFree == m_workStatus)
                {
                    MessageBox.Show("无效操作（当前状态不予许开始新的绘图）", "错误提示");
                    return;
                }

                #region 2013-01-15 物品摆放规则类型
                if (m_RuleType == GSTR_eVACoreRuleType.bItemsPlaced)
                {
                    if (NewRuleFirstDrawFlag > 0)
                    {
                        // Clicks in this menu go to ItemsToolStripMenuItem_Click, which records
                        // the item type.
                        ctMenuStrip1.Show(MousePosition);
                    }
                    else
                    {
                        if (!m_CTL_RuleGraphsDraw.StartRuleGraphDraw(CustomGraphsHelper.ChineseTransToGraphType(cbBoxDrawType.Text)))
                        {
                            MessageBox.Show("无效操作（CTL_RuleGraphsDraw.StartRuleGraphDraw()返回false）", "错误提示");
                            return;
                        }
                        // From now on a selection change opens the item menu, until the next new
                        // items-placed rule sets the flag back to 0.
                        NewRuleFirstDrawFlag++;
                    }
                }
                else if (m_RuleType == GSTR_eVACoreRuleType.bHARFS)
                {
                #endregion
                    if (!m_CTL_RuleGraphsDraw.StartRuleGraphDraw(CustomGraphsHelper.ChineseTransToGraphType(cbBoxDrawType.Text)))
                    {
                        MessageBox.Show("无效操作（CTL_RuleGraphsDraw.StartRuleGraphDraw()返回false）", "错误提示");
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the shape being drawn with its own graph type, not the combo box value. It
        /// applies only while the active graph is still in bDrawing, so a completed shape cannot be
        /// restarted here; if the new start fails, the old drawing has already been cancelled.
        /// </summary>
        private void btRestartDrawGraph_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断
                if (eWorkStatus.bFree == m_workStatus)
                {
                    MessageBox.Show("无效操作（当前状态不予许开始新的绘图）", "错误提示");
                    return;
                }

                //当前工作环境判断
                if (null == m_CTL_RuleGraphsDraw.ActiveGraph)
                {
                    MessageBox.Show("无效操作（绘图控件中不存在需要重绘的图形）", "错误提示");
                    return;
                }
                if (eCustomGraphStatus.bDrawing != m_CTL_RuleGraphsDraw.ActiveGraph.GraphStatus)
                {
                    MessageBox.Show("无效操作（绘图控件中的图形状态不允许重绘）", "错误提示");
                    return;
                }

                //取消当前绘图
                eCustomGraphDrawType tempGraphType = m_CTL_RuleGraphsDraw.ActiveGraph.GraphType;
                if (!m_CTL_RuleGraphsDraw.CancelRuleGraphDraw())
                {
                    MessageBox.Show("无效操作（绘图控件中取消当前图形绘制失败）", "错误提示");
                    return;
                }
                if (!m_CTL_RuleGraphsDraw.StartRuleGraphDraw(tempGraphType))
                {
                    MessageBox.Show("无效操作（绘图控件开始绘图失败）", "错误提示");
                    return;
                }

            }
        }

        /// <summary>
        /// The constructor hides this button. The handler starts a draw of the selected type
        /// without the first-draw handling that cbBoxDrawType_SelectedIndexChanged applies to
        /// items-placed rules.
        /// </summary>
        private void btSetGraphDrawType_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断
                if (eWorkStatus.bFree == m_workStatus)
                {
                    MessageBox.Show("无效操作（当前状态不允许设置绘图类型）", "错误提示");
                    return;
                }

                if (!m_CTL_RuleGraphsDraw.StartRuleGraphDraw(CustomGraphsHelper.ChineseTransToGraphType(cbBoxDrawType.Text)))
                {
                    MessageBox.Show("无效操作（绘图控件开始绘图失败）", "错误提示");
                    return;
                }
            }
        }

        /// <summary>
        /// On success the new or changed graph is placed in the graph manager under the ID from
        /// DecodeRuleID, as a new CustomGGraphObject built from the active graph, then the edit is
        /// reset and the cache marked for submit. Only the new-rule path rebuilds the list rows;
        /// the modify path leaves them as they are.
        /// </summary>
        private void btCompleteRuleSet_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断
                switch (m_workStatus)
                {
                    case eWorkStatus.bFree://处于自由工作状态
                        MessageBox.Show("无效操作[提示：m_eVINStatus == eVINStatus.bFree]", "错误提示");
                        break;

                    case eWorkStatus.bNewRule://处于新建规则工作状态
                        if (completeNewRule()) //完成新规则
                        {
                            //将临时数据绘制事件图表到控件上
                            int graphID = GSTR_VACoreDataHelper.DecodeRuleID(m_currentRuleType,m_currentRuleID, mTempRuleNums);
                            m_CTL_RuleGraphsDraw.GGraphManager.AddGGrapph(graphID, new CustomGGraphObject(m_CTL_RuleGraphsDraw.ActiveGGraph));
                            
                            resetWorkStatus();
                            updateListViewRule();
                            setRuleParamControlVisible(GSTR_eVACoreRuleType.bNULL, false);
                            m_bNeedSubmitRuleList = true;
                            
                        }
                        break;

                    case eWorkStatus.bModifyRule://处于修改规则工作状态
                        if (completeModifyRule()) //完成规则修改
                        {
                            //将临时数据绘制事件图表到控件上
                            int graphID = GSTR_VACoreDataHelper.DecodeRuleID(m_currentRuleType,m_currentRuleID, mTempRuleNums);
                            m_CTL_RuleGraphsDraw.GGraphManager.UpdateGGrapph(graphID,
                                new CustomGGraphObject(m_CTL_RuleGraphsDraw.ActiveGGraph));

                            resetWorkStatus();
                            setRuleParamControlVisible(GSTR_eVACoreRuleType.bNULL, false);
                            m_bNeedSubmitRuleList = true;
                        }
                        break;
                }
            }
        }

        private void btCancelRuleSet_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断
                if (eWorkStatus.bFree == m_workStatus)
                {
                    MessageBox.Show("无效操作[提示：m_workStatus == eWorkStatus.bFree]", "错误提示");
                    return;
                }

                // Nothing is added to the cache on cancel; the drawing and the parameter panel are
                // cleared, and m_bNeedSubmitRuleList is left as it was.
                resetWorkStatus();
                setRuleParamControlVisible(GSTR_eVACoreRuleType.bNULL, false);
            }
        }

        private void btNewRule_Click(object sender, EventArgs e)
        {
            // Just opens the menu at the cursor; the new-rule menu handlers do the status checks.
            ctMenuStripNewRuleType.Show(MousePosition);
        }

        /// <summary>
        /// Takes no lock. Sends the whole cache in one SetVACoreRule call and clears the dirty flag
        /// only when that returns true, so a failed submit leaves the flag set and can be tried
        /// again.
        /// </summary>
        private void btSubmitRuleList_Click(object sender, EventArgs e)
        {
            //1.更新分析规则处于等待状态
            if (m_workStatus != eWorkStatus.bFree)
            {
                MessageBox.Show("提交数据失败[提示：请先完成或取消未完成的操作]", "错误提示");
                return;
            }

            //2.更新分析规则已更新
            if (!m_bNeedSubmitRuleList)
            {
                MessageBox.Show("提交数据失败[提示：当前无数据更新]", "操作提示");
                return;
            }

            //3.设置目标获得或安装选中的规则
            if (null == mTarget)
            {
                MessageBox.Show("提交数据失败[提示：mTarget=null]", "错误提示");
                return;
            }
            if (!mTarget.SetVACoreRule(mTempRuleList))
            {
                MessageBox.Show("提交数据失败[提示：mTarget.SetVACoreRule()=false]", "错误提示");
                return;
            }

            m_bNeedSubmitRuleList = false;
            MessageBox.Show("提交数据成功", "错误提示");
        }

        /// <summary>
        /// Reloads the cache from the target. If SeekVACoreRules fails and the user confirms, the
        /// list is loaded as it came back, which replaces the cache with that content; on success
        /// its rules replace the cache.
        /// </summary>
        private void btUpdateRuleList_Click(object sender, EventArgs e)
        {
            //1.更新分析规则处于等待状态
            if (m_workStatus != eWorkStatus.bFree)
            {
                MessageBox.Show("刷新数据失败[提示：请先完成或取消未完成的操作]", "错误提示");
                return;
            }

            //2.更新的数据未提交，提示未提交的数据将丢失
            if (m_bNeedSubmitRuleList)
            {
                if (DialogResult.Cancel == MessageBox.Show("当前有更新数据需要提交，继续刷新将丢失这些数据", "操作提示", MessageBoxButtons.OKCancel))
                {
                    return;
                }
            }

            //3.设置目标并安装目标规则到临时缓存中
            if (null == mTarget)
            {
                MessageBox.Show("刷新数据失败[提示：mTarget=null]", "错误提示");
                return;
            } 
            // A fresh list is handed to the target to fill, so nothing in the cache is touched
            // until updateTempRuleList runs.
            List<GSTR_VACoreRuleModel> tempRuleList = new List<GSTR_VACoreRuleModel>();
            if (!mTarget.SeekVACoreRules(tempRuleList))
            {
                if (DialogResult.Cancel == MessageBox.Show("警告：继续刷新将清空当前数据[提示：mTarget.SeekVACoreRules()=false]", "操作提示", MessageBoxButtons.OKCancel))
                {
                    //释放对象
                    tempRuleList.Clear();
                    tempRuleList = null;
                    return;
                }
            }
            
            updateTempRuleList(tempRuleList);
            // The flag is cleared only once the refresh has replaced the cache.
            m_bNeedSubmitRuleList = false;

            //释放对象
            tempRuleList.Clear();
            tempRuleList = null;
        }

        /// <summary>
        /// Enters bNewRule with the next free graph ID as the rule ID; a negative result stops the
        /// handler with a message and nothing changes. The status is set before
        /// cbBoxDrawType_SetItemValues so the selection change it raises is accepted and drawing
        /// starts at once.
        /// </summary>
        private void tsMenuItemNewHARFSRule_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断===========
                if (eWorkStatus.bFree != m_workStatus)
                {
                    MessageBox.Show("无效操作[提示：m_workStatus != eWorkStatus.bFree]", "错误提示");
                    return;
                }

                //2.检测规则数量是否已达最大值
                int freeRuleNo = m_CTL_RuleGraphsDraw.GGraphManager.GetFreeGGraphID();

                if (freeRuleNo < 0)
                {
                    MessageBox.Show("无效操作[提示：m_CTL_RuleGraphsDraw.GGraphManager.GetFreeGGraphID() < 0]", "错误提示");
                    return;
                }

                //3.加载新规则界面
                m_workStatus = eWorkStatus.bNewRule;
                m_currentRuleID = freeRuleNo;
                m_currentRuleType = GSTR_eVACoreRuleType.bHARFS;

                //4.加载规则类型
                cbBoxDrawType_SetItemValues(m_currentRuleType);
                //5.加载规则参数
                setRuleParamControlVisible(GSTR_eVACoreRuleType.bHARFS, true);
            }
        }

        /// <summary>
        /// Same flow as the HARFS new-rule handler, with the items-placed type, a cleared item list
        /// and first-draw flag, and an emptied parameter panel.
        /// </summary>
        private void tsMenuItemNewItemsPlaceRule_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断===========
                if (eWorkStatus.bFree != m_workStatus)
                {
                    MessageBox.Show("无效操作[提示：m_workStatus != eWorkStatus.bFree]", "错误提示");
                    return;
                }
                // The item choices and first-draw flag are reset after the state check, so a
                // refused click leaves the rule being drawn as it was.
                ItemsTypeIds.Clear();//用于物品多边形的第一个绘制顶点，将其他不作用的顶点覆盖到第一个顶点
                NewRuleFirstDrawFlag = 0;                

                //2.检测规则数量是否已达最大值
                int freeRuleNo = m_CTL_RuleGraphsDraw.GGraphManager.GetFreeGGraphID();

                if (freeRuleNo < 0)
                {
                    MessageBox.Show("无效操作[提示：m_CTL_RuleGraphsDraw.GGraphManager.GetFreeGGraphID() < 0]", "错误提示");
                    return;
                }

                //3.加载新规则界面
                m_workStatus = eWorkStatus.bNewRule;
                m_currentRuleID = freeRuleNo;
                m_currentRuleType = GSTR_eVACoreRuleType.bItemsPlaced;

                //4.加载规则类型
                cbBoxDrawType_SetItemValues(m_currentRuleType);
                //5.加载规则参数
                showRuleParamControl(null, true);
                // showRuleParamControl has already shown and enabled the items panel through
                // m_RuleType; this call shows it again by the rule type itself.
                setRuleParamControlVisible(GSTR_eVACoreRuleType.bItemsPlaced, true);
            }
        }

        /// <summary>
        /// While idle, one selected row shows its rule's parameters read-only and makes its graph
        /// active; any other selection clears the panel and deactivates the current active graph.
        /// During an edit, selection changes are ignored, so the panel keeps the values being
        /// edited.
        /// </summary>
        private void listViewRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                if (eWorkStatus.bFree == m_workStatus)
                {
                    if (listViewRule.SelectedItems.Count == 1)
                    {
                        ListViewItem listViewItemTemp = listViewRule.SelectedItems[0];
                        GSTR_VACoreRuleModel ruleTemp = (GSTR_VACoreRuleModel)listViewItemTemp.Tag;

                        //更新参数列表
                        showRuleParamControl(ruleTemp, false);

                        //更新图层图形的激活状态
                        int activeRuleNo = GSTR_VACoreDataHelper.DecodeRuleID(ruleTemp.RuleType, ruleTemp.RuleID, mTempRuleNums);
                        m_CTL_RuleGraphsDraw.GGraphManager.SetActiveGGraph(activeRuleNo, true);

                    }
                    else
                    {
                        showRuleParamControl(null, false);
                        m_CTL_RuleGraphsDraw.GGraphManager.SetActiveGGraph(m_CTL_RuleGraphsDraw.GGraphManager.ActiveGGraphID, false);
                    }
                }
            }
        }

        /// <summary>
        /// An idle form with one selected row can enter bModifyRule. The row's graph must become
        /// active in the drawing control, otherwise the status stays idle; the panel is loaded
        /// editable from the cached rule before the status changes.
        /// </summary>
        private void tsMenuItemModifyRule_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断==================================
                if (eWorkStatus.bFree != m_workStatus)
                {
                    MessageBox.Show("无效操作[提示：m_workStatus != eWorkStatus.bFree]", "错误提示");
                    return;
                }

                if (listViewRule.SelectedItems.Count != 1)
                {
                    MessageBox.Show("无效操作[提示：未选中规则列表中的项或选择了多项]", "错误提示");
                    return;
                }
                
                //以规则列表中选中的项进行修改=========================
                ListViewItem listViewItemTemp = listViewRule.SelectedItems[0];
                if (null == listViewItemTemp)
                {
                    MessageBox.Show("无效操作[提示：未选中规则列表中的项或选择了多项]", "错误提示");
                    return;
                }

                GSTR_VACoreRuleModel ruleTemp = (GSTR_VACoreRuleModel)listViewItemTemp.Tag;
                if (null == ruleTemp)
                {
                    MessageBox.Show("无效操作[提示：选中的规则项未加载规则对象]", "错误提示");
                    return;
                }

                // The graph ID is derived the same way as when the graphs were built, so it finds
                // this rule's graph.
                int tempGraphID = GSTR_VACoreDataHelper.DecodeRuleID(ruleTemp.RuleType, ruleTemp.RuleID, mTempRuleNums); 

                if (m_CTL_RuleGraphsDraw.SetActiveGGraph(tempGraphID))
                {
                    showRuleParamControl(ruleTemp, true);
                    // The graph ID is stored as the current rule ID, and completeModifyRule
                    // finds the rule by it.
                    m_currentRuleID = tempGraphID;
                    m_currentRuleType = ruleTemp.RuleType;
                    m_workStatus = eWorkStatus.bModifyRule;
                }
                else
                {
                    MessageBox.Show("无效操作[提示：未激活将要修改的规则图形]", "错误提示");
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the selected rule's graph and its cache entry, found by reference through the
        /// row tag, rebuilds the rows, clears the panel and marks the cache for submit.
        /// </summary>
        private void tsMenuItemDeleteRule_Click(object sender, EventArgs e)
        {
            lock (mLockObject)
            {
                //工作状态判断==================================
                if (eWorkStatus.bFree != m_workStatus)
                {
                    MessageBox.Show("无效操作[提示：m_workStatus != eWorkStatus.bFree]", "错误提示");
                    return;
                }

                if (listViewRule.SelectedItems.Count != 1)
                {
                    MessageBox.Show("无效操作[提示：未选中规则列表中的项或选择了多项]", "错误提示");
                    return;
                }
                
                //以规则列表中选中的项进行删除=========================
                ListViewItem listViewItemTemp = listViewRule.SelectedItems[0];
                GSTR_VACoreRuleModel ruleTemp = (GSTR_VACoreRuleModel)listViewItemTemp.Tag;

                //删除规则绘制控件中的规则图形
                int tempGraphID = GSTR_VACoreDataHelper.DecodeRuleID(ruleTemp.RuleType, ruleTemp.RuleID, mTempRuleNums);
                // The graph is removed before the cache entry, while ruleTemp still gives the type
                // and ID needed to derive its graph ID.
                m_CTL_RuleGraphsDraw.GGraphManager.RemoveGGraph(tempGraphID);

                //删除规则列表中的规则参数
                mTempRuleList.Remove(ruleTemp);

                //更新规则列表界面控件
                updateListViewRule();

                //清空规则参数
                showRuleParamControl(null, false);

                //缓存数据发生更新
                m_bNeedSubmitRuleList = true;
            }
        }

        #endregion

        #region Windows 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container, which holds the three context menus.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for a fixed-size window: drawing area, draw-type combo, parameter
        /// panels, rule list with its context menu, and the status strip. ctMenuStrip1 starts with
        /// three placeholder items that have no Click handler until loadItemsInfo replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageRuleSet = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_ruleParamCTL_ItemsPlaced = new BIMS_SceneControls.RuleParamControls.RuleParamCTL_ItemsPlaced();
            this.m_ruleParamCTL_HARFS = new BIMS_SceneControls.RuleParamControls.RuleParamCTL_HARFS();
            this.btCancelRuleSet = new System.Windows.Forms.Button();
            this.btCompleteRuleSet = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.listViewRule = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderRuleType = new System.Windows.Forms.ColumnHeader();
            this.ctMenuStripRuleListItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemModifyRule = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemDeleteRule = new System.Windows.Forms.ToolStripMenuItem();
            this.btUpdateRuleList = new System.Windows.Forms.Button();
            this.btNewRule = new System.Windows.Forms.Button();
            this.btSubmitRuleList = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btRestartDrawGraph = new System.Windows.Forms.Button();
            this.btSetGraphDrawType = new System.Windows.Forms.Button();
            this.cbBoxDrawType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_CTL_RuleGraphsDraw = new BIMS_FormControlLibrary.CustomGraphs.CTL_RuleGraphsDraw();
            this.tabPageParamSet = new System.Windows.Forms.TabPage();
            this.statusStripMain = new System.Windows.Forms.StatusStrip();
            this.tsStatusLabelMain = new System.Windows.Forms.ToolStripStatusLabel();
            this.ctMenuStripNewRuleType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemNewHARFSRule = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemNewItemsPlaceRule = new System.Windows.Forms.ToolStripMenuItem();
            this.ctMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Items0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Items1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Items2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabPageRuleSet.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.ctMenuStripRuleListItem.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.statusStripMain.SuspendLayout();
            this.ctMenuStripNewRuleType.SuspendLayout();
            this.ctMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageRuleSet);
            this.tabControl1.Controls.Add(this.tabPageParamSet);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(951, 506);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageRuleSet
            // 
            this.tabPageRuleSet.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.tabPageRuleSet.Controls.Add(this.groupBox2);
            this.tabPageRuleSet.Controls.Add(this.groupBox3);
            this.tabPageRuleSet.Controls.Add(this.groupBox1);
            this.tabPageRuleSet.Location = new System.Drawing.Point(4, 22);
            this.tabPageRuleSet.Name = "tabPageRuleSet";
            this.tabPageRuleSet.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRuleSet.Size = new System.Drawing.Size(943, 480);
            this.tabPageRuleSet.TabIndex = 0;
            this.tabPageRuleSet.Text = "规则设置";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_ruleParamCTL_ItemsPlaced);
            this.groupBox2.Controls.Add(this.m_ruleParamCTL_HARFS);
            this.groupBox2.Controls.Add(this.btCancelRuleSet);
            this.groupBox2.Controls.Add(this.btCompleteRuleSet);
            this.groupBox2.Location = new System.Drawing.Point(692, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(236, 219);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "规则参数";
            // 
            // m_ruleParamCTL_ItemsPlaced
            // 
            this.m_ruleParamCTL_ItemsPlaced.AutoScroll = true;
            this.m_ruleParamCTL_ItemsPlaced.EmployeeId = "";
            this.m_ruleParamCTL_ItemsPlaced.EmployeeName = "";
            this.m_ruleParamCTL_ItemsPlaced.Location = new System.Drawing.Point(7, 20);
            this.m_ruleParamCTL_ItemsPlaced.Name = "m_ruleParamCTL_ItemsPlaced";
            this.m_ruleParamCTL_ItemsPlaced.Size = new System.Drawing.Size(223, 147);
            this.m_ruleParamCTL_ItemsPlaced.TabIndex = 2;
            this.m_ruleParamCTL_ItemsPlaced.Visible = false;
            // 
            // m_ruleParamCTL_HARFS
            // 
            this.m_ruleParamCTL_HARFS.AutoScroll = true;
            this.m_ruleParamCTL_HARFS.Location = new System.Drawing.Point(7, 20);
            this.m_ruleParamCTL_HARFS.Name = "m_ruleParamCTL_HARFS";
            this.m_ruleParamCTL_HARFS.Size = new System.Drawing.Size(223, 147);
            this.m_ruleParamCTL_HARFS.smileParam = 40;
            this.m_ruleParamCTL_HARFS.TabIndex = 1;
            // 
            // btCancelRuleSet
            // 
            this.btCancelRuleSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancelRuleSet.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btCancelRuleSet.Location = new System.Drawing.Point(182, 185);
            this.btCancelRuleSet.Name = "btCancelRuleSet";
            this.btCancelRuleSet.Size = new System.Drawing.Size(48, 24);
            this.btCancelRuleSet.TabIndex = 0;
            this.btCancelRuleSet.Text = "取消";
            this.btCancelRuleSet.UseVisualStyleBackColor = true;
            this.btCancelRuleSet.Click += new System.EventHandler(this.btCancelRuleSet_Click);
            // 
            // btCompleteRuleSet
            // 
            this.btCompleteRuleSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCompleteRuleSet.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btCompleteRuleSet.Location = new System.Drawing.Point(134, 185);
            this.btCompleteRuleSet.Name = "btCompleteRuleSet";
            this.btCompleteRuleSet.Size = new System.Drawing.Size(48, 24);
            this.btCompleteRuleSet.TabIndex = 0;
            this.btCompleteRuleSet.Text = "完成";
            this.btCompleteRuleSet.UseVisualStyleBackColor = true;
            this.btCompleteRuleSet.Click += new System.EventHandler(this.btCompleteRuleSet_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.listViewRule);
            this.groupBox3.Controls.Add(this.btUpdateRuleList);
            this.groupBox3.Controls.Add(this.btNewRule);
            this.groupBox3.Controls.Add(this.btSubmitRuleList);
            this.groupBox3.Location = new System.Drawing.Point(692, 231);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(236, 215);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "规则列表";
            // 
            // listViewRule
            // 
            this.listViewRule.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewRule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeaderID,
            this.columnHeaderRuleType});
            this.listViewRule.ContextMenuStrip = this.ctMenuStripRuleListItem;
            this.listViewRule.FullRowSelect = true;
            this.listViewRule.GridLines = true;
            this.listViewRule.Location = new System.Drawing.Point(7, 20);
            this.listViewRule.MultiSelect = false;
            this.listViewRule.Name = "listViewRule";
            this.listViewRule.Size = new System.Drawing.Size(223, 131);
            this.listViewRule.TabIndex = 1;
            this.listViewRule.UseCompatibleStateImageBehavior = false;
            this.listViewRule.View = System.Windows.Forms.View.Details;
            this.listViewRule.SelectedIndexChanged += new System.EventHandler(this.listViewRule_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 0;
            // 
            // columnHeaderID
            // 
            this.columnHeaderID.Text = "序号";
            this.columnHeaderID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeaderRuleType
            // 
            this.columnHeaderRuleType.Text = "规则类型";
            this.columnHeaderRuleType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeaderRuleType.Width = 140;
            // 
            // ctMenuStripRuleListItem
            // 
            this.ctMenuStripRuleListItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemModifyRule,
            this.tsMenuItemDeleteRule});
            this.ctMenuStripRuleListItem.Name = "contextMenuStrip1";
            this.ctMenuStripRuleListItem.Size = new System.Drawing.Size(101, 48);
            // 
            // tsMenuItemModifyRule
            // 
            this.tsMenuItemModifyRule.Name = "tsMenuItemModifyRule";
            this.tsMenuItemModifyRule.Size = new System.Drawing.Size(100, 22);
            this.tsMenuItemModifyRule.Text = "修改";
            this.tsMenuItemModifyRule.Click += new System.EventHandler(this.tsMenuItemModifyRule_Click);
            // 
            // tsMenuItemDeleteRule
            // 
            this.tsMenuItemDeleteRule.Name = "tsMenuItemDeleteRule";
            this.tsMenuItemDeleteRule.Size = new System.Drawing.Size(100, 22);
            this.tsMenuItemDeleteRule.Text = "删除";
            this.tsMenuItemDeleteRule.Click += new System.EventHandler(this.tsMenuItemDeleteRule_Click);
            // 
            // btUpdateRuleList
            // 
            this.btUpdateRuleList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btUpdateRuleList.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btUpdateRuleList.Location = new System.Drawing.Point(182, 183);
            this.btUpdateRuleList.Name = "btUpdateRuleList";
            this.btUpdateRuleList.Size = new System.Drawing.Size(48, 24);
            this.btUpdateRuleList.TabIndex = 0;
            this.btUpdateRuleList.Text = "刷新";
            this.btUpdateRuleList.UseVisualStyleBackColor = true;
            this.btUpdateRuleList.Click += new System.EventHandler(this.btUpdateRuleList_Click);
            // 
            // btNewRule
            // 
            this.btNewRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btNewRule.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btNewRule.Location = new System.Drawing.Point(7, 183);
            this.btNewRule.Name = "btNewRule";
            this.btNewRule.Size = new System.Drawing.Size(48, 24);
            this.btNewRule.TabIndex = 0;
            this.btNewRule.Text = "新建";
            this.btNewRule.UseVisualStyleBackColor = true;
            this.btNewRule.Click += new System.EventHandler(this.btNewRule_Click);
            // 
            // btSubmitRuleList
            // 
            this.btSubmitRuleList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSubmitRuleList.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btSubmitRuleList.Location = new System.Drawing.Point(134, 183);
            this.btSubmitRuleList.Name = "btSubmitRuleList";
            this.btSubmitRuleList.Size = new System.Drawing.Size(48, 24);
            this.btSubmitRuleList.TabIndex = 0;
            this.btSubmitRuleList.Text = "提交";
            this.btSubmitRuleList.UseVisualStyleBackColor = true;
            this.btSubmitRuleList.Click += new System.EventHandler(this.btSubmitRuleList_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btRestartDrawGraph);
            this.groupBox1.Controls.Add(this.btSetGraphDrawType);
            this.groupBox1.Controls.Add(this.cbBoxDrawType);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.m_CTL_RuleGraphsDraw);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(678, 440);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "规则绘制区域";
            // 
            // btRestartDrawGraph
            // 
            this.btRestartDrawGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btRestartDrawGraph.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btRestartDrawGraph.Location = new System.Drawing.Point(581, 403);
            this.btRestartDrawGraph.Name = "btRestartDrawGraph";
            this.btRestartDrawGraph.Size = new System.Drawing.Size(75, 23);
            this.btRestartDrawGraph.TabIndex = 10;
            this.btRestartDrawGraph.Text = "重画";
            this.btRestartDrawGraph.UseVisualStyleBackColor = true;
            this.btRestartDrawGraph.Click += new System.EventHandler(this.btRestartDrawGraph_Click);
            // 
            // btSetGraphDrawType
            // 
            this.btSetGraphDrawType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btSetGraphDrawType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btSetGraphDrawType.Location = new System.Drawing.Point(209, 404);
            this.btSetGraphDrawType.Name = "btSetGraphDrawType";
            this.btSetGraphDrawType.Size = new System.Drawing.Size(75, 23);
            this.btSetGraphDrawType.TabIndex = 8;
            this.btSetGraphDrawType.Text = "设置";
            this.btSetGraphDrawType.UseVisualStyleBackColor = true;
            this.btSetGraphDrawType.Click += new System.EventHandler(this.btSetGraphDrawType_Click);
            // 
            // cbBoxDrawType
            // 
            this.cbBoxDrawType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbBoxDrawType.ContextMenuStrip = this.ctMenuStrip1;
            this.cbBoxDrawType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBoxDrawType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbBoxDrawType.FormattingEnabled = true;
            this.cbBoxDrawType.Location = new System.Drawing.Point(81, 405);
            this.cbBoxDrawType.Name = "cbBoxDrawType";
            this.cbBoxDrawType.Size = new System.Drawing.Size(121, 20);
            this.cbBoxDrawType.TabIndex = 7;
            this.cbBoxDrawType.SelectedIndexChanged += new System.EventHandler(this.cbBoxDrawType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.label1.Location = new System.Drawing.Point(14, 409);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "绘图类型：";
            // 
            // m_CTL_RuleGraphsDraw
            // 
            this.m_CTL_RuleGraphsDraw._IYUVCache = null;
            this.m_CTL_RuleGraphsDraw.BackColor = System.Drawing.Color.Black;
            this.m_CTL_RuleGraphsDraw.bDrawGGraphsManager = true;
            this.m_CTL_RuleGraphsDraw.bGraphDrawOrModifyEnable = true;
            this.m_CTL_RuleGraphsDraw.bVideoDisplay = false;
            this.m_CTL_RuleGraphsDraw.DownKey = System.Windows.Forms.Keys.None;
            this.m_CTL_RuleGraphsDraw.ForeColor = System.Drawing.Color.White;
            this.m_CTL_RuleGraphsDraw.Location = new System.Drawing.Point(16, 26);
            this.m_CTL_RuleGraphsDraw.Name = "m_CTL_RuleGraphsDraw";
            this.m_CTL_RuleGraphsDraw.Size = new System.Drawing.Size(640, 360);
            this.m_CTL_RuleGraphsDraw.TabIndex = 0;
            this.m_CTL_RuleGraphsDraw.Text = "ctL_RuleGraphsDraw1";
            // 
            // tabPageParamSet
            // 
            this.tabPageParamSet.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.tabPageParamSet.Location = new System.Drawing.Point(4, 22);
            this.tabPageParamSet.Name = "tabPageParamSet";
            this.tabPageParamSet.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageParamSet.Size = new System.Drawing.Size(943, 480);
            this.tabPageParamSet.TabIndex = 1;
            this.tabPageParamSet.Text = "参数设置";
            // 
            // statusStripMain
            // 
            this.statusStripMain.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.statusStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatusLabelMain});
            this.statusStripMain.Location = new System.Drawing.Point(0, 484);
            this.statusStripMain.Name = "statusStripMain";
            this.statusStripMain.Size = new System.Drawing.Size(951, 22);
            this.statusStripMain.TabIndex = 1;
            this.statusStripMain.Text = "statusStrip1";
            // 
            // tsStatusLabelMain
            // 
            this.tsStatusLabelMain.Name = "tsStatusLabelMain";
            this.tsStatusLabelMain.Size = new System.Drawing.Size(68, 17);
            this.tsStatusLabelMain.Text = "状态：就绪";
            // 
            // ctMenuStripNewRuleType
            // 
            this.ctMenuStripNewRuleType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemNewHARFSRule,
            this.tsMenuItemNewItemsPlaceRule});
            this.ctMenuStripNewRuleType.Name = "ctMenuStripNewRuleType";
            this.ctMenuStripNewRuleType.Size = new System.Drawing.Size(173, 48);
            // 
            // tsMenuItemNewHARFSRule
            // 
            this.tsMenuItemNewHARFSRule.Name = "tsMenuItemNewHARFSRule";
            this.tsMenuItemNewHARFSRule.Size = new System.Drawing.Size(172, 22);
            this.tsMenuItemNewHARFSRule.Text = "人体行为分析规则";
            this.tsMenuItemNewHARFSRule.Click += new System.EventHandler(this.tsMenuItemNewHARFSRule_Click);
            // 
            // tsMenuItemNewItemsPlaceRule
            // 
            this.tsMenuItemNewItemsPlaceRule.Name = "tsMenuItemNewItemsPlaceRule";
            this.tsMenuItemNewItemsPlaceRule.Size = new System.Drawing.Size(172, 22);
            this.tsMenuItemNewItemsPlaceRule.Text = "物品摆放分析规则";
            this.tsMenuItemNewItemsPlaceRule.Click += new System.EventHandler(this.tsMenuItemNewItemsPlaceRule_Click);
            // 
            // ctMenuStrip1
            // 
            this.ctMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Items0ToolStripMenuItem,
            this.Items1ToolStripMenuItem,
            this.Items2ToolStripMenuItem});
            this.ctMenuStrip1.Name = "ctMenuStrip1";
            this.ctMenuStrip1.Size = new System.Drawing.Size(113, 70);
            // 
            // Items0ToolStripMenuItem
            // 
            this.Items0ToolStripMenuItem.Name = "Items0ToolStripMenuItem";
            this.Items0ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.Items0ToolStripMenuItem.Text = "杯子";
            // 
            // Items1ToolStripMenuItem
            // 
            this.Items1ToolStripMenuItem.Name = "Items1ToolStripMenuItem";
            this.Items1ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.Items1ToolStripMenuItem.Text = "显示器";
            // 
            // Items2ToolStripMenuItem
            // 
            this.Items2ToolStripMenuItem.Name = "Items2ToolStripMenuItem";
            this.Items2ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.Items2ToolStripMenuItem.Text = "打印机";
            // 
            // SVControlForm_VideoAnalyzeSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.ClientSize = new System.Drawing.Size(951, 506);
            this.Controls.Add(this.statusStripMain);
            this.Controls.Add(this.tabControl1);
            this.MaximumSize = new System.Drawing.Size(967, 544);
            this.MinimumSize = new System.Drawing.Size(967, 544);
            this.Name = "SVControlForm_VideoAnalyzeSet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BIMS-场景视角视频分析设置窗口";
            this.tabControl1.ResumeLayout(false);
            this.tabPageRuleSet.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ctMenuStripRuleListItem.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStripMain.ResumeLayout(false);
            this.statusStripMain.PerformLayout();
            this.ctMenuStripNewRuleType.ResumeLayout(false);
            this.ctMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region 控件设计器生成的成员变量

        private TabControl tabControl1;
        private TabPage tabPageRuleSet;
        private TabPage tabPageParamSet;
        private StatusStrip statusStripMain;

        private GroupBox groupBox1;
        private CTL_RuleGraphsDraw m_CTL_RuleGraphsDraw;
        private Button btRestartDrawGraph;
        private Button btSetGraphDrawType;
        private ComboBox cbBoxDrawType;
        private Label label1;
        private GroupBox groupBox3;
        private ListView listViewRule;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeaderID;
        private ColumnHeader columnHeaderRuleType;
        private Button btUpdateRuleList;
        private Button btNewRule;
        private Button btSubmitRuleList;
        private GroupBox groupBox2;
        private Button btCancelRuleSet;
        private Button btCompleteRuleSet;
        private ContextMenuStrip ctMenuStripRuleListItem;
        private ToolStripMenuItem tsMenuItemModifyRule;
        private ToolStripMenuItem tsMenuItemDeleteRule;
        private ContextMenuStrip ctMenuStripNewRuleType;
        private ToolStripMenuItem tsMenuItemNewHARFSRule;//规则类型菜单list
        private ToolStripStatusLabel tsStatusLabelMain;//View状态显示
        private RuleParamControls.RuleParamCTL_HARFS m_ruleParamCTL_HARFS;//规则参数控件
        /// <summary>
        /// Item type index to display name; filled by loadItemsInfo and read when recording or
        /// exporting item types.
        /// </summary>
        private Dictionary<int, string> ItemsTypeInfo = new Dictionary<int, string>();

        private ToolStripMenuItem tsMenuItemNewItemsPlaceRule;
        private RuleParamControls.RuleParamCTL_ItemsPlaced m_ruleParamCTL_ItemsPlaced;//物品摆放规则参数控件
        private ContextMenuStrip ctMenuStrip1;
        private ToolStripMenuItem Items0ToolStripMenuItem;
        private ToolStripMenuItem Items1ToolStripMenuItem;
        private ToolStripMenuItem Items2ToolStripMenuItem;
        /// <summary>
        /// Item types chosen for the rule being drawn, in click order; cleared when a new
        /// items-placed rule starts.
        /// </summary>
        private List<int> ItemsTypeIds = new List<int>();
        #endregion

        #region 成员变量

        //名词解释：
        //1.规则：用于定义某类型对象的行为状态，当物体的行为符合规则定义则触发事件
        //2.某类型规则：用于定义某类型对象行为的一定规则
        //  编程实现：控件、缓存、数据库表已相同规则分为不同类型
        //3.规则编号：用于表示相同规则类型中的规则从0开始到M-1整数编号
        //4.规则图层编号：用于绘图控件中的图形的编号，编程实现：控件中的图形根据绘图规则类型从1001开始到1999整数编号

        //工作状态
        private enum eWorkStatus
        {
            /// <summary>
            /// Idle; new-rule, modify and target-push handlers require this status, while the
            /// drawing handlers require it not to be set.
            /// </summary>
            bFree = 0,      //自由
            bNewRule = 1,   //新建某类型规则
            bModifyRule = 2 //修改某类型规则
        }

        //函数委托
        private delegate void DE_UpdateListViewRule();

        //规则来源
        private bool m_bSetTarget = false;
        /// <summary>
        /// Null when no target is bound; set and cleared together with m_bSetTarget.
        /// </summary>
        private ISVToVideoAnalyzeSet mTarget = null;

        //事件代理
        private ISVVAS_Proc_UpdateVideoStream mOnDealVideoStreamEvent = null;
        private ISVVAS_Proc_UpdateVARule mOnDealAnalyzeRuleEvent = null;
        private ISVVAS_Proc_UpdateVAParam mOnDealAnalyzeParamEvent = null;

        //单元缓存
        BIMS_DataCache.IYUVCache.CIYUVCache mIYUVCache = null;

        //规则类型
        GSTR_eVACoreRuleType m_RuleType = GSTR_eVACoreRuleType.bNULL;

        //工作状态
        eWorkStatus m_workStatus = eWorkStatus.bFree;
        /// <summary>
        /// The current rule type picks the draw types and the rule object to create; bNULL while
        /// idle.
        /// </summary>
        GSTR_eVACoreRuleType m_currentRuleType = GSTR_eVACoreRuleType.bNULL;//指当前工作状态下的工作规则类型m_workStatus==eWorkStatus.bNewRule||eWorkStatus.bModifyRule
        /// <summary>
        /// In modify mode this holds the graph ID, by which the rule is found; -1 means no rule is
        /// being drawn or edited.
        /// </summary>
        int m_currentRuleID = -1;//指当前工作状态下的工作规则标号

        //规则参数缓存列表
        List<GSTR_VACoreRuleModel> mTempRuleList = null;//缓存规则列表

        /// <summary>
        /// Set by completing or deleting a rule; cleared by a successful submit, a refresh, or a
        /// close that the user confirms.
        /// </summary>
        bool m_bNeedSubmitRuleList = false;//规则列表是否需要更新(缓存到数据库）

        //规则参数计数器
        int[] mTempRuleNums = null;

        //创建线程锁（解决函数线程并发错误问题）
        readonly object mLockObject = new object();

        //绘图规则的第一次绘制
        int NewRuleFirstDrawFlag = 0;
        #endregion
    }//end class SVControlForm_VideoAnalyzeSet
}//end namespace BIMS_SceneControls
