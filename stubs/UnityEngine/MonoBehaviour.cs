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
        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// Only the IEnumerator form is here, while Unity can also start a coroutine by method name
        /// and stop one by name or by IEnumerator, not just by the Coroutine handle as in
        /// StopCoroutine below.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    // A data object outside any GameObject.
    public class ScriptableObject : Object
    {
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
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
        public bool allowSceneActivation { get; set; }
        public AsyncOperation() { allowSceneActivation = true; }
    }

    public static class Time
    {
        internal static float t, dt, unscaledT, unscaledDt, realT;
        internal static int frames;
        public static float time { get { return t; } }
        public static float deltaTime { get { return dt; } }
        public static float unscaledTime { get { return unscaledT; } }
        public static float unscaledDeltaTime { get { return unscaledDt; } }
        public static float realtimeSinceStartup { get { return realT; } }
        public static float fixedDeltaTime { get; set; }
        public static float maximumDeltaTime { get; set; }
        public static int frameCount { get { return frames; } }
        public static float timeScale { get; set; }
        static Time() { timeScale = 1f; fixedDeltaTime = 0.02f; maximumDeltaTime = 0.3333333f; }
    }
}
