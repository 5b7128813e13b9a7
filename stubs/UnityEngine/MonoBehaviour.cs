// Stand-in for Unity's MonoBehaviour: coroutines (with their yields) and Invoke, run by the frame
// loop in Engine.cs.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName, 0);
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool done;
        internal int resumeFrame;
        internal double resumeTime;
        internal object waitFor;

        internal bool Ready()
        {
            var c = waitFor as Coroutine;
            if (c != null) return c.done;
            var www = waitFor as WWW;
            // A yielded WWW is completed by Finish the first time it is checked, and the coroutine
            // resumes at once, unlike Unity, which waits for the download.
            if (www != null) { www.Finish(); return true; }
            return Engine.frame >= resumeFrame && Time.clock >= resumeTime - 1e-6;
        }

        internal void Advance()
        {
            waitFor = null;
            while (true)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.LogException(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                var y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null) { stack.Push(nested); continue; }
                var wait = y as WaitForSeconds;
                resumeFrame = Engine.frame + 1;
                resumeTime = wait != null ? Time.clock + wait.seconds : 0;
                if (y is Coroutine || y is WWW) waitFor = y;
                return;
            }
        }
    }

    /// <summary>Holds only its seconds, so one instance can be shared by many coroutines.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
