using UnityEngine;

namespace FenviTor.ArmedFlyingRobotFrog
{
    /// <summary>
    /// Base of the managers that live once in the scene. Instance gives the object of type T found
    /// in the scene, looked up once and kept; when there is none, a new GameObject named after T is
    /// made with T added. Once the application quits, Instance gives null.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static bool m_ShuttingDown = false;
        private static readonly object m_Lock = new object();
        private static T m_Instance;

        public static T Instance
        {
            get
            {
                if (m_ShuttingDown)
                {
                    return null;
                }

                lock (m_Lock)
                {
                    if (m_Instance == null)
                    {
                        m_Instance = FindObjectOfType<T>();

                        if (m_Instance == null)
                        {
                            GameObject singletonObject = new GameObject(typeof(T).Name);
                            m_Instance = singletonObject.AddComponent<T>();
                        }
                    }

                    return m_Instance;
                }
            }
        }

        private void OnApplicationQuit()
        {
            m_ShuttingDown = true;
        }
    }
}
