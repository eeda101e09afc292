using System.Collections.Generic;
using TelroNo;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// A UI controller and its view. Setup hands it its parameters (before or after it starts);
    /// on start it runs Init, then OnStart. View events reach the view's own controller and, as
    /// child events, its parent controller, which hands on what it does not handle.
    /// </summary>
    public class PSYController : MonoBehaviour
    {
        public PSYItem item;
        public bool monopolist;
        public PSYView view;
        protected bool setup;
        protected List<PSYViewEvent> ignoreEvents = new List<PSYViewEvent> { PSYViewEvent.MouseIn, PSYViewEvent.MouseOut };
        private bool eventsEnabled = true;
        private PSYController parentController;

        public PSYController parent
        {
            get
            {
                for (Transform t = transform.parent; parentController == null && t != null; t = t.parent)
                {
                    parentController = t.GetComponent<PSYController>();
                }
                return parentController;
            }
        }

        public RectTransform Rect { get { return (RectTransform)transform; } }

        protected virtual void Awake()
        {
            if (view == null) view = new PSYView(this);
        }

        private void Start()
        {
            Init();
            OnStart();
            view.Start();
        }

        public void Setup(PSYParams param)
        {
            OnSetup(param);
            setup = true;
        }

        public virtual void Set(PSYParams param)
        {
        }

        public virtual void PSYEventHandler(PSYEvent e, PSYParams param)
        {
        }

        protected virtual void Init()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSetup(PSYParams param)
        {
        }

        protected void EnableEvents(bool value)
        {
            eventsEnabled = value;
        }

        public ARController AddChild(PSYItem type, Transform parent = null, string name = null)
        {
            return Adopt(PSYPrefabs.Instantiate(type.ToString(), parent ?? transform), name);
        }

        public ARController AddChild(ARController prefab)
        {
            return Adopt(Instantiate(prefab, transform), null);
        }

        private ARController Adopt(ARController child, string name)
        {
            if (!string.IsNullOrEmpty(name)) child.name = name;
            child.parentController = this;
            child.gameObject.SetActive(true);
            return child;
        }

        internal void ViewEvent(PSYViewEvent e)
        {
            if (!eventsEnabled || ignoreEvents.Contains(e)) return;
            PSYViewEventArgs args = new PSYViewEventArgs { item = item, index = view.index, controller = this };
            switch (e)
            {
                case PSYViewEvent.Click:
                    OnViewClick();
                    if (parent != null) parent.OnChildClick(args);
                    break;
                case PSYViewEvent.MouseIn:
                    OnViewMouseIn();
                    if (parent != null) parent.OnChildMouseIn(args);
                    break;
                case PSYViewEvent.MouseDown:
                    if (parent != null) parent.OnChildMouseDown(args);
                    break;
            }
        }

        internal virtual void ViewSelected(bool selected)
        {
            if (parent != null) parent.OnChildSelect(new PSYViewEventArgs { item = item, index = view.index, controller = this }, selected);
        }

        internal void AnimationCompleted(PSYController cont, PSYAnimationEvent e)
        {
            OnViewAnimationCompleted(cont, e);
            if (parent != null) parent.AnimationCompleted(cont, e);
        }

        protected virtual void OnViewClick()
        {
        }

        protected virtual void OnViewMouseIn()
        {
        }

        protected virtual void OnChildClick(PSYViewEventArgs e)
        {
            if (parent != null) parent.OnChildClick(e);
        }

        protected virtual void OnChildSelect(PSYViewEventArgs e, bool selected)
        {
            if (parent != null) parent.OnChildSelect(e, selected);
        }

        protected virtual void OnChildMouseIn(PSYViewEventArgs e)
        {
        }

        protected virtual void OnChildMouseDown(PSYViewEventArgs e)
        {
            if (parent != null) parent.OnChildMouseDown(e);
        }

        protected virtual void OnViewAnimationCompleted(PSYController cont, PSYAnimationEvent e)
        {
        }
    }
}
