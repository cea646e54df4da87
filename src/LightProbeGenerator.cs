using UnityEngine;

[AddComponentMenu("Light Probe Helper/Light Probe Generator")]
public class LightProbeGenerator : MonoBehaviour {
    
    //Storage for light probe areas.
    ////////////////////////////////
    [System.Serializable]
    public class LightProbeArea
    {
        public Bounds ProbeVolume;
        
        //Grid settings
        public Vector3 Subdivisions = Vector3.one * 5;
        
        //Random settings
        public int RandomCount;
    }

    /// <summary>
    /// How the light probes should be placed in world space
    /// </summary>
    public enum LightProbePlacementType
    {
        /// <summary>
        /// Grid uses Subdivisions; Random uses RandomCount.
        /// </summary>
        Grid,
        Random
    }
}
