/*
 * Holds one view's config, rule type, rules and registered controllers, all guarded by a single
 * lock. Registering starts a controller and hands it a copy of the rules. SetVACoreRule replaces
 * the rules with deep copies and pushes fresh copies to every controller and to
 * Event_UpdateVARule. InputVideoStream passes each frame to every controller and then to
 * Event_UpdateVideoStream while holding the lock. Rules are copied on every way in and out, so no
 * caller shares a rule object with the stored list.
 */
using System.Collections.Generic;

using BIMS_GlobalSTR;
using BIMS_ISceneControler;
using BIMS_SCENE.Interface;

namespace BIMS_SCENE
{
    /// <summary>
    /// 场景视角：保存配置、规则类型与规则，把视频帧和规则交给注册的视角控制控件；
    /// 同时是视频分析设置窗口的目标。视频帧来自其他线程，故加锁。
    /// </summary>
    public class SceneView : ISceneView, ISVToVideoAnalyzeSet
    {
        private readonly object m_lock_obj = new object();
        private readonly GSTR_SCENEVIEW_CONFIG m_sv_config = new GSTR_SCENEVIEW_CONFIG();
        private readonly GSTR_eVACoreRuleType m_ruleType;
        private readonly List<GSTR_VACoreRuleModel> m_rules = new List<GSTR_VACoreRuleModel>();
        private readonly Dictionary<int, ISVViewControler> m_ctl_Dic = new Dictionary<int, ISVViewControler>();
        /// <summary>
        /// IDs start at 0 and only increase, so a removed ID is never handed out again.
        /// </summary>
        private int m_iNextCtlID = 0;

        public event ISVVAS_Proc_UpdateVideoStream Event_UpdateVideoStream;
        public event ISVVAS_Proc_UpdateVARule Event_UpdateVARule;
        public event ISVVAS_Proc_UpdateVAParam Event_UpdateVAParam;

        public SceneView(int _sceneID, int _viewID, GSTR_eVACoreRuleType _ruleType)
        {
            m_sv_config.SceneID = _sceneID;
            m_sv_config.ViewID = _viewID;
            m_ruleType = _ruleType;
        }

        public int SceneID { get { return m_sv_config.SceneID; } }
        public int ViewID { get { return m_sv_config.ViewID; } }
        public GSTR_eVACoreRuleType RuleType { get { return m_ruleType; } }

        public int ApplySVControlerID()
        {
            lock (m_lock_obj)
            {
                // Post-increment returns the current value, so the first call returns 0.
                return m_iNextCtlID++;
            }
        }

        //注册：启动控件并交给它本视角的规则；控件自行停止时即离开本视角
        public void RegisterSVControler(int _id, ISVViewControler _ctl)
        {
            lock (m_lock_obj)
            {
                // The controller is started before it is stored. Its stop callback ignores view_id
                // and removes the captured _id, so a controller that stops itself leaves this
                // view.
                _ctl.StartViewControl(m_sv_config, ViewID);
                _ctl.StopViewCallback = delegate(int view_id) { removeControler(_id); };
                m_ctl_Dic[_id] = _ctl;
                // copyRules locks again; Monitor allows the same thread to re-enter.
                _ctl.UpdateVideoAnalyzeRules(copyRules());
            }
        }

        //注销：移除并停止控件
        public void DeregisterSVControler(int _id)
        {
            // The controller is removed under the lock and stopped after the lock is released; an
            // unknown ID returns null and nothing is stopped.
            ISVViewControler _ctl = removeControler(_id);
            if (null != _ctl)
            {
                _ctl.StopViewControl();
            }
        }

        private ISVViewControler removeControler(int _id)
        {
            lock (m_lock_obj)
            {
                ISVViewControler _ctl = null;
                if (m_ctl_Dic.TryGetValue(_id, out _ctl))
                {
                    m_ctl_Dic.Remove(_id);
                }
                return _ctl;
            }
        }

        //视频输入：每帧交给所有注册的控件，并通过Event_UpdateVideoStream发出
        public void InputVideoStream(byte[] data, int size, int width, int height, int type_data)
        {
            lock (m_lock_obj)
            {
                // Every controller is called under the lock, so registration and rule changes from
                // other threads wait until the frame has been handed out.
                foreach (ISVViewControler _ctl in m_ctl_Dic.Values)
                {
                    _ctl.DealVideoStreamData(data, size, width, height, type_data);
                }
                if (null != Event_UpdateVideoStream)
                {
                    // The caller's data array is passed on as it is.
                    Event_UpdateVideoStream(m_sv_config, data, size, width, height, type_data);
                }
            }
        }

        public bool SeekVACoreRules(List<GSTR_VACoreRuleModel> _rules)
        {
            if (null == _rules)
            {
                return false;
            }
            lock (m_lock_obj)
            {
                // Copies are appended, so existing entries in the caller's list stay; a null list
                // returns false.
                _rules.AddRange(copyRules());
            }
            return true;
        }

        public bool SetVACoreRule(List<GSTR_VACoreRuleModel> _rules)
        {
            if (null == _rules)
            {
                return false;
            }
            lock (m_lock_obj)
            {
                // The whole list is replaced; an empty input clears every rule.
                m_rules.Clear();
                foreach (GSTR_VACoreRuleModel _rule in _rules)
                {
                    m_rules.Add(GSTR_VACoreDataHelper.CopyVACoreRuleObject(_rule));
                }
                foreach (ISVViewControler _ctl in m_ctl_Dic.Values)
                {
                    // Each controller gets its own copy.
                    _ctl.UpdateVideoAnalyzeRules(copyRules());
                }
            }
            // The event is raised outside the lock with another fresh copy.
            if (null != Event_UpdateVARule)
            {
                Event_UpdateVARule(m_sv_config, copyRules());
            }
            return true;
        }

        private List<GSTR_VACoreRuleModel> copyRules()
        {
            lock (m_lock_obj)
            {
                List<GSTR_VACoreRuleModel> _copy = new List<GSTR_VACoreRuleModel>();
                foreach (GSTR_VACoreRuleModel _rule in m_rules)
                {
                    _copy.Add(GSTR_VACoreDataHelper.CopyVACoreRuleObject(_rule));
                }
                return _copy;
            }
        }
    }
}
