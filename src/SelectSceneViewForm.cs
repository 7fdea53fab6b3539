/*
 * Shows a fixed dialog with a tree of scenes and their views, read from the SceneManager when the
 * dialog is built. Each view node carries its ISceneView in Tag. On OK, a selected view node
 * copies its scene and view IDs into the public fields; otherwise the fields keep their earlier
 * values. Callers read them after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BIMS_SCENE;
using BIMS_SCENE.Interface;

namespace BIMS_SceneControls
{
    /// <summary>
    /// 选择场景视角：列出场景管理器中的场景及其视角
    /// </summary>
    public class SelectSceneViewForm : Form
    {
        private readonly TreeView treeViewScene = new TreeView();

        /// <summary>
        /// -1 until a view node is confirmed; choosing a scene node and pressing OK leaves -1.
        /// </summary>
        public int curSelectedSceneID = -1;
        public int curSelectedViewID = -1;

        public SelectSceneViewForm(SceneManager _manager)
        {
            treeViewScene.SetBounds(12, 12, 236, 220);
            // Keeps the selection visible while focus is on the buttons.
            treeViewScene.HideSelection = false;
            foreach (KeyValuePair<int, IScene> scene in _manager.Scene_Dic)
            {
                // Scene nodes have no Tag, so they never yield a view.
                TreeNode sceneNode = treeViewScene.Nodes.Add("场景" + scene.Key);
                foreach (KeyValuePair<int, ISceneView> view in scene.Value.ViewsDic)
                {
                    // The view is stored in Tag and read back when OK is pressed.
                    sceneNode.Nodes.Add("视角" + view.Key).Tag = view.Value;
                }
            }
            treeViewScene.ExpandAll();

            // Setting DialogResult on the buttons closes the dialog; the Click handler runs before
            // it closes.
            Button btOK = new Button() { Text = "确定", DialogResult = DialogResult.OK, Bounds = new Rectangle(92, 240, 75, 24) };
            Button btCancel = new Button() { Text = "取消", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(173, 240, 75, 24) };
            btOK.Click += new EventHandler(btOK_Click);

            this.Controls.AddRange(new Control[] { treeViewScene, btOK, btCancel });
            // Enter clicks btOK, so the IDs are also recorded by keyboard.
            this.AcceptButton = btOK;
            this.CancelButton = btCancel;
            this.ClientSize = new Size(260, 276);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择场景视角";
        }

        //选中视角节点时记录其场景与视角ID
        private void btOK_Click(object sender, EventArgs e)
        {
            // The as cast gives null for scene nodes and for no selection, and the fields are left
            // unchanged.
            ISceneView view = (null == treeViewScene.SelectedNode) ? null : treeViewScene.SelectedNode.Tag as ISceneView;
            if (null != view)
            {
                curSelectedSceneID = view.SceneID;
                curSelectedViewID = view.ViewID;
            }
        }
    }
}
