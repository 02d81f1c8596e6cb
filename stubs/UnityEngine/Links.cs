// Stand-in for the game engine (UnityEngine): the links that the editor sets on art. Art and prefabs are not in
// the repository, so a component on a placeholder gets them by one rule, just before it wakes: each public link
// field (a GameObject, a Transform, a component) left unset is linked to the child named after the field, or for
// a component to the one of an ancestor, else to the one object of that type that the level holds; a list of links
// left unset is empty, as the engine gives it. A field that the game's own code sets, or never reads, is no link of the
// art: the code fills it, or needs nothing there. UIInput links its child `Label`,
// and sibling tab toggles share one group, as the prefab would set them. What no rule can tell (how many entries a
// list holds, a panel the art keeps hidden, a field the art leaves empty) the host gives through Engine.Art and
// Engine.ArtUnset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    static class Links
    {
        const int Read = 1, Stored = 2;
        static readonly Dictionary<FieldInfo, int> usage = new Dictionary<FieldInfo, int>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();
        static int nextGroup = 1000;

        internal static void Link(Component c)
        {
            if (c == null || c.linked || c is Transform || c.destroyed || !c.go.IsPlaceholder) return;
            c.linked = true;
            if (Engine.Art != null) Engine.Art(c);
            var type = c.GetType();
            if (type.Name == "UIInput") Child(c, "label", "Label");
            if (type.Name == "UIToggle") Group(c);
            foreach (var f in Fields(c.GetType()))
            {
                var t = f.FieldType;
                if (t.IsArray) { if (f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0)); continue; }
                if (t.IsGenericType) { if (f.GetValue(c) == null) f.SetValue(c, Activator.CreateInstance(t)); continue; }
                if (Object.Alive(f.GetValue(c) as Object)) continue;
                var made = Find(c, t, f.Name);
                if (made != null) f.SetValue(c, made);
            }
        }

        static Object Find(Component c, Type t, string name)
        {
            if (t == typeof(GameObject)) return c.transform.Find(name).gameObject;
            if (t == typeof(Transform)) return c.transform.Find(name);
            // A field named after its type is the one that the object, or an object above it, holds: its owner.
            if (name == t.Name)
                for (var p = c.transform; p != null; p = p.parent)
                    foreach (var o in p.gameObject.components) if (o != c && !o.destroyed && t.IsInstanceOfType(o)) return o;
            // The one of that type that the level holds, among those its objects were given (not made by this rule).
            if (InLevel(c.go))
            {
                var one = Engine.AllObjects().Where(InLevel).SelectMany(g => g.components)
                    .Where(o => o != c && !o.destroyed && o.linkDepth == 0 && t.IsInstanceOfType(o)).Take(2).ToList();
                if (one.Count == 1) return one[0];
            }
            // A component of the holder's own kind is not made under it, nor a chain of links without end.
            if (t.IsAbstract || t.IsAssignableFrom(c.GetType()) || c.linkDepth >= 4) return null;
            var child = c.transform.Find(name).gameObject;
            var made = child.FindComponent(t);
            if (made == null) { made = child.AddComponentQuiet(t == typeof(Collider) ? typeof(BoxCollider) : t); made.linkDepth = c.linkDepth + 1; Engine.Refresh(made); }
            Link(made);
            return made;
        }

        static bool InLevel(GameObject g) { return !g.IsAsset && !g.transform.root.gameObject.keepOnLoad; }

        static void Child(Component c, string field, string child)
        {
            var f = c.GetType().GetField(field);
            if (f != null && !Object.Alive(f.GetValue(c) as Object)) f.SetValue(c, c.transform.Find(child).GetComponent(f.FieldType));
        }

        // Sibling toggles on a placeholder act as one group of tabs; a lone toggle stays a check box.
        static void Group(Component c)
        {
            var f = c.GetType().GetField("group");
            if (c.transform.parent == null || (int)f.GetValue(c) != 0) return;
            var siblings = c.transform.parent.children.Select(s => s.gameObject.FindComponent(c.GetType())).Where(s => s != null && s != c).ToList();
            if (siblings.Count == 0) return;
            int group = siblings.Select(s => (int)f.GetValue(s)).FirstOrDefault(g => g != 0);
            if (group == 0) group = nextGroup++;
            foreach (var s in siblings.Concat(new[] { c })) if ((int)f.GetValue(s) == 0) f.SetValue(s, group);
        }

        // The public link fields of the game's classes that the art sets.
        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fields.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    bool many = ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>));
                    var element = ft.IsArray ? ft.GetElementType() : many ? ft.GetGenericArguments()[0] : ft;
                    if (!typeof(GameObject).IsAssignableFrom(element) && !typeof(Component).IsAssignableFrom(element)) continue;
                    Scan(t.Assembly);
                    int use; usage.TryGetValue(f, out use);
                    if ((use & Stored) == 0 && (many || (use & Read) != 0) && (Engine.ArtUnset == null || !Engine.ArtUnset(f))) list.Add(f);
                }
            fields[type] = list;
            return list;
        }

        // How the code uses each field, read from the IL of every method of the assembly.
        static OpCode[] oneByte, twoByte;
        static void Scan(Assembly a)
        {
            if (!scanned.Add(a)) return;
            if (oneByte == null)
            {
                oneByte = new OpCode[256]; twoByte = new OpCode[256];
                foreach (var fi in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    var op = (OpCode)fi.GetValue(null);
                    if (op.Size == 1) oneByte[op.Value & 0xff] = op; else twoByte[op.Value & 0xff] = op;
                }
            }
            Type[] types;
            try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            foreach (var t in types)
                foreach (var m in t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all)))
                {
                    byte[] il;
                    try { var body = m.GetMethodBody(); il = body == null ? null : body.GetILAsByteArray(); } catch (Exception) { continue; }
                    if (il != null) ScanMethod(m, il);
                }
        }

        static void ScanMethod(MethodBase m, byte[] il)
        {
            var generic = m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null;
            var methodGeneric = m.IsGenericMethod ? m.GetGenericArguments() : null;
            for (int i = 0; i < il.Length;)
            {
                var op = il[i] == 0xFE ? twoByte[il[i + 1]] : oneByte[il[i]];
                i += op.Size;
                int operand = 0;
                switch (op.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
                    case OperandType.InlineVar: i += 2; break;
                    case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
                    case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    default: operand = BitConverter.ToInt32(il, i); i += 4; break;
                }
                if (op != OpCodes.Ldfld && op != OpCodes.Ldflda && op != OpCodes.Stfld) continue;
                FieldInfo f;
                try { f = m.Module.ResolveField(operand, generic, methodGeneric); } catch (Exception) { continue; }
                int use;
                usage.TryGetValue(f, out use);
                // A field's initialiser runs in its class's constructor: that is no setting by the code.
                if (op != OpCodes.Stfld) use |= Read;
                else if (!(m.IsConstructor && f.DeclaringType.IsAssignableFrom(m.DeclaringType))) use |= Stored;
                usage[f] = use;
            }
        }
    }
}
