/*
 * Bundles the platform element, scene element and style for one track piece; both elements start
 * as placeholders with unit scale.
 */
using UnityEngine;
using System;
[Serializable]
public class LevelChunk {
	public LevelElement Platform;
    public LevelElement Scene;
    public PlatformUnitsStyle Style;
    public LevelChunk(){
        Platform = new LevelElement("def", Vector3.zero, Quaternion.identity, new Vector3(1.0f, 1.0f, 1.0f));
        Scene = new LevelElement("def", Vector3.zero, Quaternion.identity, new Vector3(1.0f, 1.0f, 1.0f));
    }
}
