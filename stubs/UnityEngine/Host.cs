// Stand-in host for Unity's player (UnityEngine): what the example and the tests use to play the device's part.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Host
    {
        enum Pointer { Up, PressPending, Down, ReleasePending }

        static Pointer s_Pointer;
        static GameObject s_Over;
        static bool s_ReleaseAfterPress;
        static bool s_ClearAfterFrame;

        // An active root placeholder: finds and adds what the game asks of it (see the placeholder rules).
        public static GameObject Placeholder(string name)
        {
            return new GameObject(name, true, false);
        }

        public static void Frame()
        {
            World.Frame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.Step - 1e-4);
            for (int i = 0; i < frames; i++)
                World.Frame();
        }

        // The pointer goes down on the next frame, over the named active object when one is given.
        public static void Press(string overObject = null)
        {
            GameObject over = null;
            if (overObject != null)
            {
                foreach (GameObject go in World.Objects)
                {
                    if (!go.m_Destroyed && go.m_Name == overObject && go.activeInHierarchy)
                    {
                        over = go;
                        break;
                    }
                }
                if (over == null)
                    throw new InvalidOperationException("No active object named '" + overObject + "'.");
            }
            s_Over = over;
            s_Pointer = Pointer.PressPending;
            s_ReleaseAfterPress = false;
        }

        // The pointer goes up on the next frame (after the press, if that has not had its frame yet).
        public static void Release()
        {
            if (s_Pointer == Pointer.PressPending)
                s_ReleaseAfterPress = true;
            else if (s_Pointer == Pointer.Down)
                s_Pointer = Pointer.ReleasePending;
        }

        public static void Hold(float seconds, string overObject = null)
        {
            Press(overObject);
            Run(seconds);
            Release();
            Frame();
        }

        public static void Key(KeyCode key, bool down)
        {
            if (down)
                Input.s_Keys.Add(key);
            else
                Input.s_Keys.Remove(key);
        }

        internal static void BeginFrameInput()
        {
            if (s_Pointer == Pointer.PressPending)
            {
                s_Pointer = s_ReleaseAfterPress ? Pointer.ReleasePending : Pointer.Down;
                s_ReleaseAfterPress = false;
                Input.s_MouseDown = true;
                Input.s_MouseHeld = true;
                Input.s_TouchCount = 1;
                Input.s_Phase = TouchPhase.Began;
                EventSystem.s_Selected = s_Over;
                EventSystem.s_PointerOver = s_Over != null;
            }
            else if (s_Pointer == Pointer.ReleasePending)
            {
                s_Pointer = Pointer.Up;
                Input.s_MouseUp = true;
                Input.s_MouseHeld = false;
                Input.s_TouchCount = 1;
                Input.s_Phase = TouchPhase.Ended;
                s_ClearAfterFrame = true;
            }
            else if (s_Pointer == Pointer.Down)
                Input.s_Phase = TouchPhase.Stationary;
        }

        internal static void EndFrameInput()
        {
            Input.s_MouseDown = false;
            if (s_ClearAfterFrame)
                ResetPointer();
        }

        static void ResetPointer()
        {
            s_ClearAfterFrame = false;
            Input.s_MouseDown = false;
            Input.s_MouseUp = false;
            Input.s_MouseHeld = false;
            Input.s_TouchCount = 0;
            EventSystem.s_Selected = null;
            EventSystem.s_PointerOver = false;
            s_Over = null;
        }

        // OnTriggerEnter on each side, with the other side's collider (a BoxCollider is added where there is none).
        public static void Trigger(GameObject a, GameObject b)
        {
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            Deliver(a, "OnTriggerEnter", cb);
            Deliver(b, "OnTriggerEnter", ca);
        }

        public static void Collide(GameObject a, GameObject b)
        {
            Deliver(a, "OnCollisionEnter", new Collision(b));
            Deliver(b, "OnCollisionEnter", new Collision(a));
        }

        static Collider ColliderOf(GameObject go)
        {
            return (Collider)go.FindComponent(typeof(Collider)) ?? go.AddComponent<BoxCollider>();
        }

        static void Deliver(GameObject go, string message, object arg)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Live && !mb.m_Destroyed)
                    World.Send(mb, message, arg);
        }

        public static void SetPrefsFile(string path)
        {
            PlayerPrefs.SetFile(path);
        }

        // Destroys every object at once and drops all pending work; the game clock starts again from 0.
        public static void ClearWorld()
        {
            World.Clear();
            s_Pointer = Pointer.Up;
            s_ReleaseAfterPress = false;
            ResetPointer();
            Input.s_Keys.Clear();
            EventSystem.current = null;
            Resources.ClearCache();
            EngineLoop.RaiseCleared();
        }
    }
}
