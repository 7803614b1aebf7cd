/*
 * Callback type that takes no parameters and returns nothing; any matching method or lambda fits
 * it.
 */
using UnityEngine;
public delegate void OnfinishDelegate();
