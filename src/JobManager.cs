/*
 * Declares JobManager as an empty MonoSingleton component with no members.
 */
using UnityEngine;
using LuaFramework;
using LuaInterface;

public class JobManager : MonoSingleton<JobManager>
{
}
