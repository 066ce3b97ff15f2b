// Stand-in for Unity's Input System (UnityEngine.InputSystem): actions built from binding paths
// ("<Keyboard>/w", "<Mouse>/leftButton", a 2DVector composite) that, while enabled, call
// started/performed/canceled when the host presses or releases their keys; Mouse.current.position.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    public enum InputActionPhase { Waiting, Started, Performed, Canceled }

    public class InputControl
    {
        public string name { get; }
        internal InputControl(string name) { this.name = name; }
    }

    public class Vector2Control
    {
        internal Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
    }

    public class InputActionMap
    {
        readonly List<InputAction> actions = new List<InputAction>();
        public InputActionMap(string name) { }

        public InputAction AddAction(string name, InputActionType type = InputActionType.Value, string binding = null)
        {
            var action = new InputAction(name, type, binding);
            actions.Add(action);
            return action;
        }

        public void Enable() => actions.ForEach(a => a.Enable());

        public void Disable() => actions.ForEach(a => a.Disable());
    }

    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        readonly List<(string part, KeyCode key, string control)> bindings = new List<(string, KeyCode, string)>();
        bool composite, active;
        Vector2 vector;

        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            if (binding != null)
                AddBinding(binding);
        }

        public void AddBinding(string path) => Bind(null, path);

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            this.composite = true;
            return new CompositeSyntax(this);
        }

        public struct CompositeSyntax
        {
            readonly InputAction action;
            internal CompositeSyntax(InputAction action) { this.action = action; }
            public CompositeSyntax With(string name, string binding)
            {
                action.Bind(name.ToLowerInvariant(), binding);
                return this;
            }
        }

        void Bind(string part, string path)
        {
            string control = path.Substring(path.IndexOf('/') + 1);
            KeyCode key = control == "leftButton" ? KeyCode.Mouse0
                : Enum.Parse<KeyCode>(char.IsDigit(control[0]) ? "Alpha" + control : control, true);
            bindings.Add((part, key, control));
        }

        public void Enable()
        {
            if (!enabledActions.Contains(this))
                enabledActions.Add(this);
        }

        public void Disable() => enabledActions.Remove(this);

        internal static void KeyChanged(KeyCode key)
        {
            foreach (var action in enabledActions.ToArray())
                action.OnKey(key);
        }

        bool Held(string part) => bindings.Exists(b => b.part == part && Input.GetKey(b.key));

        void OnKey(KeyCode key)
        {
            int index = bindings.FindIndex(b => b.key == key);
            if (index < 0)
                return;
            var control = new InputControl(bindings[index].control);
            bool actuated;
            if (composite)
            {
                vector = new Vector2((Held("right") ? 1f : 0f) - (Held("left") ? 1f : 0f),
                    (Held("up") ? 1f : 0f) - (Held("down") ? 1f : 0f)).normalized;
                actuated = vector != Vector2.zero;
            }
            else
            {
                actuated = bindings.Exists(b => Input.GetKey(b.key));
            }

            if (actuated && !active)
            {
                active = true;
                started?.Invoke(new CallbackContext(this, InputActionPhase.Started, control));
                performed?.Invoke(new CallbackContext(this, InputActionPhase.Performed, control));
            }
            else if (actuated && composite)
            {
                performed?.Invoke(new CallbackContext(this, InputActionPhase.Performed, control));
            }
            else if (!actuated && active)
            {
                active = false;
                canceled?.Invoke(new CallbackContext(this, InputActionPhase.Canceled, control));
            }
        }

        public struct CallbackContext
        {
            readonly InputAction action;
            public InputActionPhase phase { get; }
            public InputControl control { get; }

            internal CallbackContext(InputAction action, InputActionPhase phase, InputControl control)
            {
                this.action = action;
                this.phase = phase;
                this.control = control;
            }

            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;

            public TValue ReadValue<TValue>() where TValue : struct =>
                action.composite ? (TValue)(object)action.vector
                : (TValue)(object)(phase == InputActionPhase.Canceled ? 0f : 1f);
        }
    }
}
