/*
 * Declares the callback signatures used by view controls and the interface through which a scene
 * view drives one. The view starts the control with its config and view ID, feeds it video frames
 * and rules, and stops it. The control reports stopping back through StopViewCallback.
 */
using System.Collections.Generic;

using BIMS_GlobalSTR;

namespace BIMS_ISceneControler
{
    public delegate void CALLBACK_StopViewControl(int view_id);
    /// <summary>
    /// Returns whether the status change was accepted.
    /// </summary>
    public delegate bool CALLBACK_SetHARFSAssessmentStatus(int status);     //考核状态：1考核，0等待
    public delegate void CALLBACK_SetSmileScore(int tens, int units);
    public delegate void CALLBACK_VideoCapture();
    public delegate void CALLBACK_VideoContinuousCapture();
    public delegate void CALLBACK_VideoRecord();
    public delegate void CALLBACK_SetManualMode();
    public delegate void CALLBACK_SetEmployeeInfo();

    /// <summary>
    /// 场景视角对视角控制控件的调用
    /// </summary>
    public interface ISVViewControler
    {
        /// <summary>
        /// The scene view sets this so the control can report which view ID stopped.
        /// </summary>
        CALLBACK_StopViewControl StopViewCallback { get; set; }

        /// <summary>
        /// Binds the control to a scene view config and view ID before frames or rules arrive.
        /// </summary>
        void StartViewControl(GSTR_SCENEVIEW_CONFIG sv_config, int view_id);

        void StopViewControl();

        /// <summary>
        /// Frames arrive with their byte count, dimensions and a data type code, matching the video
        /// stream event.
        /// </summary>
        void DealVideoStreamData(byte[] data, int size, int width, int height, int type_data);

        void UpdateVideoAnalyzeRules(List<GSTR_VACoreRuleModel> _rules);
    }

    /// <summary>
    /// HARFS视角控制控件
    /// </summary>
    public interface ISVViewControler_HARFS : ISVViewControler
    {
    }
}
