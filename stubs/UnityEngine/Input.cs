// Stand-in for Unity's input: keys, buttons, axes and the mouse, driven by the caller between
// frames instead of a device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow, O, P, R }

    public static class Input
    {
        sealed class Held<T>
        {
            internal HashSet<T> now = new(), before = new(), down = new();
            internal void Set(T key, bool held) { if (held) now.Add(key); else now.Remove(key); }
            internal void Advance() { down = now.Except(before).ToHashSet(); before = new HashSet<T>(now); }
        }

        static Held<KeyCode> keys = new();
        static Held<string> buttons = new();
        static Dictionary<string, float> axes = new();
        static GameObject lastOver, pressedOn;
        static bool wasPressed;

        /// <summary>The caller's mouse: the object it points at, and whether its button is held.</summary>
        public static GameObject mouseOver;
        public static bool mousePressed;

        public static void SetKey(KeyCode key, bool held) => keys.Set(key, held);
        public static void SetButton(string button, bool held) => buttons.Set(button, held);
        public static void SetAxis(string axis, float value) => axes[axis] = value;

        public static bool GetKey(KeyCode key) => keys.now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetButton(string button) => buttons.now.Contains(button);
        public static bool GetButtonDown(string button) => buttons.down.Contains(button);
        /// <summary>
        /// The set value comes back as is, with none of the smoothing Unity applies to key axes.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out var v) ? v : 0;
        /// <summary>
        /// Unity gives the unsmoothed value, for the mouse its real movement; this stub gives only
        /// the sign of the value set: -1, 0 or 1.
        /// </summary>
        public static float GetAxisRaw(string axis) => Math.Sign(GetAxis(axis));

        internal static void Reset()
        {
            keys = new(); buttons = new(); axes.Clear();
            mouseOver = lastOver = pressedOn = null;
            mousePressed = wasPressed = false;
        }

        internal static void Advance()
        {
            keys.Advance();
            buttons.Advance();
        }

        /// <summary>OnMouseEnter/Exit/Over to the object pointed at, Down/Drag/Up to the one pressed.</summary>
        internal static void SendMouse()
        {
            var over = mouseOver && mouseOver.inScene && mouseOver.activeInHierarchy ? mouseOver : null;
            if (!ReferenceEquals(over, lastOver))
            {
                if (lastOver) Engine.Send(lastOver, "OnMouseExit");
                if (over) Engine.Send(over, "OnMouseEnter");
                lastOver = over;
            }
            if (over) Engine.Send(over, "OnMouseOver");
            if (mousePressed && !wasPressed && over) Engine.Send(pressedOn = over, "OnMouseDown");
            if (mousePressed && pressedOn) Engine.Send(pressedOn, "OnMouseDrag");
            if (!mousePressed && wasPressed && pressedOn) Engine.Send(pressedOn, "OnMouseUp");
            wasPressed = mousePressed;
        }
    }
}
