/*
 * Keeps one process-wide SceneManager that holds scenes by ID, and a Scene that holds views by ID.
 * Both expose their live dictionaries, so callers add and read entries directly without any lock.
 */
using System.Collections.Generic;

using BIMS_SCENE.Interface;

namespace BIMS_SCENE
{
    /// <summary>
    /// 场景管理器（每个进程一个实例）
    /// </summary>
    public class SceneManager
    {
        private static readonly object m_lock_obj = new object();
        private static SceneManager m_instance = null;

        private readonly Dictionary<int, IScene> m_scene_Dic = new Dictionary<int, IScene>();

        private SceneManager()
        {
        }

        public static SceneManager CreateInstance()
        {
            // The lock makes concurrent first calls create only one instance.
            lock (m_lock_obj)
            {
                if (null == m_instance)
                {
                    m_instance = new SceneManager();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// This returns the live dictionary, so callers add scenes here.
        /// </summary>
        public Dictionary<int, IScene> Scene_Dic
        {
            get { return m_scene_Dic; }
        }

        public IScene this[int sceneID]
        {
            // An unknown ID throws KeyNotFoundException.
            get { return m_scene_Dic[sceneID]; }
        }
    }

    /// <summary>
    /// 场景
    /// </summary>
    public class Scene : IScene
    {
        private readonly Dictionary<int, ISceneView> m_views_Dic = new Dictionary<int, ISceneView>();

        public Dictionary<int, ISceneView> ViewsDic
        {
            get { return m_views_Dic; }
        }
    }
}
