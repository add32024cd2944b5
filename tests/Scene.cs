/*
 * Gives every test a reset Host and puts each writable static field in the app's assembly back to
 * the value it had when Scene was first used. The snapshot is taken once, after each type's static
 * constructor has run. Arrays and generic lists are copied both when stored and when restored, so
 * a test that changes their elements cannot alter what later tests start from.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh stand-in host, and the scripts' statics put back to what they were
/// when the app started.
/// </summary>
public abstract class Scene
{
    static readonly List<(FieldInfo field, object value)> start = Snapshot();

    static List<(FieldInfo, object)> Snapshot()
    {
        var list = new List<(FieldInfo, object)>();
        foreach (Type t in typeof(UiControl).Assembly.GetTypes())
        {
            // Running the static constructor first makes the recorded values the initialised ones
            // rather than defaults.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly) list.Add((f, Copy(f.GetValue(null))));
        }
        return list;
    }

    static object Copy(object v)
    {
        if (v is Array a) return a.Clone();
        // Generic lists are rebuilt through the constructor that takes a collection; any other
        // value, including a non-generic list, is kept as the same reference.
        if (v is IList l && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), l);
        return v;
    }

    protected Scene()
    {
        Host.Reset();
        // Copying again on restore keeps the snapshot's own arrays out of the test's hands.
        foreach (var (f, v) in start) f.SetValue(null, Copy(v));
    }

    protected static GameObject Go(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }

    protected static Scenos Group(int[] lygis, params string[] names)
    {
        // meniu gets one zero per level and costumMeniu is empty, so a caller supplies only levels
        // and names.
        return new Scenos { lygis = lygis, pavadinimas = names, meniu = new int[lygis.Length], costumMeniu = new costumMeniu[0] };
    }
}
