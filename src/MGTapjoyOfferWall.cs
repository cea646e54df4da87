/*
 * Declares a MonoBehaviour whose click handler does nothing.
 */
using UnityEngine;

public class MGTapjoyOfferWall : MonoBehaviour {
    public void OnClick() {
    }
}
