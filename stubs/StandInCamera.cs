// 替身：摄像头（设备）的简单替代品，不是真实设备。
// 后台线程生成YUV420（I420）帧：每个视角底色不同，一个白色方块在画面中移动，帧交给场景视角的视频输入。
using System.Threading;

using BIMS_SCENE;

namespace BIMS_Stubs
{
    public class StandInCamera
    {
        private readonly SceneView m_view;
        private readonly int m_iWidth;
        private readonly int m_iHeight;
        private Thread m_thread = null;
        private volatile bool m_bRunning = false;

        public StandInCamera(SceneView _view, int _width, int _height)
        {
            m_view = _view;
            m_iWidth = _width;
            m_iHeight = _height;
        }

        public void Start()
        {
            m_bRunning = true;
            m_thread = new Thread(run) { IsBackground = true, Name = "StandInCamera" };
            m_thread.Start();
        }

        public void Stop()
        {
            m_bRunning = false;
            if (null != m_thread) m_thread.Join();
        }

        private void run()
        {
            int ySize = m_iWidth * m_iHeight;
            int size = ySize * 3 / 2;
            byte u = (byte)(64 + 48 * (m_view.ViewID % 4));
            byte v = (byte)(200 - 40 * (m_view.SceneID % 4));
            int box = m_iHeight / 4;
            for (int frame = 0; m_bRunning; frame++)
            {
                byte[] data = new byte[size];
                int bx = (frame * 4) % (m_iWidth - box);
                int by = (m_iHeight - box) / 2 + (frame % 60 < 30 ? frame % 30 : 30 - frame % 30) * 2;
                for (int y = 0; y < m_iHeight; y++)
                {
                    for (int x = 0; x < m_iWidth; x++)
                    {
                        bool inBox = x >= bx && x < bx + box && y >= by && y < by + box;
                        data[y * m_iWidth + x] = inBox ? (byte)235 : (byte)(60 + 100 * y / m_iHeight);
                    }
                }
                for (int i = 0; i < ySize / 4; i++)
                {
                    data[ySize + i] = u;
                    data[ySize + ySize / 4 + i] = v;
                }
                m_view.InputVideoStream(data, size, m_iWidth, m_iHeight, 0);
                Thread.Sleep(40);
            }
        }
    }
}
