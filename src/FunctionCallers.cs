/*
 * Defines an attribute, allowed only on methods, that carries a read-only button title string,
 * next to an empty FunctionCallers component.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class FunctionCallerAttribute : System.Attribute
{
    public readonly string buttonTitle;
    //构造函数
    public FunctionCallerAttribute(string buttonTitle)
    {
        this.buttonTitle = buttonTitle;
    }
}

public class FunctionCallers : MonoBehaviour {
}
