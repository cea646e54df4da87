/*
 * Holds no state and does no work, since its constructor body is empty.
 */
using UnityEngine;

public class GAIHandler {

	public GAIHandler () {

	}
}
