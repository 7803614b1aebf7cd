/*
 * SceneElementManager wires up a serialized list of SceneElement components in Awake. It indexes
 * them by concrete type, then fills every public member marked [Inject] with the element of
 * exactly that type. Only after that does it call each OnInit, so OnInit can rely on injected
 * references from any element in the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

namespace Fennerel
{
    public abstract class SceneElement : MonoBehaviour
    {
        [SerializeField]
        public string ID;

        public abstract void OnInit();

    }
    
    
    public class SceneElementManager : MonoBehaviour
    {
        [SerializeField]
        private List<SceneElement> _elements;

        public List<SceneElement> Elements
        {
            get { return _elements; }
        }

        private Dictionary<Type, SceneElement> _typeToElements;

        void Awake()
        {
            _typeToElements = new Dictionary<Type, SceneElement>();
            for (int i = 0; i < _elements.Count; i++)
            {
                // Dictionary.Add throws on a second element of the same type, so each concrete
                // type may appear once; a null entry also throws.
                _typeToElements.Add(_elements[i].GetType(), _elements[i]);
            }

            for (int i = 0; i < _elements.Count; i++)
            {
                
                Inject(_elements[i]);
            }

            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].OnInit();
            }
        }

        private void Inject(object obj)
        {
            if (obj == null)
            {
                return;
            }

            // GetMembers without binding flags returns only public members, so [Inject] on a
            // private field is not filled.
            var members = obj.GetType().GetMembers();
            for (int i = 0; i < members.Length; i++)
            {
                var attribute = members[i].GetCustomAttributes( typeof(InjectAttribute), true ).FirstOrDefault() as InjectAttribute;
                if (attribute != null)
                {
                    if (members[i] is PropertyInfo)
                    {
                        var p = members[i] as PropertyInfo;
                        // A member whose type matches no element is set to null, overwriting any
                        // value it had.
                        p.SetValue(obj, Resolve(p.PropertyType), null);
                    }
                    else if (members[i] is FieldInfo)
                    {
                        var f = members[i] as FieldInfo;
                        f.SetValue(obj, Resolve(f.FieldType));
                    }
                }
            }

        }

        /// <summary>
        /// Matches the exact runtime type only; a member typed as a base class of an element
        /// resolves to null.
        /// </summary>
        private object Resolve(System.Type type)
        {
            if (_typeToElements.ContainsKey(type))
            {
                return _typeToElements[type];
            }

            return null;
        }
    }
}
