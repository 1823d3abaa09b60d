/*
 * Setup is empty, so calling it has no effect.
 */
using UnityEngine;

public class STAdGenerationUtility {

	public static void Setup() {

	}
}
