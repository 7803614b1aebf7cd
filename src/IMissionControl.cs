/*
 * Two-method contract for mission logic: initial, then GameControl.
 */
using UnityEngine;

public interface IMissionControl
{
void initial();
void GameControl();
}
