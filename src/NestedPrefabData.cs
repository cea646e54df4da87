/*
 * Serializable record for one nested prefab: the last modified nested prefab object, the prefab
 * asset reference, and the property modifications taken from that prefab.
 */
using UnityEngine;


[System.Serializable]
public class NestedPrefabData
{

    [SerializeField]
    private GameObject m_rLastModifiedNestedPrefab = null;

    [SerializeField]
    private UnityEngine.Object m_rPrefabObject = null;

    [SerializeField]
    public NestedPrefabPropertyModifications m_oPropertyModificationsFromPrefab = new NestedPrefabPropertyModifications();
}
