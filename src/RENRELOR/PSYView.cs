/*
 * Holds what a controller shows and how it reacts. Widgets are looked up by name under the
 * controller's transform. The search skips any subtree owned by another controller, and an empty
 * RectTransform child is created when no match exists. Select keeps one selected view among
 * sibling controllers, unless the view is a toggle. Open and Enable each start a coroutine on the
 * controller that waits a frame, then the summed delays and time when animating, then applies any
 * stored size. The coroutine then reports completion to the controller. The animation settings are
 * kept per event in four dictionaries, and a missing entry counts as zero.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelroNo;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// What a controller shows: its named widgets (children found by name, a blank placeholder
    /// made for a missing one), its state (selected, disabled, open) and its animations. Selecting
    /// a view deselects its siblings; a toggle view flips instead. Open plays the Open animation,
    /// then Enable; each completion reaches the controller and its parents.
    /// </summary>
    public class PSYView
    {
        /// <summary>
        /// Owns the game object, transform and coroutines that every widget lookup, state change
        /// and animation goes through.
        /// </summary>
        private readonly PSYController controller;
        /// <summary>
        /// Play reads only x and y, as the controller rect's sizeDelta when the event finishes.
        /// </summary>
        private readonly Dictionary<PSYAnimationEvent, Vector4> values = new Dictionary<PSYAnimationEvent, Vector4>();
        /// <summary>
        /// Play adds the time to the two delay maps below to get one wait per event.
        /// </summary>
        private readonly Dictionary<PSYAnimationEvent, float> times = new Dictionary<PSYAnimationEvent, float>();
        private readonly Dictionary<PSYAnimationEvent, float> delays = new Dictionary<PSYAnimationEvent, float>();
        private readonly Dictionary<PSYAnimationEvent, float> globalDelays = new Dictionary<PSYAnimationEvent, float>();

        /// <summary>
        /// SettingsSlider passes this index to its parent line along with the slid value.
        /// </summary>
        public int index;
        public bool isSelectedOnStart;
        public bool toggle;

        public PSYView(PSYController controller)
        {
            this.controller = controller;
        }

        public bool Selected { get; private set; }
        public bool Disabled { get; private set; }

        internal void Start()
        {
            // Select returns early if the view is already selected, so this is a no-op then.
            if (isSelectedOnStart) Select(false);
        }

        public PSYWidget GetWidget(string name)
        {
            // The search is depth-first in child order, so the first match wins when names repeat.
            Transform found = Find(controller.transform, name);
            if (found == null)
            {
                // A RectTransform is needed because PSYWidget.Rect casts the transform to one.
                // Passing false keeps local values rather than world ones.
                found = new GameObject(name, typeof(RectTransform)).transform;
                found.SetParent(controller.transform, false);
            }
            // Reuses a widget component that is already present, so repeated lookups of one name
            // return the same widget.
            return found.GetComponent<PSYWidget>() ?? found.gameObject.AddComponent<PSYWidget>();
        }

        private static Transform Find(Transform root, string name)
        {
            foreach (Transform child in root)
            {
                // Skips each nested controller and its whole subtree, so it keeps that
                // controller's widgets. The controller's own node is skipped even if its name
                // matches.
                if (child.GetComponent<PSYController>() != null) continue;
                if (child.name == name) return child;
                Transform deeper = Find(child, name);
                if (deeper != null) return deeper;
            }
            return null;
        }

        public void SetWidget(string name, object value, bool animate = true)
        {
            GetWidget(name).Set(value);
        }

        public void HideWidget(string name, bool animate = true)
        {
            // Transform enumeration includes inactive children, so a hidden widget is still found
            // and reused later.
            GetWidget(name).gameObject.SetActive(false);
        }

        public void EnableWidget(string name, bool value)
        {
            GetWidget(name).Enabled = value;
        }

        public void Open(bool animate = true)
        {
            // Unity cannot start a coroutine on an inactive object, so the object must be
            // activated first.
            controller.gameObject.SetActive(true);
            controller.StartCoroutine(Play(PSYAnimationEvent.Open, animate));
        }

        public void Close(bool animate = true)
        {
            // Deactivating also stops coroutines running on the controller, including a pending
            // Open or Enable.
            controller.gameObject.SetActive(false);
        }

        public void Kill()
        {
            Object.Destroy(controller.gameObject);
        }

        public void Enable(bool animate = true)
        {
            Disabled = false;
            // Disabled is cleared at once, before the animation runs.
            controller.StartCoroutine(Play(PSYAnimationEvent.Enable, animate));
        }

        public void Disable(bool animate = true)
        {
            Disabled = true;
        }

        public void Select(bool animate = true)
        {
            // Prevents a second ViewSelected(true) for a view that is already selected.
            if (Selected) return;
            // Tabs A, B and C under one parent, with A selected: selecting B calls
            // SetSelected(false) on A, which notifies A's controller, then selects B.
            if (!toggle && controller.transform.parent != null)
            {
                foreach (PSYController sibling in controller.transform.parent.Cast<Transform>()
                    .Select(t => t.GetComponent<PSYController>()).Where(c => c != null && c != controller && c.view.Selected))
                {
                    sibling.view.SetSelected(false);
                }
            }
            SetSelected(true);
        }

        /// <summary>
        /// Bypasses the sibling logic and the early return; toggles and deselection use this path.
        /// </summary>
        private void SetSelected(bool value)
        {
            Selected = value;
            controller.ViewSelected(value);
        }

        /// <summary>
        /// A click selects the view (or flips a toggle); on a toggle MouseIn and MouseOut set it on
        /// and off. Unless silent or ignored, the event then reaches the controllers.
        /// </summary>
        public void Perform(PSYViewEvent e, bool animate = true, bool silent = false)
        {
            // A disabled view drops Click and MouseDown, and the controller never hears of them.
            // Other events still pass.
            if (Disabled && (e == PSYViewEvent.Click || e == PSYViewEvent.MouseDown)) return;
            if (e == PSYViewEvent.Click)
            {
                if (toggle) SetSelected(!Selected);
                else Select(animate);
            }
            // Sets Selected directly, so the controller gets no ViewSelected call here.
            if (toggle && (e == PSYViewEvent.MouseIn || e == PSYViewEvent.MouseOut)) Selected = e == PSYViewEvent.MouseIn;
            // silent only suppresses the notification; the state changes above still apply.
            if (!silent) controller.ViewEvent(e);
        }

        public void SetAnimationValue(PSYAnimationEvent e, PSYAnimation.Type type, Vector4 value)
        {
            // The last value set for each event wins.
            values[e] = value;
        }

        public void SetAnimationTime(PSYAnimationEvent e, float time)
        {
            times[e] = time;
        }

        public void SetAnimationGlobalDelay(PSYAnimationEvent e, float delay)
        {
            globalDelays[e] = delay;
        }

        public void SetAnimationDelay(PSYAnimationEvent e, float delay)
        {
            delays[e] = delay;
        }

        private static float Duration(Dictionary<PSYAnimationEvent, float> d, PSYAnimationEvent e)
        {
            float value;
            return d.TryGetValue(e, out value) ? value : 0;
        }

        private IEnumerator Play(PSYAnimationEvent e, bool animate)
        {
            // Waits one frame even when not animating.
            yield return null;
            // A global delay of 0.2, a delay of 0.1 and a time of 0.5 give a wait of 0.8 s.
            if (animate) yield return new WaitForSeconds(Duration(globalDelays, e) + Duration(delays, e) + Duration(times, e));
            Vector4 size;
            if (values.TryGetValue(e, out size)) controller.Rect.sizeDelta = new Vector2(size.x, size.y);
            controller.AnimationCompleted(controller, e);
            // Open then runs Enable with the same animate flag, which reports its own completion
            // after another frame.
            if (e == PSYAnimationEvent.Open) Enable(animate);
        }
    }
}
