using UnityEngine;

/// <summary>
/// Marks a prefab that is built from its compiled version: the prefab with its nested prefabs
/// already in place.
/// </summary>
public class HierarchicalPrefabInstance : MonoBehaviour
{
    public GameObject InstantiateCompiledVersion()
    {
        return GameObject.Instantiate( gameObject ) as GameObject;
    }

    public GameObject InstantiateCompiledVersion( Vector3 a_f3Position, Quaternion a_oRotation )
    {
        return GameObject.Instantiate( gameObject, a_f3Position, a_oRotation ) as GameObject;
    }
}
