/*
 * Holds a fixed number of equal-size frame buffers in a ring, guarded by a single lock. Init
 * allocates the buffers and fixes the frame size and dimensions. Insert copies each new frame into
 * the slot after the last one written. GetLastData copies out only the newest frame. Close frees
 * the buffers so that Init can run again.
 */
using System;

namespace BIMS_DataCache.IYUVCache
{
    /// <summary>
    /// YUV帧缓存：线程安全的环形缓存区，读取时总是取最新的一帧
    /// </summary>
    public class CIYUVCache : IDisposable
    {
        private readonly object m_lock_obj = new object();
        private byte[][] m_frames = null;
        private int m_iFrameSize = 0;
        private int m_iYuvWidth = 0;
        private int m_iYuvHeight = 0;
        /// <summary>
        /// Insert advances this index and GetLastData reads from it. Init and Close reset it to -1,
        /// and GetLastData fails while it is -1.
        /// </summary>
        private int m_iLastIndex = -1;      //最新一帧所在的位置，-1表示无数据

        public bool IsInit
        {
            get { lock (m_lock_obj) { return null != m_frames; } }
        }

        public int YuvWidth
        {
            get { lock (m_lock_obj) { return m_iYuvWidth; } }
        }

        public int YuvHeight
        {
            get { lock (m_lock_obj) { return m_iYuvHeight; } }
        }

        /// <summary>
        /// Buffers are allocated once, up front. With _count 3 and _size 345600, three arrays of
        /// 345600 bytes are created.
        /// </summary>
        public bool YUVCache_Init(int _count, int _size, int _width, int _height)
        {
            if (_count <= 0 || _size <= 0 || _width <= 0 || _height <= 0)
            {
                return false;
            }
            lock (m_lock_obj)
            {
                // A second Init fails until Close has been called, so the frame size and
                // dimensions cannot change while the cache is in use.
                if (null != m_frames)
                {
                    return false;
                }
                m_frames = new byte[_count][];
                for (int i = 0; i < _count; i++)
                {
                    m_frames[i] = new byte[_size];
                }
                m_iFrameSize = _size;
                m_iYuvWidth = _width;
                m_iYuvHeight = _height;
                m_iLastIndex = -1;
                return true;
            }
        }

        //插入一帧，返回其位置，出错返回-1
        public int YUVCache_Insert(byte[] _data, int _size, int _width, int _height)
        {
            lock (m_lock_obj)
            {
                // A frame is accepted only if its size and dimensions exactly match those given to
                // Init.
                if (null == m_frames || null == _data || _size != m_iFrameSize || _data.Length < _size
                    || _width != m_iYuvWidth || _height != m_iYuvHeight)
                {
                    return -1;
                }
                // Writes wrap around the ring. With 3 slots, the indices go 0, 1, 2, 0, and so on,
                // so the oldest frame is overwritten.
                int _index = (m_iLastIndex + 1) % m_frames.Length;
                Buffer.BlockCopy(_data, 0, m_frames[_index], 0, _size);
                m_iLastIndex = _index;
                return _index;
            }
        }

        //读取最新一帧（不移除），无数据时返回false
        public bool YUVCache_GetLastData(byte[] _buf, int _size)
        {
            lock (m_lock_obj)
            {
                // The caller's buffer must hold at least one full frame. Only m_iFrameSize bytes
                // are copied, even when _size is larger.
                if (null == m_frames || m_iLastIndex < 0 || null == _buf || _size < m_iFrameSize || _buf.Length < m_iFrameSize)
                {
                    return false;
                }
                Buffer.BlockCopy(m_frames[m_iLastIndex], 0, _buf, 0, m_iFrameSize);
                return true;
            }
        }

        /// <summary>
        /// Returns false if the cache is already closed. Otherwise it drops the buffers and resets
        /// every field to its uninitialized value.
        /// </summary>
        public bool YUVCache_Close()
        {
            lock (m_lock_obj)
            {
                if (null == m_frames)
                {
                    return false;
                }
                m_frames = null;
                m_iFrameSize = 0;
                m_iYuvWidth = 0;
                m_iYuvHeight = 0;
                m_iLastIndex = -1;
                return true;
            }
        }

        /// <summary>
        /// Disposing is the same as calling Close, so a later Init can reuse the object.
        /// </summary>
        public void Dispose()
        {
            YUVCache_Close();
        }
    }
}
