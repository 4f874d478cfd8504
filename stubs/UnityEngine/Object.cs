// Stand-in for UnityEngine.Object: the base of every engine object, written for this project.
// It keeps Unity's null rule (a destroyed object compares equal to null), Instantiate (a deep copy
// of a GameObject, its children and components, whose references point into the copy), Destroy
// (at the end of the frame, or after a delay) and the scene look-ups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = string.Empty;
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal readonly int m_InstanceId;
        private static int s_NextId = 1;

        public Object()
        {
            m_InstanceId = s_NextId++;
            EngineHost.Register(this);
        }

        public string name
        {
            get { return m_Name; }
            set { m_Name = value ?? string.Empty; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && m_Destroyed);
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.m_Destroyed;
            bool yNull = ReferenceEquals(y, null) || y.m_Destroyed;
            // Two distinct destroyed objects compare equal here, because both count as null. Unity
            // compares two non-null references by instance ID, so there they are unequal.
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.m_Destroyed;
        }

        #region Destroy

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                EngineHost.ScheduleDestroy(obj, t);
            }
        }

        /// <summary>
        /// The body is empty, so nothing marks the target. Unity keeps such an object from being
        /// destroyed when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        #endregion

        #region Find

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only scene objects that are active, as Unity does.
            return EngineHost.AllObjects().Where(o => type.IsInstanceOfType(o) && EngineHost.IsActiveSceneObject(o)).ToArray();
        }

        #endregion

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)CloneObject(original, parent, worldPositionStays, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)CloneObject(original, null, false, Tuple.Create(position, rotation));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false, Tuple.Create(position, rotation));
        }

        private static Object CloneObject(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> placement)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceObject = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceObject == null)
            {
                // An asset (sprite, clip...): a plain copy.
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, null, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            GameObject clone;
            using (EngineHost.DeferMessages())
            {
                clone = CloneHierarchy(sourceObject, map);
                foreach (var pair in map)
                {
                    CopyFields(pair.Key, pair.Value, map, false);
                }
                clone.name = sourceObject.name + "(Clone)";
                Transform t = clone.transform;
                if (parent != null)
                {
                    if (placement == null && worldPositionStays)
                    {
                        // Only the world position is set again after parenting. In Unity,
                        // instantiating in world space under a parent keeps the world rotation and
                        // scale as well.
                        Vector3 pos = sourceObject.transform.position;
                        t.SetParent(parent, false);
                        t.position = pos;
                    }
                    else
                    {
                        t.SetParent(parent, false);
                    }
                }
                if (placement != null)
                {
                    t.position = placement.Item1;
                    t.rotation = placement.Item2;
                }
            }
            EngineHost.AwakeHierarchy(clone);
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, true);
            map[source] = clone;
            clone.m_ActiveSelf = source.m_ActiveSelf;
            clone.tag = source.tag;
            clone.layer = source.layer;
            foreach (Component c in source.m_Components)
            {
                Component copy;
                if (c is Transform)
                {
                    if (c.GetType() != clone.m_Components[0].GetType())
                    {
                        clone.ReplaceTransform((Transform)Activator.CreateInstance(c.GetType(), true));
                    }
                    copy = clone.m_Components[0];
                }
                else
                {
                    copy = clone.AttachComponent(c.GetType());
                }
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childClone = CloneHierarchy(child.gameObject, map);
                childClone.transform.SetParentInternal(clone.transform);
            }
            return clone;
        }

        private static readonly Dictionary<Type, FieldInfo[]> s_CopiedFields = new Dictionary<Type, FieldInfo[]>();

        private static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] result;
            if (!s_CopiedFields.TryGetValue(type, out result))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    bool engineType = t.Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
#pragma warning disable SYSLIB0050 // [NonSerialized] marks the engine's own bookkeeping.
                        if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly)
#pragma warning restore SYSLIB0050
                        {
                            continue;
                        }
                        // The game's own classes copy what Unity serializes: public fields and
                        // [SerializeField] ones. The stand-ins copy their whole state.
                        if (!engineType && !f.IsPublic && f.GetCustomAttributes(false).All(a => a.GetType().Name != "SerializeField"))
                        {
                            continue;
                        }
                        if (!engineType && f.Name.Contains("k__BackingField"))
                        {
                            continue;
                        }
                        list.Add(f);
                    }
                }
                result = list.ToArray();
                s_CopiedFields[type] = result;
            }
            return result;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map, bool asset)
        {
            foreach (FieldInfo f in CopiedFields(source.GetType()))
            {
                object value = f.GetValue(source);
                if (value is Object obj)
                {
                    Object mapped;
                    if (map != null && map.TryGetValue(obj, out mapped))
                    {
                        value = mapped;
                    }
                }
                else if (value is Events.UnityEventBase)
                {
                    // Listeners added by code are not copied, as in Unity.
                    value = Activator.CreateInstance(value.GetType(), true);
                }
                else if (value is IList list && !(value is Array && ((Array)value).Rank != 1))
                {
                    value = CopyList(list, map);
                }
                // A value of any other class type, such as a [Serializable] data class or a list
                // element of one, is shared by source and copy through this assignment. Unity's
                // Instantiate gives the copy its own instance of such serialized data.
                f.SetValue(target, value);
            }
        }

        private static IList CopyList(IList list, Dictionary<Object, Object> map)
        {
            IList copy;
            if (list is Array array)
            {
                copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy[i] = Remap(array.GetValue(i), map);
                }
                return copy;
            }
            copy = (IList)Activator.CreateInstance(list.GetType());
            foreach (object item in list)
            {
                copy.Add(Remap(item, map));
            }
            return copy;
        }

        private static object Remap(object item, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (map != null && item is Object obj && map.TryGetValue(obj, out mapped))
            {
                return mapped;
            }
            return item;
        }

        #endregion
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }
    }
}
