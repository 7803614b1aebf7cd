/*
 * Registry of views that share one context, keyed by each view's concrete type. AddView
 * initialises a view and then stores it, replacing any earlier view of the same type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fennerel
{
    public sealed class ElementViews<T> 
        where T : Component
    {
        protected T _context;
        private Dictionary<Type, ElementViewComponent<T>> _views;

        public ElementViews(T context)
        {
            _views = new Dictionary<Type, ElementViewComponent<T>>();
            _context = context;
        }

        public T Context
        {
            get { return _context; }
        }


        public void AddView(ElementViewComponent<T> view)
        {
            view.Init(this, _context);
            _views[view.GetType()] = view;
        }

        public R GetView<R>()
            where R : ElementViewComponent<T>
        {
            var key = typeof(R);
            // The lookup is by exact type and throws KeyNotFoundException when R was never added.
            return _views[key] as R;
        }
    }
}
