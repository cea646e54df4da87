using System;
using UnityEngine;



/// <summary>
/// One serialized property override, addressed by target and propertyPath.
/// </summary>
[System.Serializable]
public class NestedPrefabPropertyModification
{
	public UnityEngine.Object objectReference;
	public string propertyPath;
	public UnityEngine.Object target;
	public string value;

    // Start hierarchical prefab support {
    public bool isRootTransform;
    public UnityEngine.Object targetTransformPrefabObject;
    // } End hierarchical prefab support
}
