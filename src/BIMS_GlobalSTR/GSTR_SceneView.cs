/*
 * Identifies a scene view by scene ID and view ID, both -1 until set. Also defines the video input
 * states and the application's exception type.
 */
using System;

namespace BIMS_GlobalSTR
{
    /// <summary>
    /// 场景视角配置
    /// </summary>
    public class GSTR_SCENEVIEW_CONFIG
    {
        public int SceneID = -1;
        public int ViewID = -1;

        /// <summary>
        /// Copies both IDs into this object, so the caller keeps its own instance.
        /// </summary>
        public void Copy(GSTR_SCENEVIEW_CONFIG _other)
        {
            SceneID = _other.SceneID;
            ViewID = _other.ViewID;
        }
    }

    /// <summary>
    /// 视频输入状态
    /// </summary>
    public enum GSTR_eVINSTATUS
    {
        VIN_READY = 0,          //信号正常
        VIN_SIGNAL_LOST = 1     //信号中断
    }

    /// <summary>
    /// 系统运行异常
    /// </summary>
    public class GSTR_AppException : Exception
    {
        public GSTR_AppException(string _msg)
            : base(_msg)
        {
        }
    }
}
