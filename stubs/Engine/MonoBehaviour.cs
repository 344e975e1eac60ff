// Stands in for UnityEngine.MonoBehaviour and its coroutines (Coroutine, YieldInstruction, WaitForSeconds(Realtime)),
// Invoke and the ScriptableObject/StateMachineBehaviour bases.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_onEnabled, m_started;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!m_gameObject.activeInHierarchy || m_gameObject.m_isAsset)
            {
                Runtime.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(routine);
            m_coroutines.Add(c);
            c.Step();
            if (c.m_done) m_coroutines.Remove(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_coroutines) c.m_done = true;
            m_coroutines.Clear();
        }

        public void Invoke(string methodName, float time) => Runtime.s_invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Runtime.s_invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    /// <summary>
    /// This type derives from YieldInstruction and is not an IEnumerator. Unity's
    /// WaitForSecondsRealtime is a CustomYieldInstruction, so code that enumerates it or tests for
    /// that type behaves differently.
    /// </summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSecondsRealtime(float time) { m_seconds = time; }
    }

    // A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        float m_resumeAt;
        int m_yieldFrame;
        internal bool m_done;

        internal Coroutine(IEnumerator routine) { m_stack.Push(routine); }

        internal bool Ready => m_yieldFrame < Runtime.s_frame && m_wait switch
        {
            WaitForSeconds _ => Time.time >= m_resumeAt,
            WaitForSecondsRealtime _ => Time.realtimeSinceStartup >= m_resumeAt,
            Coroutine c => c.m_done,
            WWW w => w.isDone,
            _ => true,
        };

        // Runs until the next yield that waits, or to the end.
        internal void Step()
        {
            while (m_stack.Count > 0 && !m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Runtime.LogException(e); m_done = true; return; }
                if (!more) { m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { m_stack.Push(nested); continue; }
                m_wait = y;
                m_yieldFrame = Runtime.s_frame;
                if (y is WaitForSeconds ws) m_resumeAt = Time.time + ws.m_seconds;
                if (y is WaitForSecondsRealtime wr) m_resumeAt = Time.realtimeSinceStartup + wr.m_seconds;
                return;
            }
            m_done = true;
        }
    }

    public class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }
}
