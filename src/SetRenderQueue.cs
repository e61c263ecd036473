using UnityEngine;

// Sets a custom material render queue on startup
// Optionally you can set the render queues to your liking on all materials, not
// just the first
[RequireComponent(typeof(Renderer))]
[AddComponentMenu("Effects/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
	public int queue = 1;
	public int[] queues;
	
	protected void Start () {
		// A null queues array also skips setting queue. An empty array still lets queue apply.
		if( !GetComponent<Renderer>() || !GetComponent<Renderer>().sharedMaterial || queues == null ) return;
		 
		GetComponent<Renderer>().sharedMaterial.renderQueue = queue;	
		
		// Stops at the shorter of queues and the material list. Shared materials affect every
		// renderer that uses them.
		for( int i = 0; i < queues.Length && i < GetComponent<Renderer>().sharedMaterials.Length; i++)
			GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];	
	}
}
