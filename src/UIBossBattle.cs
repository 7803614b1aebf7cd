/*
 * An empty UIScene subclass with no members of its own.
 */
using UnityEngine;

public class UIBossBattle : UIScene {

}
