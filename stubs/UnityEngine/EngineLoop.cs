// Stand-in plumbing for Unity's player loop (UnityEngine): lets the tween and ad stand-ins run on the engine's frame.
namespace UnityEngine
{
    // Plumbing of the engine stand-in: lets the DOTween and ad stand-ins in this assembly run on the engine's frame.
    internal static class EngineLoop
    {
        // Raised once per frame after coroutines and before LateUpdate; Time.deltaTime is the frame's step.
        internal static event System.Action FrameStep;
        // Raised by Host.ClearWorld after every object is gone.
        internal static event System.Action Cleared;

        internal static void RaiseFrameStep() { Raise(FrameStep); }
        internal static void RaiseCleared() { Raise(Cleared); }

        static void Raise(System.Action handlers)
        {
            if (handlers == null)
                return;
            foreach (System.Action h in handlers.GetInvocationList())
            {
                try { h(); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }
}
