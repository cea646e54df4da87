/*
 * Serializable wrapper around a list of NestedPrefabPropertyModification entries, so Unity can
 * store the list as a field of NestedPrefabData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[System.Serializable]
public class NestedPrefabPropertyModifications
{
    [SerializeField]
    private List< NestedPrefabPropertyModification > m_oNestedPrefabPropertyModifications = new List< NestedPrefabPropertyModification >();

    /// <summary>
    /// Hands out the stored list itself, so callers add or remove entries in place.
    /// </summary>
    public List< NestedPrefabPropertyModification > NestedPrefabPropertyModificationsList { get { return m_oNestedPrefabPropertyModifications; } }
}
