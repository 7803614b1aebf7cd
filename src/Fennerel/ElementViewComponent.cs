/*
 * Base class for views that share one context object. ElementViews.AddView calls Init, which
 * stores the registry and context and then calls OnInit. GetView finds sibling views through that
 * registry, so it works only after Init. Activate and Deactivate just toggle enabled.
 */
using UnityEngine;

namespace Fennerel
{
    #region ElementView

    public class ElementViewComponent<T> : MonoBehaviour, IElementView<T>
        where T : Component
    {
        [HideInInspector][SerializeField]
        private T _context;

        public T Context
        {
            get { return _context; }
            private set { _context = value; }
        }


        private ElementViews<T> _views;

        public void Init(ElementViews<T> views, T context)
        {
            _views = views;
            // Context is set before OnInit, so overrides can already use it.
            Context = context;
            OnInit();
        }

        public R GetView<R>() where R : ElementViewComponent<T>
        {
            return _views.GetView<R>();
        }

        public virtual void Activate()
        {
            enabled = true;
        }

        public virtual void Deactivate()
        {
            enabled = false;
        }

        protected virtual void OnInit() {}
    }

    #endregion
}
