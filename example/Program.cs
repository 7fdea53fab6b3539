/*
 * Builds a SceneManager holding two scenes, one with three views using the HARFS rule type and one
 * with two views using the items-placed rule type, and starts a StandInCamera for every view. It
 * then shows the multi-view form bound to that manager. If a "sceneID:viewID" argument is given,
 * it also opens the video analysis settings form aimed at that view.
 */
using System;
using System.Windows.Forms;

using BIMS_GlobalSTR;
using BIMS_SCENE;
using BIMS_SceneControls;
using BIMS_Stubs;

namespace BIMS_SceneControls.Example
{
    /// <summary>
    /// 宿主示例：场景1（人体行为分析）有视角1~3，场景2（物品摆放）有视角1~2，每个视角一个替身摄像头；
    /// 打开多视角同步预览。参数“场景ID:视角ID”时，同时以该视角为目标打开视频分析设置窗口。
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Scenes must be added before the manager is handed to the form, so the form sees both
            // scenes when it first shows.
            SceneManager manager = SceneManager.CreateInstance();
            addScene(manager, 1, 3, GSTR_eVACoreRuleType.bHARFS);
            addScene(manager, 2, 2, GSTR_eVACoreRuleType.bItemsPlaced);

            ManyScenceViewForm form = new ManyScenceViewForm();
            form.Manager_Scenes = manager;
            form.Show();

            if (args.Length > 0)
            {
                // An argument of "2:1" splits into scene 2 and view 1 and selects that view from
                // the manager.
                string[] ids = args[0].Split(':');
                SVControlForm_VideoAnalyzeSet setForm = new SVControlForm_VideoAnalyzeSet();
                // Views in ViewsDic are stored as SceneView objects by addScene, so the cast
                // matches what was inserted.
                setForm.SetTarget((SceneView)manager[int.Parse(ids[0])].ViewsDic[int.Parse(ids[1])]);
                setForm.Show();
            }
            // The settings form is modeless and shares this message loop; closing the multi-view
            // form ends the loop.
            Application.Run(form);
        }

        /// <summary>
        /// View IDs run from 1 to _viewNum, and each view is keyed in the scene's dictionary by
        /// that ID.
        /// </summary>
        static void addScene(SceneManager _manager, int _sceneID, int _viewNum, GSTR_eVACoreRuleType _ruleType)
        {
            Scene scene = new Scene();
            for (int viewID = 1; viewID <= _viewNum; viewID++)
            {
                SceneView view = new SceneView(_sceneID, viewID, _ruleType);
                scene.ViewsDic.Add(viewID, view);
                // Each camera is created at 640×360 and started as soon as its view exists, before
                // the scene is registered.
                new StandInCamera(view, 640, 360).Start();
            }
            // Adding a scene ID that is already present throws, so each scene ID may be used only
            // once.
            _manager.Scene_Dic.Add(_sceneID, scene);
        }
    }
}
