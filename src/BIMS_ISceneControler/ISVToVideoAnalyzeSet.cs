/*
 * Declares what a scene view must offer to the video analysis settings window: its rule type,
 * reading and writing its rule lists, and events that push video frames, rules and parameters.
 * Each event carries the scene view config so a handler can tell which view raised it.
 */
using System.Collections.Generic;

using BIMS_GlobalSTR;

namespace BIMS_ISceneControler
{
    /// <summary>
    /// Frame data comes with its byte count, dimensions and a data type code.
    /// </summary>
    public delegate void ISVVAS_Proc_UpdateVideoStream(GSTR_SCENEVIEW_CONFIG sv_config, byte[] video_data, int data_size, int video_width, int video_height, int video_dataType);
    public delegate void ISVVAS_Proc_UpdateVARule(GSTR_SCENEVIEW_CONFIG sv_config, List<GSTR_VACoreRuleModel> list_rule);
    public delegate void ISVVAS_Proc_UpdateVAParam(GSTR_SCENEVIEW_CONFIG sv_config, List<GSTR_VACoreParamModel> list_param);

    /// <summary>
    /// 视频分析设置窗口的目标（场景视角）
    /// </summary>
    public interface ISVToVideoAnalyzeSet
    {
        /// <summary>
        /// The settings window uses this to know which kind of rule object it is editing.
        /// </summary>
        GSTR_eVACoreRuleType RuleType { get; }

        //以副本填充规则列表
        bool SeekVACoreRules(List<GSTR_VACoreRuleModel> _rules);

        /// <summary>
        /// The return value reports whether the rules were accepted.
        /// </summary>
        bool SetVACoreRule(List<GSTR_VACoreRuleModel> _rules);

        /// <summary>
        /// The settings window subscribes to these events to follow frames and rule or parameter
        /// changes from the view.
        /// </summary>
        event ISVVAS_Proc_UpdateVideoStream Event_UpdateVideoStream;
        event ISVVAS_Proc_UpdateVARule Event_UpdateVARule;
        event ISVVAS_Proc_UpdateVAParam Event_UpdateVAParam;
    }
}
