// Stand-in for the game engine (UnityEngine): MonoBehaviour with coroutines and Invoke timers, the yield
// instructions, and Time (advanced by the frame loop in Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public bool useGUILayout { get; set; }
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
            var routine = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public bool IsInvoking() { return Engine.IsInvoking(this, null); }
        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
    }

    // A data object outside any GameObject: Awake and OnEnable run when it is made.
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { var o = (ScriptableObject)Activator.CreateInstance(type, true); o.name = ""; Engine.CallPlain(o, "Awake"); Engine.CallPlain(o, "OnEnable"); return o; }
        public static ScriptableObject CreateInstance(string className) { return CreateInstance(Engine.FindType(className)); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        // what it waits for
        internal int readyFrame;
        internal float readyTime;
        internal bool endOfFrame;
        internal Func<bool> until;
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; }
        public AsyncOperation() { allowSceneActivation = true; }
    }

    public static class Time
    {
        internal static float t, dt, unscaledT, unscaledDt, realT, levelT;
        internal static int frames;
        public static float time { get { return t; } }
        public static float deltaTime { get { return dt; } }
        public static float smoothDeltaTime { get { return dt; } }
        public static float unscaledTime { get { return unscaledT; } }
        public static float unscaledDeltaTime { get { return unscaledDt; } }
        public static float realtimeSinceStartup { get { return realT; } }
        public static float timeSinceLevelLoad { get { return t - levelT; } }
        public static float fixedTime { get { return t; } }
        public static float fixedDeltaTime { get; set; }
        public static float maximumDeltaTime { get; set; }
        public static int frameCount { get { return frames; } }
        public static int captureFramerate { get; set; }
        public static float timeScale { get; set; }
        static Time() { timeScale = 1f; fixedDeltaTime = 0.02f; maximumDeltaTime = 0.3333333f; }
    }
}
