// Stand-in for UnityEngine.MonoBehaviour and its coroutines, yield instructions and Invoke.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Imitates MonoBehaviour's coroutine, Invoke and print calls by passing each to StandIn, which
    /// owns the scheduling; the yield instruction classes only carry their seconds.
    /// </summary>
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StandIn.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            StandIn.StopCoroutine(routine);
        }

        public void Invoke(string methodName, float time)
        {
            StandIn.AddInvoke(this, methodName, time, 0f, false);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StandIn.AddInvoke(this, methodName, time, repeatRate, true);
        }

        public void CancelInvoke()
        {
            StandIn.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            StandIn.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return StandIn.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingOn;
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class WaitForFixedUpdate
    {
    }
}
