// Stand-in for Unity's UnityEngine.MonoBehaviour, Coroutine, WaitForSeconds and WaitForSecondsRealtime (engine).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs the routine to its first yield at once; EngineHost.Step resumes it.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine();
            coroutine.owner = this;
            coroutine.routine = routine;
            EngineHost.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in EngineHost.coroutines)
            {
                if (coroutine.owner == this)
                {
                    coroutine.done = true;
                }
            }
        }

        // Calls the method of that name (any visibility) after time scaled seconds.
        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add((this, methodName, Time.now + time));
        }

        public void CancelInvoke()
        {
            EngineHost.invokes.RemoveAll(i => i.owner == this);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal bool realtime;
        internal double resumeAt;
        internal int frame;

        internal void Advance()
        {
            frame = EngineHost.frame;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            object current = routine.Current;
            realtime = current is WaitForSecondsRealtime;
            // Any other yielded value, including another Coroutine or an IEnumerator, leaves
            // resumeAt at 0 and so waits only until the next frame; Unity instead waits for a
            // yielded coroutine to finish.
            resumeAt = 0;
            if (current is WaitForSeconds wait)
            {
                resumeAt = Time.now + wait.seconds;
            }
            else if (current is WaitForSecondsRealtime realWait)
            {
                resumeAt = Time.realNow + realWait.seconds;
            }
        }

        // Not in the frame it last ran, and its wait is over.
        internal bool Ready
        {
            get { return frame != EngineHost.frame && (realtime ? Time.realNow : Time.now) + 1e-6 >= resumeAt; }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
