/*
 * Moves a WinForms control between a parent control and a borderless top-level host form, by
 * looking up both sides from their window handles. When a control leaves a host it was previously
 * placed in, that host is disposed after the move.
 */
using System;
using System.Windows.Forms;

namespace BIMS_GlobalHelper.GHelper_WinBase
{
    /// <summary>
    /// 窗口父子关系（以Windows Forms实现，不调用user32）
    /// </summary>
    public static class WinBaseHelper
    {
        //顶层窗口：承载脱离父窗口的控件
        private class CTopLevelHost : Form
        {
        }

        //_newParent为IntPtr.Zero时，控件成为桌面上的顶层窗口（占满所在屏幕的工作区，
        //因为布局容器会改写控件自身的位置与大小）；否则放回该父窗口
        public static void SetParent(IntPtr _child, IntPtr _newParent)
        {
            // Handles that do not belong to a WinForms control in this process give null, and the
            // call then does nothing.
            Control child = Control.FromHandle(_child);
            if (null == child)
            {
                return;
            }
            // The old host is recorded before the control moves, because Parent changes once the
            // control is added elsewhere.
            Form oldHost = child.Parent as CTopLevelHost;
            if (IntPtr.Zero == _newParent)
            {
                CTopLevelHost host = new CTopLevelHost();
                host.FormBorderStyle = FormBorderStyle.None;
                host.StartPosition = FormStartPosition.Manual;
                host.ShowInTaskbar = false;
                // The screen is found while the child is still in its old place, so the host
                // covers the working area of the screen the child was on.
                host.Bounds = Screen.FromControl(child).WorkingArea;
                host.Controls.Add(child);
                // The child is sized to fill the host's client area.
                child.Bounds = host.ClientRectangle;
                host.Show();
            }
            else
            {
                Control parent = Control.FromHandle(_newParent);
                if (null == parent)
                {
                    return;
                }
                // Adding to Controls removes the child from its current parent first.
                parent.Controls.Add(child);
            }
            // The old host is disposed only after the child has left it, so the child is not
            // disposed with it.
            if (null != oldHost)
            {
                oldHost.Dispose();
            }
        }
    }
}
