/*
 * Defines a scene that keeps its views by view ID, and a view that hands out controller IDs and
 * registers or deregisters view controllers under those IDs.
 */
using System.Collections.Generic;

using BIMS_ISceneControler;

namespace BIMS_SCENE.Interface
{
    /// <summary>
    /// 场景：按视角ID保存其视角
    /// </summary>
    public interface IScene
    {
        Dictionary<int, ISceneView> ViewsDic { get; }
    }

    /// <summary>
    /// 场景视角：视角控制控件在此注册后接收视频与规则
    /// </summary>
    public interface ISceneView
    {
        int SceneID { get; }
        int ViewID { get; }

        //申请新的视角控制控件ID
        int ApplySVControlerID();

        /// <summary>
        /// The ID should come from ApplySVControlerID on the same view.
        /// </summary>
        void RegisterSVControler(int _id, ISVViewControler _ctl);

        void DeregisterSVControler(int _id);
    }
}
