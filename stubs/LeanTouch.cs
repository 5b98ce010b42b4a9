// Stand-in for the Lean Touch plug-in (Lean.Touch), which no registry serves: the fingers on the
// screen, pressed and released by the host, and the down and tap events the scripts listen to.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 ScreenPosition;
        internal float downTime;

        public Ray GetRay(Camera camera)
        {
            return camera.ScreenPointToRay(new Vector3(ScreenPosition.x, ScreenPosition.y, 0));
        }
    }

    public static class LeanTouch
    {
        /// <summary>A finger that comes up within this many seconds of going down is a tap.</summary>
        const float TapThreshold = 0.2f;

        public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();
        public static Action<LeanFinger> OnFingerDown;
        public static Action<LeanFinger> OnFingerTap;
        public static bool GuiInUse;

        /// <summary>The host puts a finger down at a screen point.</summary>
        public static void Press(float x, float y)
        {
            LeanFinger finger = new LeanFinger { ScreenPosition = new Vector2(x, y), downTime = Time.time };
            Fingers.Add(finger);
            OnFingerDown?.Invoke(finger);
        }

        /// <summary>The host lifts every finger.</summary>
        public static void Release()
        {
            foreach (LeanFinger finger in Fingers.ToArray())
            {
                Fingers.Remove(finger);
                if (Time.time - finger.downTime <= TapThreshold)
                {
                    OnFingerTap?.Invoke(finger);
                }
            }
        }
    }
}
