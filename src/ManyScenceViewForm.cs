/*
 * Shows four video tiles in a 2x2 grid and lets the user bind each tile to a scene view through a
 * right-click menu. A right-click stores the tile number in curMouseClickCtlID and opens the menu.
 * Choosing a view runs a selection dialog, then StopViewScan and StartViewScan for that tile.
 * StartViewScan registers the tile with the chosen view and records where it went in ctl_id_Dic;
 * StopViewScan uses that record to deregister the tile. Manager_Scenes must be assigned before the
 * menu is used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BIMS_SceneControls
{
    public partial class ManyScenceViewForm : Form
    {
        /// <summary>
        /// This size goes to every tile only in the constructor, so a change affects only forms
        /// built afterwards.
        /// </summary>
        public static int dst_width = 1024;
        public static int dst_height = 576;

        /// <summary>
        /// The scene registry that the selection dialog and both scan methods read; it stays null
        /// until the owner sets it.
        /// </summary>
        public BIMS_SCENE.SceneManager Manager_Scenes = null;
        
        /// <summary>
        /// A tile is a key only while it is bound. The table is static, so all instances of this
        /// form share it, but each form's keys are its own tiles.
        /// </summary>
        public static Dictionary<SVControler_ViewHARFS, CTLBindInfo> ctl_id_Dic = new Dictionary<SVControler_ViewHARFS, CTLBindInfo>();
        /// <summary>
        /// The tile number (1–4) that was last right-clicked and that the menu acts on; -1 means
        /// none.
        /// </summary>
        public int curMouseClickCtlID = -1;
        /// <summary>
        /// The scene and view from the last accepted dialog, which StartViewScan reads; -1 means no
        /// choice.
        /// </summary>
        public int curSelectedSceneID = -1;
        public int curSelectedViewID = -1;

        /// <summary>
        /// Repeats the designer's menu and interval settings, and turns full screen off even though
        /// the designer turns it on.
        /// </summary>
        public ManyScenceViewForm()
        {
            InitializeComponent();

            //上下文菜单
            this.svControler_ViewHARFS_1.ContextMenuStrip = this.svControler_ViewHARFS_2.ContextMenuStrip = this.svControler_ViewHARFS_3.ContextMenuStrip = this.svControler_ViewHARFS_4.ContextMenuStrip = this.contextMenu;

            //全屏
            this.svControler_ViewHARFS_1.bEnabledFullScreen = this.svControler_ViewHARFS_2.bEnabledFullScreen = this.svControler_ViewHARFS_3.bEnabledFullScreen = this.svControler_ViewHARFS_4.bEnabledFullScreen = false;

            //大小
            this.svControler_ViewHARFS_1.SetVideoStreamWH(dst_width, dst_height);
            this.svControler_ViewHARFS_2.SetVideoStreamWH(dst_width, dst_height);
            this.svControler_ViewHARFS_3.SetVideoStreamWH(dst_width, dst_height);
            this.svControler_ViewHARFS_4.SetVideoStreamWH(dst_width, dst_height);

            //间隔
            this.svControler_ViewHARFS_1.mVideoInterval = this.svControler_ViewHARFS_2.mVideoInterval = this.svControler_ViewHARFS_3.mVideoInterval = this.svControler_ViewHARFS_4.mVideoInterval = 40;

            //事件
            this.svControler_ViewHARFS_1.MouseDown += new MouseEventHandler(svControler_ViewHARFS_1_MouseDown);
            this.svControler_ViewHARFS_2.MouseDown += new MouseEventHandler(svControler_ViewHARFS_2_MouseDown);
            this.svControler_ViewHARFS_3.MouseDown += new MouseEventHandler(svControler_ViewHARFS_3_MouseDown);
            this.svControler_ViewHARFS_4.MouseDown += new MouseEventHandler(svControler_ViewHARFS_4_MouseDown);
        }
        void svControler_ViewHARFS_4_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                    }break;
                case MouseButtons.Right:
                    {
                        // Records tile 4 as the menu target before the menu opens at the click
                        // point in screen coordinates.
                        curMouseClickCtlID = 4;
                        this.contextMenu.Show(svControler_ViewHARFS_4.PointToScreen(e.Location));
                    }break;
            }
        }
        void svControler_ViewHARFS_3_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                    }break;
                case MouseButtons.Right:
                    {
                        curMouseClickCtlID = 3;
                        this.contextMenu.Show(svControler_ViewHARFS_3.PointToScreen(e.Location));
                    }break;
            }
        }
        void svControler_ViewHARFS_2_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                    }break;
                case MouseButtons.Right:
                    {
                        curMouseClickCtlID = 2;
                        this.contextMenu.Show(svControler_ViewHARFS_2.PointToScreen(e.Location));
                    }break;
            }
        }
        void svControler_ViewHARFS_1_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                    }break;
                case MouseButtons.Right:
                    {
                        curMouseClickCtlID = 1;
                        this.contextMenu.Show(svControler_ViewHARFS_1.PointToScreen(e.Location));
                    }break;
            }
        }

        /// <summary>
        /// Does nothing if the ID is not 1–4 or the tile has no record. Otherwise it deregisters
        /// the tile from the view stored in its record, using the ID that view issued, and removes
        /// the record, so a second call does nothing.
        /// </summary>
        public void StopViewScan(int _ctlID)
        {
            SVControler_ViewHARFS _ctl = getCtlByID(_ctlID);
            if (null != _ctl && ctl_id_Dic.ContainsKey(_ctl))
            {
                BIMS_SCENE.Interface.IScene _scene = Manager_Scenes.Scene_Dic[ctl_id_Dic[_ctl].sceneID];
                _scene.ViewsDic[ctl_id_Dic[_ctl].viewID].DeregisterSVControler(ctl_id_Dic[_ctl].svCtlID);
                // The control may have moved to another view by itself (PageDown/PageUp), so it
                // is stopped too.
                _ctl.StopViewControl();
                ctl_id_Dic.Remove(_ctl);
            }
        }
        /// <summary>
        /// Needs a valid choice in curSelectedSceneID and curSelectedViewID. The record keeps the
        /// view's own SceneID and ViewID so StopViewScan reaches the same view. An existing record
        /// is overwritten without deregistering, so callers stop the tile first.
        /// </summary>
        public void StartViewScan(int _ctlID)
        {
            SVControler_ViewHARFS _ctl = getCtlByID(_ctlID);
            if (null != _ctl)
            {
                BIMS_SCENE.Interface.IScene _scene = Manager_Scenes.Scene_Dic[curSelectedSceneID];
                BIMS_SCENE.Interface.ISceneView _view = _scene.ViewsDic[curSelectedViewID];
                int _svCtlID = _view.ApplySVControlerID();
                _view.RegisterSVControler(_svCtlID, _ctl);

                CTLBindInfo _info = new CTLBindInfo(){ sceneID = _view.SceneID, viewID = _view.ViewID, svCtlID = _svCtlID };
                if (ctl_id_Dic.ContainsKey(_ctl)) ctl_id_Dic[_ctl] = _info;
                else ctl_id_Dic.Add(_ctl, _info);
            }
        }
        private void ToolStripMenuItemOpenView_Click(object sender, EventArgs e)
        {
            using (SelectSceneViewForm _form = new SelectSceneViewForm(this.Manager_Scenes))
            {
                if (_form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    curSelectedSceneID = _form.curSelectedSceneID;
                    curSelectedViewID = _form.curSelectedViewID;
                    // Runs only when a scene, a view and a tile are all set. Stopping first
                    // removes the tile's old registration before the new one is made.
                    if (curSelectedSceneID >= 0 && curSelectedViewID >= 0 && curMouseClickCtlID >= 0)
                    {
                        StopViewScan(curMouseClickCtlID);
                        StartViewScan(curMouseClickCtlID);
                    }
                }
            }
        }
        private void ToolStripMenuItemViewClose_Click(object sender, EventArgs e)
        {
            if (curMouseClickCtlID >= 0)
            {
                StopViewScan(curMouseClickCtlID);
                // Clearing all three means the menu acts on no tile until the next right-click.
                curMouseClickCtlID = curSelectedSceneID = curSelectedViewID = -1;
            }
        }

        /// <summary>
        /// Maps numbers to grid positions: 1 top-left, 2 top-right, 3 bottom-left, 4 bottom-right.
        /// Any other number gives null, and both scan methods then do nothing.
        /// </summary>
        public SVControler_ViewHARFS getCtlByID(int _id)
        {
            switch (_id)
            {
                case 1: return this.svControler_ViewHARFS_1;
                case 2: return this.svControler_ViewHARFS_2;
                case 3: return this.svControler_ViewHARFS_3;
                case 4: return this.svControler_ViewHARFS_4;
                default: return null;
            }
        }

    }
    /// <summary>
    /// Holds the three values StopViewScan needs to deregister a tile.
    /// </summary>
    public class CTLBindInfo
    {
        public int sceneID;
        public int viewID;
        public int svCtlID;
    }
}
