/*
 * The same displacement keyword toggle as Displace, under another component name.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(WaterBase))]
public class GerstnerDisplace : Displace { }
