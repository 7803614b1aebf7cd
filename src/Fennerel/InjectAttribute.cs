/*
 * Declares the Init contract for views and the Inject marker that SceneElementManager looks for on
 * public fields and properties.
 */
using System;

namespace Fennerel
{
    public interface IElementView<T>
        where T : UnityEngine.Component
    {
        void Init(ElementViews<T> root, T context);
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class InjectAttribute : Attribute
    {
        public InjectAttribute(){ }

        public InjectAttribute(string name)
        {
            Name = name;
        }

        public string Name { set; get; }
    }
}
