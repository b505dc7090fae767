// Stand-in engine (not Unity): Object.Instantiate, copying a GameObject tree with the fields Unity serializes, references into the tree re-pointed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // NotSerialized/Serializable flags are what Unity reads

namespace UnityEngine
{
    /// UnityEvent listeners (and closures) whose target is inside the tree are re-created on the copies.
    internal class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;
        readonly Dictionary<object, object> m_Map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go == null && original is Component) go = ((Component)original).m_GameObject;
            Cloner cloner = new Cloner();
            if (go == null)
            {
                Object copy = (Object)New(original.GetType());
                cloner.CopyFields(original, copy, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            int start = Player.ComponentCount;
            GameObject root;
            Player.s_Suspend++;
            try
            {
                root = cloner.CloneTree(go);
                cloner.CopyAll(go);
                root.name = go.name + "(Clone)";
                Transform t = root.m_Transform, src = go.m_Transform;
                if (parent != null)
                {
                    t.m_Parent = parent;
                    parent.m_Children.Add(t);
                    if (worldSpace)
                    {
                        t.position = src.position;
                        t.rotation = src.rotation;
                    }
                }
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            }
            finally { Player.s_Suspend--; }
            if (Player.s_Suspend == 0) Player.AwakePass(Player.ComponentsFrom(start));
            return (Object)cloner.m_Map[original];
        }

        GameObject CloneTree(GameObject src)
        {
            GameObject dst = new GameObject(src.name, src.m_Transform is RectTransform);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            m_Map[src] = dst;
            m_Map[src.m_Transform] = dst.m_Transform;
            Transform s = src.m_Transform, d = dst.m_Transform;
            d.m_LocalPosition = s.m_LocalPosition;
            d.m_LocalRotation = s.m_LocalRotation;
            d.m_LocalScale = s.m_LocalScale;
            if (s is RectTransform)
            {
                RectTransform rs = (RectTransform)s, rd = (RectTransform)d;
                rd.m_SizeDelta = rs.m_SizeDelta;
                rd.m_AnchorMin = rs.m_AnchorMin;
                rd.m_AnchorMax = rs.m_AnchorMax;
                rd.m_Pivot = rs.m_Pivot;
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = dst;
                if (c is Behaviour) ((Behaviour)n).m_EnabledSelf = ((Behaviour)c).m_EnabledSelf;
                dst.m_Components.Add(n);
                Player.ComponentAdded(n);
                m_Map[c] = n;
            }
            foreach (Transform child in s.m_Children)
            {
                GameObject cc = CloneTree(child.m_GameObject);
                cc.m_Transform.m_Parent = d;
                d.m_Children.Add(cc.m_Transform);
            }
            return dst;
        }

        void CopyAll(GameObject src)
        {
            foreach (Component c in src.m_Components)
                if (!(c is Transform) && !c.m_Destroyed) CopyFields(c, m_Map[c], false);
            foreach (Transform child in src.m_Transform.m_Children) CopyAll(child.m_GameObject);
        }

        /// Copies the fields Unity serializes (all fields for types of the engine assembly), through base classes.
        void CopyFields(object src, object dst, bool everything)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object)) break;
                bool engine = everything || t.Assembly == Engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsLiteral) continue;
                    if (!engine)
                    {
                        bool serialized = (f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false);
                        if (!serialized || !Serializable(f.FieldType)) continue;
                    }
                    f.SetValue(dst, Copy(f.GetValue(src), engine));
                }
            }
        }

        /// A new instance made by its constructor when it has one without parameters (so field initializers run).
        static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                object o = RuntimeHelpers.GetUninitializedObject(t);
                if (o is Object) ((Object)o).m_InstanceID = Object.NewId();
                return o;
            }
            return Activator.CreateInstance(t, true);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || t.Assembly == Engine) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(object).Assembly) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsInterface;
        }

        object Copy(object v, bool engine)
        {
            // A null field stays null here; Unity's serializer fills a null field of a
            // [Serializable] class type with a new default instance.
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Object)
            {
                object mapped;
                return m_Map.TryGetValue(v, out mapped) ? mapped : v;
            }
            if (v is Delegate) return CopyDelegate((Delegate)v);
            if (!t.IsValueType)
            {
                object done;
                // Shared references and cycles among plain objects survive here, with one copy per
                // original; Unity's serializer writes [Serializable] classes inline, so fields
                // that shared one object get separate copies.
                if (m_Map.TryGetValue(v, out done)) return done;
            }
            if (t.IsArray)
            {
                Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
                m_Map[v] = n;
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), engine), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v, n = (IList)Activator.CreateInstance(t);
                m_Map[v] = n;
                foreach (object o in l) n.Add(Copy(o, engine));
                return n;
            }
            if (t.Assembly == typeof(object).Assembly) return v;
            if (t.IsValueType && t.Assembly == Engine) return v;
            bool all = engine || t.Assembly == Engine;
            // The copy keeps the value's runtime type; Unity serializes a [Serializable] field by
            // its declared type, so a derived instance comes back as the base class.
            object copy = New(t);
            if (!t.IsValueType) m_Map[v] = copy;
            CopyFields(v, copy, all);
            return copy;
        }

        /// A listener whose target is inside the tree (or a closure over such objects) is re-created on the copy.
        Delegate CopyDelegate(Delegate d)
        {
            Delegate[] list = d.GetInvocationList();
            if (list.Length > 1)
            {
                Delegate result = null;
                foreach (Delegate one in list) result = Delegate.Combine(result, CopyDelegate(one));
                return result;
            }
            object target = d.Target, mapped;
            if (target == null) return d;
            if (target is Object) return m_Map.TryGetValue(target, out mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d;
            if (!target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) return d;
            if (!m_Map.TryGetValue(target, out mapped))
            {
                object closure = RuntimeHelpers.GetUninitializedObject(target.GetType());
                bool changed = false;
                foreach (FieldInfo f in target.GetType().GetFields(Fields))
                {
                    object v = f.GetValue(target), nv = v;
                    if (v is Object && m_Map.TryGetValue(v, out nv)) changed = true;
                    else nv = v;
                    f.SetValue(closure, nv);
                }
                mapped = changed ? closure : target;
                m_Map[target] = mapped;
            }
            return mapped == target ? d : Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
        }
    }
}
