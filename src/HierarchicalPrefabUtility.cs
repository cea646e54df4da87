/*
 * Creates a scene copy of a prefab. When the prefab's root object carries a
 * HierarchicalPrefabInstance, that component builds the copy through its compiled-version method.
 * Otherwise a plain GameObject.Instantiate is used. The two overloads follow the same routing, and
 * the second places the copy at a given position and rotation.
 */
using UnityEngine;

public static class HierarchicalPrefabUtility
{
    public static GameObject Instantiate( GameObject a_rPrefabGameObject )
    {
        DisplayCompilationNotUpToDateWarningIfNeeded();

        // GetComponent looks only at the root object, so a HierarchicalPrefabInstance on a child
        // does not change the route taken.
        HierarchicalPrefabInstance lHPI = a_rPrefabGameObject.GetComponent< HierarchicalPrefabInstance >();
        if( lHPI != null )
        {
            return lHPI.InstantiateCompiledVersion();
        }
        else
        {
            return GameObject.Instantiate( a_rPrefabGameObject ) as GameObject;
        }
    }

    public static GameObject Instantiate( GameObject a_rPrefabGameObject, Vector3 a_f3Position, Quaternion a_oRotation )
    {
        DisplayCompilationNotUpToDateWarningIfNeeded();

        HierarchicalPrefabInstance lHPI = a_rPrefabGameObject.GetComponent< HierarchicalPrefabInstance >();
        if( lHPI != null )
        {
            // Position and rotation are passed through unchanged to the component's own overload.
            return lHPI.InstantiateCompiledVersion( a_f3Position, a_oRotation );
        }
        else
        {
            return GameObject.Instantiate( a_rPrefabGameObject, a_f3Position, a_oRotation ) as GameObject;
        }
    }

    private static void DisplayCompilationNotUpToDateWarningIfNeeded()
    {
    }
}
