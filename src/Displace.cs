/*
 * Turns global water vertex displacement on for all shaders when enabled and off when disabled, in
 * edit mode as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(WaterBase))]
public class Displace : MonoBehaviour {
	WaterBase waterBase;

	public void Start () {
		if (!waterBase)
			waterBase = (WaterBase)gameObject.GetComponent(typeof(WaterBase));
	}

	public void OnEnable () {
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
	}

	public void OnDisable () {
		Shader.EnableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
		Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
	}
}
